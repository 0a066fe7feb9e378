// Stand-in for the game's pomelo server (gate and connector). It speaks the pomelo wire protocol
// on 127.0.0.1 (stubs/Pomelo/PomeloWire.cs), answers gate.gateHandler.entry with its own
// host and port, and every other request with the reply kept for its route in seed.json, where a
// string "$FIELD" becomes the request's value of FIELD. A route with no reply answers errcode 1
// (ERROR_NOT_SEEDED): so do the purchases paid through the SDK's billing (buyMonthCard, buyFund,
// recharge), which are not seeded. It holds no game rules. It records the requests and notifies it saw, and can
// push to, drop or silence its clients.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Pomelo.DotNetClient;

namespace GameServer
{
    public class Server
    {
        public const string HOST = "127.0.0.1";
        public const int CODE_OK = 200;
        public const int ERROR_NOT_SEEDED = 1;
        const int HEARTBEAT = 3;

        const int PKG_HANDSHAKE = 1, PKG_HEARTBEAT = 3, PKG_DATA = 4;
        const int MSG_PUSH = 3;

        /// <summary>A request or notify the server saw.</summary>
        public class Seen
        {
            public string Route;
            public JsonObject Body;
        }

        /// <summary>Reply JSON by route, read from seed.json; tests may change it.</summary>
        public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();

        TcpListener m_Listener;
        readonly List<TcpClient> m_Clients = new List<TcpClient>();
        readonly HashSet<TcpClient> m_Silent = new HashSet<TcpClient>();
        readonly List<Seen> m_Seen = new List<Seen>();

        public int Port { get; private set; }

        public Server()
        {
            string seed = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "seed.json");
            foreach (KeyValuePair<string, JsonNode> pair in JsonNode.Parse(File.ReadAllText(seed)).AsObject())
            {
                Replies[pair.Key] = pair.Value.ToJsonString();
            }
        }

        /// <summary>Every request and notify seen so far, in order.</summary>
        public List<Seen> Requests
        {
            get
            {
                lock (m_Seen)
                {
                    return new List<Seen>(m_Seen);
                }
            }
        }

        /// <summary>Listens on 127.0.0.1; port 0 takes a free port. Returns the bound port.</summary>
        public int Start(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
            return Port;
        }

        public void Stop()
        {
            m_Listener.Stop();
            Drop();
        }

        /// <summary>Closes every client connection without a kick, as a lost network would.</summary>
        public void Drop()
        {
            lock (m_Clients)
            {
                foreach (TcpClient client in m_Clients)
                {
                    client.Close();
                }
                m_Clients.Clear();
            }
        }

        /// <summary>Leaves every client connection open but answers nothing more on it, as a line lost without a word would.</summary>
        public void Silence()
        {
            lock (m_Clients)
            {
                m_Silent.UnionWith(m_Clients);
            }
        }

        /// <summary>Pushes a message on a route to every connected client.</summary>
        public void Push(string route, string json)
        {
            byte[] message = PomeloWire.EncodeMessage(MSG_PUSH, 0, route, json);
            lock (m_Clients)
            {
                foreach (TcpClient client in m_Clients)
                {
                    Send(client, PKG_DATA, message);
                }
            }
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (m_Clients)
                {
                    m_Clients.Add(client);
                }
                Thread reader = new Thread(() => ReadLoop(client));
                reader.IsBackground = true;
                reader.Start();
            }
        }

        void ReadLoop(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                int type;
                byte[] body;
                while (PomeloWire.ReadPackage(stream, out type, out body))
                {
                    lock (m_Clients)
                    {
                        if (m_Silent.Contains(client)) continue;
                    }
                    if (type == PKG_HANDSHAKE)
                    {
                        Send(client, PKG_HANDSHAKE, Encoding.UTF8.GetBytes("{\"code\":" + CODE_OK + ",\"sys\":{\"heartbeat\":" + HEARTBEAT + "}}"));
                    }
                    else if (type == PKG_HEARTBEAT)
                    {
                        Send(client, PKG_HEARTBEAT, new byte[0]);
                    }
                    else if (type == PKG_DATA)
                    {
                        OnMessage(client, body);
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (m_Clients)
            {
                m_Clients.Remove(client);
                m_Silent.Remove(client);
            }
            client.Close();
        }

        void OnMessage(TcpClient client, byte[] bytes)
        {
            int type;
            uint id;
            string route;
            string text = PomeloWire.DecodeMessage(bytes, out type, out id, out route);
            // An empty body reads as {}, as pomelo's connector reads a body it cannot decode.
            JsonObject body = text.Length == 0 ? new JsonObject() : JsonNode.Parse(text).AsObject();
            lock (m_Seen)
            {
                m_Seen.Add(new Seen { Route = route, Body = body });
            }
            if (type == PomeloWire.MSG_REQUEST)
            {
                Send(client, PKG_DATA, PomeloWire.EncodeMessage(PomeloWire.MSG_RESPONSE, id, null, Reply(route, body)));
            }
        }

        string Reply(string route, JsonObject request)
        {
            if (route == "gate.gateHandler.entry")
            {
                return "{\"code\":" + CODE_OK + ",\"host\":\"" + HOST + "\",\"port\":" + Port + "}";
            }
            string reply;
            lock (Replies)
            {
                if (!Replies.TryGetValue(route, out reply))
                {
                    return "{\"code\":500,\"errcode\":" + ERROR_NOT_SEEDED + "}";
                }
            }
            return Fill(JsonNode.Parse(reply), request).ToJsonString();
        }

        /// <summary>Replaces each string "$FIELD" with the request's value of FIELD.</summary>
        static JsonNode Fill(JsonNode node, JsonObject request)
        {
            if (node is JsonObject)
            {
                List<string> keys = new List<string>();
                foreach (KeyValuePair<string, JsonNode> pair in (JsonObject)node)
                {
                    keys.Add(pair.Key);
                }
                foreach (string key in keys)
                {
                    JsonNode value = Fill(node[key], request);
                    if (value != node[key])
                    {
                        node[key] = value;
                    }
                }
            }
            else if (node is JsonArray)
            {
                JsonArray array = (JsonArray)node;
                for (int i = 0; i < array.Count; i++)
                {
                    JsonNode value = Fill(array[i], request);
                    if (value != array[i])
                    {
                        array[i] = value;
                    }
                }
            }
            else if (node is JsonValue)
            {
                string text;
                if (node.AsValue().TryGetValue(out text) && text.StartsWith("$") && request[text.Substring(1)] != null)
                {
                    return request[text.Substring(1)].DeepClone();
                }
            }
            return node;
        }

        static void Send(TcpClient client, int type, byte[] body)
        {
            byte[] package = PomeloWire.Package(type, body);
            try
            {
                lock (client)
                {
                    client.GetStream().Write(package, 0, package.Length);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
