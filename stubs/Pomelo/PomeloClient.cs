// Replacement for the pomelo .NET client (PomeloClient) that SocketClient uses: the pomelo wire
// protocol (PomeloWire.cs) over a TCP socket. The handshake sends {sys, user} JSON and acks the
// server's answer, heartbeats follow at the interval the server gives, data packages carry
// request, notify, response and push messages. Route compression and protobuf bodies are not used.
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
            Send(PackageType.PKG_DATA, PomeloWire.EncodeMessage((int)MessageType.MSG_REQUEST, id, route, msg));
        }

        public void notify(string route, JsonObject msg)
        {
            Send(PackageType.PKG_DATA, PomeloWire.EncodeMessage((int)MessageType.MSG_NOTIFY, 0, route, msg.ToString()));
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
            byte[] package = PomeloWire.Package((int)type, body);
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

        void ReadLoop()
        {
            while (true)
            {
                int type;
                byte[] body;
                try
                {
                    if (!PomeloWire.ReadPackage(m_Stream, out type, out body))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    break;
                }
                m_LastReceived = DateTime.UtcNow;
                if (!OnPackage((PackageType)type, body))
                {
                    return;
                }
            }
            Close(NetWorkState.DISCONNECTED);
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
            int type;
            uint id;
            string route;
            string text = PomeloWire.DecodeMessage(bytes, out type, out id, out route);
            JsonObject body = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(text);
            if (type == (int)MessageType.MSG_RESPONSE)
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
            else if (type == (int)MessageType.MSG_PUSH && m_PushHandler != null)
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
