// host/: does Unity's part for the game and no more. It starts the game server stand-in on a free
// port and gives the game a data folder whose server list names it, loads the boot scene (the UI
// camera, the scene singletons and the object carrying LuaFramework.GlobalGenerator), tells the
// engine stand-in which game MonoBehaviours each prefab's root carries, runs frames and takes a
// player's typed commands on stdin:
//   click <path>          tap an object (path from a root, or the end of one, or a name;
//                         "Row#2" is the second active Row among its siblings; no spaces)
//   input <path> <text>   type text into the input there
//   drag <from> <to>      press on an object, drag it, drop it on another and release there
//   key <name>            press a key for one frame (Escape, Home)
//   drop                  the game server drops its clients, as a lost line would
//   drop silent           the game server's lines stay open but answer nothing more
//   wait <seconds>        let the game run
//   show [path]           print the active tree with label texts, sprite names, button states
//                         (a grid's children in the grid's order)
//   quit
using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        const float FrameTime = 1f / 30f;
        static bool s_Quit;
        static GameServer.Server s_Server;

        public static int Main(string[] args)
        {
            s_Server = new GameServer.Server();
            int port = s_Server.Start(0);
            Application.dataPath = DataFolder(Application.dataPath, port);
            Application.persistentDataPath = Path.Combine(Application.dataPath, "persistent");
            Application.quitting += () =>
            {
                Console.WriteLine("the game quit");
                s_Quit = true;
            };
            Scenes.Boot();
            Console.WriteLine("host: game server stand-in on 127.0.0.1:" + port);
            Run(1f);
            string line;
            while (!s_Quit && (line = Console.ReadLine()) != null)
            {
                Command(line.Trim());
            }
            s_Server.Stop();
            return 0;
        }

        /// <summary>
        /// A copy of the game's data folder for this run: its own Config/ServerList.ini naming the
        /// stand-in's port, and the game's Resources.
        /// </summary>
        public static string DataFolder(string game, int port)
        {
            string data = Path.Combine(Path.GetTempPath(), "netmanager-host-" + Environment.ProcessId + "-" + port);
            Directory.CreateDirectory(Path.Combine(data, "Config"));
            string ini = File.ReadAllText(Path.Combine(game, "Config", "ServerList.ini"));
            ini = System.Text.RegularExpressions.Regex.Replace(ini, @"PORT=\d+", "PORT=" + port);
            File.WriteAllText(Path.Combine(data, "Config", "ServerList.ini"), ini);
            string resources = Path.Combine(data, "Resources");
            if (!Directory.Exists(resources)) Directory.CreateSymbolicLink(resources, Path.Combine(game, "Resources"));
            return data;
        }

        /// <summary>Runs frames for the given game time, giving the socket threads real time too.</summary>
        static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime));
            for (int i = 0; i < frames && !s_Quit; i++)
            {
                Engine.RunFrame(FrameTime);
                Thread.Sleep(5);
            }
        }

        static void Command(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "":
                    return;
                case "click":
                    Console.WriteLine(Screen.Tap(arg));
                    Run(0.2f);
                    return;
                case "drag":
                    string[] ends = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Console.WriteLine(ends.Length == 2 ? Screen.Drag(ends[0], ends[1]) : "drag <from> <to>");
                    Run(0.2f);
                    return;
                case "input":
                    int space = arg.IndexOf(' ');
                    GameObject field = space > 0 ? Screen.Find(arg.Substring(0, space)) : null;
                    Console.WriteLine(field != null && Screen.Type(field, arg.Substring(space + 1)) ? "typed into " + Screen.PathOf(field) : "cannot type into " + arg);
                    Run(0.2f);
                    return;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(arg, true, out key))
                    {
                        Console.WriteLine("no key " + arg + "; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))));
                        return;
                    }
                    Input.PressKey(key);
                    Console.WriteLine("pressed " + key);
                    Run(0.2f);
                    return;
                case "drop":
                    if (arg == "silent") s_Server.Silence();
                    else s_Server.Drop();
                    Console.WriteLine(arg == "silent" ? "the game server's lines went silent" : "the game server dropped its clients");
                    Run(0.2f);
                    return;
                case "wait":
                    float seconds;
                    Run(float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) ? seconds : 1f);
                    return;
                case "show":
                    Screen.Show(arg);
                    return;
                case "quit":
                    s_Quit = true;
                    return;
                default:
                    Console.WriteLine("commands: click <path>, input <path> <text>, drag <from> <to>, key <name>, drop [silent], wait <seconds>, show [path], quit");
                    return;
            }
        }
    }
}
