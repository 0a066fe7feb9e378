using UnityEngine;

/// <summary>
/// Sign-in and billing through the UC SDK. Its init and login answers are dispatched as SDK_INIT
/// and SDK_LOGIN with "code" (0 = success). Every SDK_BUY goes to the SDK's billing, and only a
/// paid answer dispatches SDK_BUY_SUCCESS.
/// </summary>
public static class SDKHelp
{
    private static EventListener m_BuyListener;

    /// <summary>
    /// The game server that the SDK login connects to.
    /// </summary>
    public static int serverId
    {
        get { return UCConfig.serverid; }
    }

    public static void Init()
    {
        UCGameSdk.onInitResult = OnInitResult;
        UCGameSdk.onLoginResult = OnLoginResult;
        UCGameSdk.onPayResult = OnPayResult;
        // Init runs again on every login screen and after a failed init; the buy listener is kept
        // across scenes and registered once.
        if (m_BuyListener == null)
        {
            m_BuyListener = EventDispatcher.GetInstance().RegisterFixedEventListener(EventDefine.SDK_BUY, OnBuy);
        }
        UCGameSdkHelper.InitSDK();
    }

    public static void PopupLogin()
    {
        UCGameSdkHelper.Login();
    }

    public static string GetSid()
    {
        return UCGameSdk.getSid();
    }

    public static void Exit()
    {
        UCGameSdkHelper.ExitSDK();
        Application.Quit();
    }

    private static void OnInitResult(int code)
    {
        UCGameSdkHelper.isInitOK = code == 0;
        DispatchCode(EventDefine.SDK_INIT, code);
    }

    private static void OnLoginResult(int code)
    {
        UCGameSdkHelper.isLoginOK = code == 0;
        DispatchCode(EventDefine.SDK_LOGIN, code);
    }

    private static void OnBuy(EventCustom ev)
    {
        UCGameSdk.pay(ev.GetInt("price"));
    }

    private static void OnPayResult(int code)
    {
        if (code == 0)
        {
            EventDispatcher.GetInstance().DispatchEvent(new EventCustom(EventDefine.SDK_BUY_SUCCESS));
        }
    }

    private static void DispatchCode(string eventName, int code)
    {
        EventCustom ev = new EventCustom(eventName);
        ev.SetInt("code", code);
        EventDispatcher.GetInstance().DispatchEvent(ev);
    }
}
