// Stand-in for the UC SDK's settings class (UCConfig): the values UCGameSdkHelper hands to
// UCGameSdk. The stand-in SDK checks none of them; serverid is the game server the SDK login
// connects to (ServerList.ini's Server1).
public static class UCConfig
{
    public static bool debugMode = true;
    public static int logLevel = 0;
    public static int cpid = 0;
    public static int gameid = 0;
    public static int serverid = 1;
    public static string servername = string.Empty;
    public static bool enablePayHistory = true;
    public static bool enableLogout = true;
    public static int orientation = 0;
    public static int loginUISwitch = 0;
}
