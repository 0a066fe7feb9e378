/*
 * Connects the game to a Pomelo server and serializes its requests. ConnectGateServer asks a gate
 * server, using the device id stored in OnRegister, for a game server address and then connects
 * there; ReconnectGameServer reuses that address. SendMessage queues requests so that sending
 * starts only for the head, and each reply dequeues the head and sends the next. Connection states
 * reported by PomeloClient are kept in netWorkState, which decides whether to send or reconnect,
 * and progress is announced through NetworkManager events.
 */
using UnityEngine;
using System.Collections;
using Pomelo.DotNetClient;
using SimpleJson;
using System.Collections.Generic;
using System;
using LuaFramework.Manager;
using NetManager;

public class SocketClient
{
    /// <summary>
    /// Replaced by each ConnectServer call; Close nulls it only when the last state was CONNECTED.
    /// </summary>
    PomeloClient m_pClient;
    string m_GameServerHost = string.Empty;
    public bool m_LoginGateServer;
    private int m_GameServerPort;
    private string m_DeviceUniqueIdentifier = string.Empty;
    private NetWorkState netWorkState;

    

    /// <summary>
    /// The head is the request awaiting a reply, and later ones wait behind it until
    /// OnReceivedMessage dequeues it.
    /// </summary>
    public Queue<RequestInfo> m_RequestInfoQueue = new Queue<RequestInfo>();

    public SocketClient()
    {

    }

    public void OnRegister()
    {
        m_DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
    }

    public void OnRemove()
    {
        Close();
    }

    /// <summary>
    /// Any previous client is disconnected first. The state handler is attached before initClient
    /// so connection states reach OnServerNetWorkState, and connect runs in the init callback with
    /// handshakeCallback; a thrown exception closes and logs.
    /// </summary>
    void ConnectServer(string host, int port, Action<JsonObject> handshakeCallback)
    {
        if (m_pClient != null)
        {
            m_pClient.disconnect();
        }

        m_pClient = new PomeloClient();
        m_pClient.NetWorkStateChangedEvent += OnServerNetWorkState;
        try
        {
            m_pClient.initClient(host, port, () => m_pClient.connect(null, handshakeCallback));
        }
        catch (Exception e)
        {
            this.Close();
            Debug.LogError(e.Message);
        }
    }

    public static bool loggedIn = false;
    
    #region 连接服务器相关

    /// <summary>
    /// 连接网关服务器
    /// </summary>
    public void ConnectGateServer(string host, int port)
    {
        try
        {
            // A login starts a new session: requests left from the last one are dropped.
            m_RequestInfoQueue.Clear();
            NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.BEGIN_CONNECT_GATE_SERVER);
            ConnectServer(host, port, (gateHandshake) =>
            {
                JsonObject dataObj = new JsonObject();
                dataObj["uid"] = m_DeviceUniqueIdentifier;
                // The gate reply's code decides the next hop. On success its host and port become
                // the game server address, kept for ReconnectGameServer, and a second connection
                // replaces the gate one. On any other code nothing more happens and
                // END_CONNECT_GATE_SERVER is not raised.
                m_pClient.request("gate.gateHandler.entry", dataObj, (entryReply) =>
                {
                    int result = Convert.ToInt32(entryReply["code"]);
                    if (result == CGNetConst.RESULT_CODE_SUC)
                    {
                        m_LoginGateServer = true;
                        m_GameServerHost = Convert.ToString(entryReply["host"]);
                        m_GameServerPort = Convert.ToInt32(entryReply["port"]);

                        ConnectServer(this.m_GameServerHost, this.m_GameServerPort, (gameHandshake) =>
                            {
                                NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.END_CONNECT_GATE_SERVER);
                            });
                    }
                });
            });
        }
        catch (Exception e)
        {
            this.Close();
            Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// 重连游戏服务器
    /// </summary>
    public void ReconnectGameServer()
    {
        try
        {
            NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.BEGIN_CONNECT_GATE_SERVER);
            // Skips the gate and uses the address from the last successful gate entry. entryAgain
            // identifies the player by GUID, so player info must already be loaded; the reply's
            // content is not inspected.
            ConnectServer(m_GameServerHost, this.m_GameServerPort, (handshake) => 
            {
                JsonObject dataObj = new JsonObject();
                dataObj["GUID"] = ManagerHelper.GetGameDataManager().GetPlayerInfo().GUID;
                m_pClient.request("connector.entryHandler.entryAgain", dataObj, (reply) =>
                {
                    NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.END_CONNECT_GAME_SERVER);
                });
            });
        }
        catch (Exception e)
        {
            this.Close();
            Debug.LogError(e.Message);
        }
    }

    void OnServerNetWorkState(NetWorkState state)
    {
        Debug.Log("NetWorkState " + state);
        netWorkState = state;
        switch (state)
        {
            case NetWorkState.CONNECTED:
                // Each connection uses a fresh PomeloClient, so the notify handler is registered
                // again on every CONNECTED.
                m_pClient.on(OnNotifyMessage);
                break;
            case NetWorkState.CONNECTING:
                break;
            case NetWorkState.DISCONNECTED:
                OnDisconnected(DisType.Disconnect, "DISCONNECTED");
                break;
            case NetWorkState.TIMEOUT:
            case NetWorkState.ERROR:
                OnDisconnected(DisType.Exception, "ERROR");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// netWorkState is already DISCONNECTED, TIMEOUT or ERROR when this runs, so Close disconnects
    /// nothing. An exception raises NETWORK_EXCEPTION and then, through the else branch,
    /// NETWORK_SOCKET_DISMISS; a plain disconnect raises only NETWORK_DISCONNECT.
    /// </summary>
    void OnDisconnected(DisType dis, string msg)
    {
        Close();
        if (dis == DisType.Exception)
        {
            Debug.Log("Network EXCEPTION");
            NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.NETWORK_EXCEPTION);
        }

        if (dis == DisType.Disconnect)
        {
            Debug.Log("Network DISCONNECTED");
            NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.NETWORK_DISCONNECT);
        }
        else
        {
            Debug.Log("Network Kick DISCONNECTED ");
            NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.NETWORK_SOCKET_DISMISS);
        }
    }


    #endregion

    #region 发送消息
    /// <summary>
    /// A duplicate of the head's route is only logged and is still queued. With an empty queue the
    /// count becomes 1 and the request is sent now. With one already pending the count becomes 2
    /// and this returns, leaving OnReceivedMessage to send it.
    /// </summary>
    public void SendMessage(string route, string msg)
    {
        if (m_RequestInfoQueue.Count > 0)
        {
            RequestInfo head = m_RequestInfoQueue.Peek();
            if (head != null && head.Route == route)
            {
                Debug.LogError(route);
            }
        }

        m_RequestInfoQueue.Enqueue(RequestInfo.Create(route, msg));
        if (m_RequestInfoQueue.Count > 1)
        {
            return;
        }
        SendBufferMessage();
    }

    /// <summary>
    /// Notifies bypass the queue and take no reply callback.
    /// </summary>
    public void SendNotify(string route, JsonObject msg)
    {
        m_pClient.notify(route, msg);
    }
    #endregion

    #region 接受消息
    /// <summary>
    /// In DISCONNECTED, TIMEOUT, ERROR or INITD, a game server reconnect starts instead of a send,
    /// and the head stays queued. A throw from requestByJsonStr is logged and also leaves the head
    /// queued.
    /// </summary>
    public void SendBufferMessage()
    {
        if (m_RequestInfoQueue.Count <= 0)
        {
            return;
        }

        if (netWorkState == NetWorkState.DISCONNECTED || netWorkState == NetWorkState.TIMEOUT ||
            netWorkState == NetWorkState.ERROR || netWorkState == NetWorkState.INITD)
        {
            ReconnectGameServer();
            return;
        }

        RequestInfo head = m_RequestInfoQueue.Peek();
        if (head != null)
        {
            NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.BEGIN_REQUEST);
            try
            {
                m_pClient.requestByJsonStr(head.Route, head.JsonData, OnReceivedMessage);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// Server pushes are raised under their own route and never touch the request queue.
    /// </summary>
    void OnNotifyMessage(string route, JsonObject data)
    {
        string dataStr = data.ToString();
        Debug.Log("ReceiveNotify:" + dataStr);
        NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.RECEIVE_NOTIFY);
        NetworkManager.AddEvent(route, data, dataStr);
    }

    /// <summary>
    /// Sending starts only for the head, so this reply is taken as the head's. It is dequeued, its
    /// route becomes the event name, and then the next queued request goes out.
    /// </summary>
    void OnReceivedMessage(JsonObject data)
    {
        string dataStr = data.ToString();
        RequestInfo head = m_RequestInfoQueue.Dequeue();
        Debug.Log("Receive:" + head.Route + " Data:" + dataStr);
        NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.END_REQUEST);
        NetworkManager.AddEvent(head.Route, data, dataStr);
        SendBufferMessage();

    }


    #endregion

    /// <summary>
    /// In any state but CONNECTED, m_pClient is left as it is.
    /// </summary>
    public void Close()
    {
        if (m_pClient != null)
        {
            if (netWorkState == NetWorkState.CONNECTED)
            {
                m_pClient.disconnect();
                m_pClient = null;
            }
        }
    }
}
