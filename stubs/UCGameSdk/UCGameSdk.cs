// Stand-in for the UC game SDK's Unity interface. The real SDK shows its own sign-in and payment
// screens and answers the game through callbacks; here each call answers at once through the
// callback the game set: init and login answer success (0), the session id is made from the
// account the player signs in with, and billing answers unpaid (-1), printing the refusal its
// payment screen would show, unless a test's own call to SetPaidForTest makes it answer paid.
using System;

public static class UCGameSdk
{
    public const int CODE_SUCCESS = 0;
    public const int CODE_UNPAID = -1;

    public static Action<int> onInitResult;
    public static Action<int> onLoginResult;
    public static Action<int> onPayResult;

    /// <summary>The account signed in on the SDK's own screen, which the game does not see.</summary>
    public static string account = "guest";

    static string s_Sid = string.Empty;
    static bool s_Paid;

    public static void setOrientation(int orientation)
    {
    }

    public static void setLoginUISwitch(int loginUISwitch)
    {
    }

    public static void initSDK(bool debugMode, int logLevel, int cpid, int gameid, int serverid,
                               string servername, bool enablePayHistory, bool enableLogout)
    {
        Answer(onInitResult, CODE_SUCCESS);
    }

    public static void login(bool enableGameAccount, string gameAccountTitle)
    {
        s_Sid = "sid_" + account;
        Answer(onLoginResult, CODE_SUCCESS);
    }

    public static void logout()
    {
        s_Sid = string.Empty;
    }

    public static void exitSDK()
    {
    }

    public static string getSid()
    {
        return s_Sid;
    }

    public static void pay(int amount)
    {
        if (!s_Paid) Console.WriteLine("UC SDK: payment of " + amount + " refused (unpaid)");
        Answer(onPayResult, s_Paid ? CODE_SUCCESS : CODE_UNPAID);
    }

    /// <summary>For tests only: makes billing answer paid (true) or unpaid again (false).</summary>
    public static void SetPaidForTest(bool paid)
    {
        s_Paid = paid;
    }

    static void Answer(Action<int> callback, int code)
    {
        if (callback != null)
        {
            callback(code);
        }
    }
}
