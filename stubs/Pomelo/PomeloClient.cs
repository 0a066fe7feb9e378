// Replacement for the pomelo .NET client (PomeloClient) that SocketClient uses: the pomelo wire
// protocol over a TCP socket. Packages are a 1-byte PackageType and a 3-byte big-endian length;
// the handshake sends {sys, user} JSON and acks the server's answer, heartbeats follow at the
// interval the server gives, data packages carry messages (a flag byte of MessageType << 1, a
// base-128 request id for requests and responses, a length-prefixed route for requests, notifies
// and pushes, then a plain JSON body). Route compression and protobuf bodies are not used.
// disconnect(), a closed socket and a kick raise DISCONNECTED, a failed connect ERROR, two heartbeat
// intervals without a package TIMEOUT.
// Callbacks and state changes run on the socket's thread, each while holding Engine.SyncRoot, so
// they never run in the middle of a frame.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;
using UnityEngine;

namespace Pomelo.DotNetClient
{
    public class PomeloClient
    {
        const int HANDSHAKE_OK = 200;

        public event Action<NetWorkState> NetWorkStateChangedEvent;

        TcpClient m_Tcp;
        NetworkStream m_Stream;
        readonly object m_SendLock = new object();
        readonly object m_StateLock = new object();
        ProtocolState m_State = ProtocolState.start;
        uint m_ReqId = 1;
        readonly Dictionary<uint, Action<JsonObject>> m_Callbacks = new Dictionary<uint, Action<JsonObject>>();
        Action<JsonObject> m_HandshakeCallback;
        Action<string, JsonObject> m_PushHandler;
        Timer m_HeartbeatTimer;
        int m_Heartbeat;
        DateTime m_LastReceived;

        /// <summary>Connects the socket, then calls back; a failed connect raises ERROR.</summary>
        public void initClient(string host, int port, Action callback)
        {
            NetWorkChanged(NetWorkState.CONNECTING);
            try
            {
                m_Tcp = new TcpClient();
                m_Tcp.NoDelay = true;
                m_Tcp.Connect(host, port);
                m_Stream = m_Tcp.GetStream();
            }
            catch (SocketException e)
            {
                Debug.LogError("connect " + host + ":" + port + " failed: " + e.Message);
                Close(NetWorkState.ERROR);
                return;
            }
            m_LastReceived = DateTime.UtcNow;
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
            NetWorkChanged(NetWorkState.CONNECTED);
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>Starts the handshake; the callback gets the server's handshake JSON.</summary>
        public void connect(JsonObject user, Action<JsonObject> handshakeCallback)
        {
            m_HandshakeCallback = handshakeCallback;
            JsonObject sys = new JsonObject();
            sys["type"] = "unity-socket";
            sys["version"] = "0.3.0";
            JsonObject msg = new JsonObject();
            msg["sys"] = sys;
            msg["user"] = user != null ? user : new JsonObject();
            if (!SetState(ProtocolState.handshaking))
            {
                return;
            }
            Send(PackageType.PKG_HANDSHAKE, Encoding.UTF8.GetBytes(msg.ToString()));
        }

        public void request(string route, JsonObject msg, Action<JsonObject> action)
        {
            requestByJsonStr(route, msg.ToString(), action);
        }

        /// <summary>A request whose body is already JSON text (SocketClient's queued requests).</summary>
        public void requestByJsonStr(string route, string msg, Action<JsonObject> action)
        {
            uint id;
            lock (m_Callbacks)
            {
                id = m_ReqId++;
                m_Callbacks[id] = action;
            }
            Send(PackageType.PKG_DATA, EncodeMessage(MessageType.MSG_REQUEST, id, route, msg));
        }

        public void notify(string route, JsonObject msg)
        {
            Send(PackageType.PKG_DATA, EncodeMessage(MessageType.MSG_NOTIFY, 0, route, msg.ToString()));
        }

        /// <summary>Every server push goes to this handler, with its route.</summary>
        public void on(Action<string, JsonObject> handler)
        {
            m_PushHandler = handler;
        }

        public void disconnect()
        {
            Close(NetWorkState.DISCONNECTED);
        }

        /// <summary>
        /// Closes once: only the first caller (user, reader, heartbeat) raises the new state.
        /// </summary>
        void Close(NetWorkState state)
        {
            if (!SetState(ProtocolState.closed))
            {
                return;
            }
            if (m_HeartbeatTimer != null)
            {
                m_HeartbeatTimer.Dispose();
            }
            if (m_Tcp != null)
            {
                m_Tcp.Close();
            }
            NetWorkChanged(state);
        }

        /// <summary>False when the connection is already closed.</summary>
        bool SetState(ProtocolState state)
        {
            lock (m_StateLock)
            {
                if (m_State == ProtocolState.closed)
                {
                    return false;
                }
                m_State = state;
                return true;
            }
        }

        void NetWorkChanged(NetWorkState state)
        {
            if (NetWorkStateChangedEvent != null)
            {
                Run(() => NetWorkStateChangedEvent(state));
            }
        }

        void Send(PackageType type, byte[] body)
        {
            byte[] package = new byte[4 + body.Length];
            package[0] = (byte)type;
            package[1] = (byte)(body.Length >> 16);
            package[2] = (byte)(body.Length >> 8);
            package[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, package, 4, body.Length);
            try
            {
                lock (m_SendLock)
                {
                    m_Stream.Write(package, 0, package.Length);
                }
            }
            catch (System.IO.IOException)
            {
                Close(NetWorkState.DISCONNECTED);
            }
            catch (ObjectDisposedException)
            {
                Close(NetWorkState.DISCONNECTED);
            }
        }

        static byte[] EncodeMessage(MessageType type, uint id, string route, string body)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add((byte)((int)type << 1));
            if (type == MessageType.MSG_REQUEST)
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
            byte[] routeBytes = Encoding.UTF8.GetBytes(route);
            bytes.Add((byte)routeBytes.Length);
            bytes.AddRange(routeBytes);
            bytes.AddRange(Encoding.UTF8.GetBytes(body));
            return bytes.ToArray();
        }

        void ReadLoop()
        {
            byte[] head = new byte[4];
            while (true)
            {
                byte[] body;
                try
                {
                    if (!ReadFull(head))
                    {
                        break;
                    }
                    body = new byte[(head[1] << 16) | (head[2] << 8) | head[3]];
                    if (!ReadFull(body))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    break;
                }
                m_LastReceived = DateTime.UtcNow;
                if (!OnPackage((PackageType)head[0], body))
                {
                    return;
                }
            }
            Close(NetWorkState.DISCONNECTED);
        }

        bool ReadFull(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = m_Stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>Handles one package; false once the connection is closed.</summary>
        bool OnPackage(PackageType type, byte[] body)
        {
            switch (type)
            {
                case PackageType.PKG_HANDSHAKE:
                    JsonObject handshake = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(body));
                    if (Convert.ToInt32(handshake["code"]) != HANDSHAKE_OK)
                    {
                        Close(NetWorkState.ERROR);
                        return false;
                    }
                    JsonObject sys = handshake["sys"] as JsonObject;
                    if (sys != null && sys["heartbeat"] != null)
                    {
                        m_Heartbeat = Convert.ToInt32(sys["heartbeat"]);
                    }
                    Send(PackageType.PKG_HANDSHAKE_ACK, new byte[0]);
                    if (!SetState(ProtocolState.working))
                    {
                        return false;
                    }
                    if (m_Heartbeat > 0)
                    {
                        m_HeartbeatTimer = new Timer(OnHeartbeat, null, m_Heartbeat * 1000, m_Heartbeat * 1000);
                    }
                    Deliver(m_HandshakeCallback, handshake);
                    break;
                case PackageType.PKG_HEARTBEAT:
                    break;
                case PackageType.PKG_DATA:
                    OnMessage(body);
                    break;
                case PackageType.PKG_KICK:
                    Close(NetWorkState.DISCONNECTED);
                    return false;
            }
            return true;
        }

        void OnMessage(byte[] bytes)
        {
            int offset = 0;
            MessageType type = (MessageType)((bytes[offset++] >> 1) & 0x7);
            uint id = 0;
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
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
            string route = null;
            if (type != MessageType.MSG_RESPONSE)
            {
                int length = bytes[offset++];
                route = Encoding.UTF8.GetString(bytes, offset, length);
                offset += length;
            }
            JsonObject body = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(bytes, offset, bytes.Length - offset));
            if (type == MessageType.MSG_RESPONSE)
            {
                Action<JsonObject> callback;
                lock (m_Callbacks)
                {
                    if (m_Callbacks.TryGetValue(id, out callback))
                    {
                        m_Callbacks.Remove(id);
                    }
                }
                Deliver(callback, body);
            }
            else if (type == MessageType.MSG_PUSH && m_PushHandler != null)
            {
                Run(() => m_PushHandler(route, body));
            }
        }

        static void Deliver(Action<JsonObject> callback, JsonObject data)
        {
            if (callback != null)
            {
                Run(() => callback(data));
            }
        }

        /// <summary>
        /// Runs game code between frames. An exception is logged, as Unity does for a thread, and
        /// does not end the socket's thread or the process.
        /// </summary>
        static void Run(Action action)
        {
            lock (Engine.SyncRoot)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>Sends a heartbeat; no package for two intervals is a timeout.</summary>
        void OnHeartbeat(object state)
        {
            if (m_State == ProtocolState.closed)
            {
                m_HeartbeatTimer.Dispose();
                return;
            }
            if ((DateTime.UtcNow - m_LastReceived).TotalSeconds > m_Heartbeat * 2)
            {
                Close(NetWorkState.TIMEOUT);
                return;
            }
            Send(PackageType.PKG_HEARTBEAT, new byte[0]);
        }
    }
}
