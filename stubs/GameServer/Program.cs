// Runs the game server stand-in: `GameServer [port]` (0 or none = a free port); prints the port.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server server = new Server();
            int port = server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine(port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
