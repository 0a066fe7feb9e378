/*
 * Persistent singleton that shows a blocking loading panel while any registered loading task is
 * pending, and shows message boxes for network states. Network-state events register a waiting
 * task that shows the reconnect box if no matching end event removes it within 8 seconds. Each
 * frame, Update advances every task, drops finished ones, and shows the panel only when enabled
 * and tasks remain. The box handlers either clear tasks and resend a reconnect, or reset player
 * data and return to the Login scene. It also exits through the SDK helper on Escape or Home and
 * handles logout events.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 加在之前的异步请求提示
/// 主要是网络交互时，阻塞等待
/// </summary>
public class LoadingDataTip : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until one instance has woken, and the last instance to wake
    /// replaces earlier ones.
    /// </summary>
    private static LoadingDataTip m_Instance = null;

    public GameObject m_LoadingPanel;
    public GameObject mMessageBox;      //网络消息弹出框
    public GameObject mConnectState;    //重连中
    public GameObject mExitGameState;   //退出游戏提示
    public GameObject mLoginState;     //连接登录服务器提示

    private EventListener m_Listener;
    private EventListener m_ExitListener;

    /// <summary>
    /// One task per event name; registering the same name again replaces the old task.
    /// </summary>
    private Dictionary<string, LoadingDataBase> m_LoadingDataDic = new Dictionary<string, LoadingDataBase>();
    private bool m_IsEnable = true;
    public bool IsEnable
    {
        get { return m_IsEnable; }
        set { m_IsEnable = value; }
    }

    public static LoadingDataTip Instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;

        GameObject.DontDestroyOnLoad(gameObject);

        // The listener handles are kept so that OnDestroy can unregister exactly these two.
        m_Listener = EventDispatcher.GetInstance().RegisterFixedEventListener(NetManager.CGNetConst.NETWORK_STATE_CHANGE, OnEventNetworkState);
        m_ExitListener = EventDispatcher.GetInstance().RegisterFixedEventListener("connector.entryHandler.logout", OnNetGameExit);
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterFixedEventListener(m_Listener);
        EventDispatcher.GetInstance().UnRegisterFixedEventListener(m_ExitListener);
    }

    void Update()
    {
        CheckExit();

        // The keys are copied first because removing from the dictionary while enumerating its
        // Keys would throw InvalidOperationException.
        List<string> list = new List<string>();
        foreach (string key in m_LoadingDataDic.Keys)
        {
            list.Add(key);
        }

        for (int i = 0; i < list.Count; ++i)
        {
            m_LoadingDataDic[list[i]].Update(Time.deltaTime);
            if (m_LoadingDataDic[list[i]].IsFinish)
            {
                m_LoadingDataDic.Remove(list[i]);
            }
        }

        // When IsEnable is false the panel stays hidden, but tasks still tick and can still fire
        // their callbacks.
        m_LoadingPanel.SetActive(m_IsEnable && m_LoadingDataDic.Count > 0);
    }

    public void RegisterLoadingEvent(string eventName, LoadingDataBase loadingData)
    {
        // A fresh task starts with zero lifetime, so replacing an entry restarts that name's
        // countdown.
        if (m_LoadingDataDic.ContainsKey(eventName))
        {
            m_LoadingDataDic[eventName] = loadingData;
        }
        else
        {
            m_LoadingDataDic.Add(eventName, loadingData);
        }
    }

    public void UnRegisterLoadingEvent(string eventName)
    {
        // Removing a name that is not registered does nothing.
        m_LoadingDataDic.Remove(eventName);
    }

    public void RemoveAllLoading()
    {
        m_LoadingDataDic.Clear();
    }

    public void CloseMessageBox()
    {
        mMessageBox.SetActive(false);
        mConnectState.SetActive(false);
        mExitGameState.SetActive(false);
        mLoginState.SetActive(false);
    }

    public void ShowConnectBox()
    {
            mConnectState.SetActive(true);
            mMessageBox.SetActive(true);
    }

    public void ShowLoginGameBox()
    {
            mLoginState.SetActive(true);
            mMessageBox.SetActive(true);
    }

    public void ShowExitGameBox()
    {
            mExitGameState.SetActive(true);
            mMessageBox.SetActive(true);
    }

    public void OnConnectServer()
    {
        CloseMessageBox();

        // Pending tasks are dropped before the reconnect is sent, so an old waiting timer cannot
        // reopen the connect box afterwards.
        RemoveAllLoading();
        ManagerHelper.GetNetManager().SendReconnect();
    }

    /// <summary>
    /// Clears tasks, drops the server timer, resets the player, collection and fight data managers,
    /// and unloads unused assets before switching to the Login scene.
    /// </summary>
    public void OnLoginGameServer()
    {
        CloseMessageBox();
        m_LoadingDataDic.Clear();
        PublicTimer.GetPublicTimer().serverTimer = null;
        PlayerDataManager.ResetInstance();
        CollectionDataManager.ResetInstance();
        FightDataManager.ResetInstance();
        Resources.UnloadUnusedAssets();

        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Login);
    }

    public void SetConnectCodeTip(string codeText)
    {
        ManagerHelper.GetControlManager().CreateCtrl("Shared", "MessageBox", codeText);
    }

    private void CheckExit()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            SDKHelp.Exit();
    }

    void OnNetGameExit(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");

        // ErrCode -1 quits the application; any other code shows the error-code box.
        if (errCode != -1) {             UIMessageBox.ShowErrorCodeBox(errCode); }
        else
            Application.Quit();     //退出游戏 
    }

    void OnEventNetworkState(EventCustom ev)
    {
        // The whole tip hierarchy goes to the "Guide" layer when GuideHelpManager's currentId is
        // non-zero, and to "UI" otherwise.
        if (GuideHelpManager.GetInstance().currentId == 0)
        {
            PublicTools.ChangeLayersRecursively(transform, "UI");
        }
        else
        {
            PublicTools.ChangeLayersRecursively(transform, "Guide");
        }

        int code = ev.GetInt("StateCode");
        if (code == (int)NetManager.CGNETWORK_EVENT.BEGIN_CONNECT_GATE_SERVER || code == (int)NetManager.CGNETWORK_EVENT.BEGIN_REQUEST)
        {
            // Begin-connect and begin-request share one key, so overlapping requests share one
            // timer that each begin restarts. Example: a begin at 0s with no end before 8s opens
            // the connect box.
            RegisterLoadingEvent(NetManager.CGNetConst.NETWORK_WAITING, LoadingNetEventData.Create(
                NetManager.CGNetConst.NETWORK_WAITING, 8f,
                () => { ShowConnectBox(); }));
        }
        else if (code == (int)NetManager.CGNETWORK_EVENT.END_CONNECT_GATE_SERVER)
        {
            UnRegisterLoadingEvent(NetManager.CGNetConst.NETWORK_WAITING);
        }
        else if (code == (int)NetManager.CGNETWORK_EVENT.END_CONNECT_GAME_SERVER)
        {
            UnRegisterLoadingEvent(NetManager.CGNetConst.NETWORK_WAITING);
            // Once connected to the game server, the waiting task is removed and buffered messages
            // are sent.
            ManagerHelper.GetNetManager().SendBufferMessage();
        }
        else if (code == (int)NetManager.CGNETWORK_EVENT.NETWORK_EXCEPTION)
        {
        }
        else if (code == (int)NetManager.CGNETWORK_EVENT.NETWORK_DISCONNECT)
        {
            // On disconnect the connect box appears only when the gate server login is not set and
            // there is no player info.
            bool isLogin = ManagerHelper.GetNetManager().IsLoginGateServer;
            if (!isLogin)
            {
                PlayerInfo playerInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                if (playerInfo == null)
                {
                    ShowConnectBox();
                }
            }
        }
        else if (code == (int)NetManager.CGNETWORK_EVENT.END_REQUEST)
        {
            // One END_REQUEST removes the shared key, clearing the wait even if several requests
            // had begun.
            UnRegisterLoadingEvent(NetManager.CGNetConst.NETWORK_WAITING);
        }
    }
}
