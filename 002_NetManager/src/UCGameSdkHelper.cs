/*
 * Static wrapper over UCGameSdk calls. InitSDK sets orientation and the login UI switch before it
 * initializes with the UCConfig values. The other methods pass exit, login and logout straight
 * through.
 */
using UnityEngine;

public class UCGameSdkHelper
{
    public static bool isInitOK = false;
    public static bool isLoginOK;

    public static void InitSDK()
    {
        UCGameSdk.setOrientation(UCConfig.orientation);
        UCGameSdk.setLoginUISwitch(UCConfig.loginUISwitch);

        UCGameSdk.initSDK(UCConfig.debugMode, UCConfig.logLevel, UCConfig.cpid,
                          UCConfig.gameid, UCConfig.serverid, UCConfig.servername,
                          UCConfig.enablePayHistory, UCConfig.enableLogout);
    }

    public static void ExitSDK()
    {
        UCGameSdk.exitSDK();
    }

    public static void Login()
    {
        UCGameSdk.login(false, string.Empty);
    }

    public static void Logout()
    {
        UCGameSdk.logout();
    }
}
