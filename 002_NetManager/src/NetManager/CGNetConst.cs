namespace NetManager
{
    /// <summary>
    /// Network constants: the custom event that carries a connection state code (a CGNETWORK_EVENT
    /// value under "StateCode"), the loading-tip wait event, the activity-data route, and the gate's
    /// success code.
    /// </summary>
    public static class CGNetConst
    {
        public const string NETWORK_STATE_CHANGE = "NETWORK_STATE_CHANGE";
        public const string NETWORK_WAITING = "NETWORK_WAITING";
        public const string ROUTE_ACTIVITY_GETDATA = "connector.activityHandler.getActivityTime";
        public const int RESULT_CODE_SUC = 200;
    }

    /// <summary>
    /// Connection state codes raised by SocketClient. For LoginController and LoadingDataTip, 101
    /// and 106 start a wait, 102, 103 and 107 end it, 102 starts the login, 103 resends the queued
    /// requests, 105 may show the connect box.
    /// </summary>
    public enum CGNETWORK_EVENT
    {
        BEGIN_CONNECT_GATE_SERVER = 101,
        END_CONNECT_GATE_SERVER = 102,
        END_CONNECT_GAME_SERVER = 103,
        NETWORK_EXCEPTION = 104,
        NETWORK_DISCONNECT = 105,
        BEGIN_REQUEST = 106,
        END_REQUEST = 107,
        NETWORK_SOCKET_DISMISS = 108,
        RECEIVE_NOTIFY = 109,
    }
}
