// Stand-in for the game's pomelo server (gate and connector). It speaks the pomelo wire protocol
// on 127.0.0.1 (see stubs/Pomelo/PomeloClient.cs), answers gate.gateHandler.entry with its own
// host and port, and every other request with the reply kept for its route in seed.json, where a
// string "$FIELD" becomes the request's value of FIELD. A route with no reply answers errcode 1
// (ERROR_NOT_SEEDED). It holds no game rules. It records the requests and notifies it saw, and can
// push to, or drop, its clients.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public const string HOST = "127.0.0.1";
        public const int CODE_OK = 200;
        public const int ERROR_NOT_SEEDED = 1;
        const int HEARTBEAT = 3;

        const byte PKG_HANDSHAKE = 1, PKG_HEARTBEAT = 3, PKG_DATA = 4;
        const int MSG_REQUEST = 0, MSG_RESPONSE = 2, MSG_PUSH = 3;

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

        /// <summary>Pushes a message on a route to every connected client.</summary>
        public void Push(string route, string json)
        {
            byte[] message = EncodeMessage(MSG_PUSH, 0, route, json);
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
                byte[] head = new byte[4];
                while (ReadFull(stream, head))
                {
                    byte[] body = new byte[(head[1] << 16) | (head[2] << 8) | head[3]];
                    if (!ReadFull(stream, body))
                    {
                        break;
                    }
                    if (head[0] == PKG_HANDSHAKE)
                    {
                        Send(client, PKG_HANDSHAKE, Encoding.UTF8.GetBytes("{\"code\":" + CODE_OK + ",\"sys\":{\"heartbeat\":" + HEARTBEAT + "}}"));
                    }
                    else if (head[0] == PKG_HEARTBEAT)
                    {
                        Send(client, PKG_HEARTBEAT, new byte[0]);
                    }
                    else if (head[0] == PKG_DATA)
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
            }
            client.Close();
        }

        static bool ReadFull(NetworkStream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        void OnMessage(TcpClient client, byte[] bytes)
        {
            int offset = 0;
            int type = (bytes[offset++] >> 1) & 0x7;
            uint id = 0;
            if (type == MSG_REQUEST)
            {
                int shift = 0;
                byte b;
                do
                {
                    b = bytes[offset++];
                    id |= (uint)(b & 0x7f) << shift;
                    shift += 7;
                } while (b >= 0x80);
            }
            int length = bytes[offset++];
            string route = Encoding.UTF8.GetString(bytes, offset, length);
            offset += length;
            // An empty body reads as {}, as pomelo's connector reads a body it cannot decode.
            string text = Encoding.UTF8.GetString(bytes, offset, bytes.Length - offset);
            JsonObject body = text.Length == 0 ? new JsonObject() : JsonNode.Parse(text).AsObject();
            lock (m_Seen)
            {
                m_Seen.Add(new Seen { Route = route, Body = body });
            }
            if (type == MSG_REQUEST)
            {
                Send(client, PKG_DATA, EncodeMessage(MSG_RESPONSE, id, null, Reply(route, body)));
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

        static byte[] EncodeMessage(int type, uint id, string route, string body)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add((byte)(type << 1));
            if (type == MSG_RESPONSE)
            {
                do
                {
                    byte b = (byte)(id & 0x7f);
                    id >>= 7;
                    if (id != 0)
                    {
                        b |= 0x80;
                    }
                    bytes.Add(b);
                } while (id != 0);
            }
            else
            {
                byte[] routeBytes = Encoding.UTF8.GetBytes(route);
                bytes.Add((byte)routeBytes.Length);
                bytes.AddRange(routeBytes);
            }
            bytes.AddRange(Encoding.UTF8.GetBytes(body));
            return bytes.ToArray();
        }

        static void Send(TcpClient client, byte type, byte[] body)
        {
            byte[] package = new byte[4 + body.Length];
            package[0] = type;
            package[1] = (byte)(body.Length >> 16);
            package[2] = (byte)(body.Length >> 8);
            package[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, package, 4, body.Length);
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
