/*
 * Drives the login screen through SDK initialisation, server choice and the connect-then-login
 * handshake. Start hides manual input and starts SDK initialisation; a successful SDK_INIT reveals
 * the SDK button, and a successful SDK_LOGIN picks the server and calls Connect. When the network
 * reports the gate connection as complete, a quick-login request goes out. Its
 * "connector.entryHandler.entry" reply resets timers and loads the Loading scene. ServerDataNode
 * feeds a clicked server back in through Refresh.
 */
using UnityEngine;

public class LoginController : MonoBehaviour
{
	public GameObject m_SelectServer;
	public GameObject m_LoginBox;				//登录盒子					

	private static LoginController m_Instance = null;

	private EventListener m_Listener;			// 事件监听
	public UIButton m_LoginServerBtn;			// 登录服务器按键

	public GameObject m_SelectServerBtn;		// 选择服务器
	public GameObject  objBoxLogin;			// 手动输入框
	public GameObject objBoxSDKLogin;			// sdk输入框

	public UIButton btnSDKLogin;				// sdk登陆
	public UILabel m_AccountName;				// 玩家名称


	/// <summary>
	/// Returns the last instance whose Awake ran; ServerDataNode uses it to push a clicked server
	/// here.
	/// </summary>
	public static LoginController Instance {
		get {
			return m_Instance;
		}
	}
	private ServerData m_SelectServerData = new ServerData();
	public ServerDataNode m_SelectServerNode;

	void Awake ()
	{
		m_Instance = this;
		EventDispatcher.GetInstance().RegisterNetEventListener ("connector.entryHandler.entry", OnNetQucikLogin);
		m_Listener = EventDispatcher.GetInstance().RegisterFixedEventListener (NetManager.CGNetConst.NETWORK_STATE_CHANGE, OnEventNetworkState);
		ServerDataManager.GetInstance().Init();

		// Preselects the last server used, or the list's first when that ID is no longer listed.
		int serverID = GameConfig.GetInstance().LastServerID1;
		m_SelectServerData = ServerDataManager.GetInstance().GetServerDataByID(serverID) ?? ServerDataManager.GetInstance().ServerDataList[0];

	}

	void OnDestroy() {
		EventDispatcher.GetInstance().UnRegisterNetEventListener ("connector.entryHandler.entry", OnNetQucikLogin);
		EventDispatcher.GetInstance().UnRegisterFixedEventListener (m_Listener);
		EventDispatcher.GetInstance().UnRegisterCustomEventListener (_listener);
	}

	void Start ()
	{
		UIEventListener.Get (btnSDKLogin.gameObject).onClick = OnSDKLogin;
		// The single _listener field is reused: it holds SDK_INIT first, OnSDKLogin replaces it
		// with SDK_LOGIN, and OnDestroy releases whichever one is current.
		_listener = EventDispatcher.GetInstance().RegisterCustomEventListener (EventDefine.SDK_INIT, OnSDKInitHandler);
		objBoxLogin.SetActive(false);
		objBoxSDKLogin.SetActive(true);
		// The button stays hidden until OnSDKInitHandler sees a zero code, so login cannot start
		// before the SDK is ready.
		btnSDKLogin.gameObject.SetActive(false);
		SDKHelp.Init();
	}

	private void OnSDKInitHandler(EventCustom ev) {
		int code = ev.GetInt("code");
		// Any non-zero code retries SDK initialisation and keeps the listener, so the next result
		// is also handled.
		if(0 != code) {
			SDKHelp.Init();
			return;
		}

		EventDispatcher.GetInstance().UnRegisterCustomEventListener (_listener);
		btnSDKLogin.gameObject.SetActive(true);
	}

	private EventListener _listener;
	private void OnSDKLoginSuccessHandler(EventCustom ev) {
		int code = ev.GetInt("code");
		// A non-zero code leaves the listener registered, so a later attempt can still succeed.
		if(0 != code) {
			return;
		}

		EventDispatcher.GetInstance().UnRegisterCustomEventListener (_listener);

		//连接服务器 (a server the list does not hold leaves the one chosen on this screen)
		m_SelectServerData = ServerDataManager.GetInstance().GetServerDataByID(SDKHelp.serverId) ?? m_SelectServerData;
		Connect();

	}

	//  登陆
	public void OnLogin (GameObject btn)
	{
		// A name rejected by the shielding-word check stops here with a warning, and nothing is
		// saved or sent.
		if (!SQLiteDataManager.GetInstance ().GetCheckNameResult (m_AccountName.text)) {
			LoadingDataTip.Instance.SetConnectCodeTip ("@warn_name_shieldingwords");
			return;
		}

		GameConfig.GetInstance().SaveConfig(m_AccountName.text, m_SelectServerData);
		Connect();
	}

	// sdk 登陆
	public void OnSDKLogin( GameObject btn) {
		// A failed or cancelled SDK login left its listener registered; it is replaced, not doubled.
		EventDispatcher.GetInstance().UnRegisterCustomEventListener (_listener);
		_listener = EventDispatcher.GetInstance().RegisterCustomEventListener (EventDefine.SDK_LOGIN, OnSDKLoginSuccessHandler);
		SDKHelp.PopupLogin();
	}

	//登陆或者注册
	private void Connect(){
		// The outcome arrives only as NETWORK_STATE_CHANGE events, which OnEventNetworkState
		// handles.
		ManagerHelper.GetNetManager().SendConnect(m_SelectServerData.IP, m_SelectServerData.Port);
	}

	//选择服务器
	public void OnSelectServerClick (GameObject btn)
	{

		m_SelectServer.SetActive(true);
	}

	private void Reset ()
	{
		// The button stays disabled until UpdateInfo re-checks the newly chosen server's state.
		m_LoginServerBtn.isEnabled = false;
		m_SelectServer.SetActive(false);
	}
	
	public void Refresh (ServerData serverData)
	{
		Reset();
		// Reset runs first, so the panel closes and the button stays disabled when serverData is
		// null.
		m_SelectServerData = serverData;
		UpdateInfo();
	}
	
	private void UpdateInfo ()
	{
		if (m_SelectServerData == null) {
			return;
		}
		
		// A server in the Maintain state cannot be logged into; any other state enables the
		// button.
		m_LoginServerBtn.isEnabled = m_SelectServerData.State != ServerState.Maintain;
		m_SelectServerNode.Refresh (m_SelectServerData);
		
	}
	
	//事件回调
	private void OnEventNetworkState (EventCustom ev)
	{
		
		int networkStateCode = ev.GetInt ("StateCode");
		// Other network states are ignored; only a completed gate connection starts the
		// quick-login request.
		if (networkStateCode == (int)NetManager.CGNETWORK_EVENT.END_CONNECT_GATE_SERVER) {
			
			int isGuest;
			// isGuest is 0 when the typed account name equals the device's unique identifier, and
			// 1 for any other name.
			if (m_AccountName.text == SystemInfo.deviceUniqueIdentifier) {
				isGuest = 0;
			} else {
				isGuest = 1;		
			}
			string sid = SDKHelp.GetSid();
			string versionname = GameConfig.GetInstance ().LocalVersion.GetVersion ();
			// The reply comes back through the "connector.entryHandler.entry" listener registered
			// in Awake, that is, OnNetQucikLogin.
			NetManager.LoginDataQuickReq.SendRequestQucikLogin (versionname, SystemInfo.deviceUniqueIdentifier, isGuest, sid, string.Empty);

		}

	}

	private void OnNetQucikLogin (EventCustom ev)
	{

		int errCode = ev.GetInt ("ErrCode");
		// An ErrCode of -1 marks success here; any other value is shown in an error box and the
		// login stops.
		if (errCode != -1) {
			UIMessageBox.ShowErrorCodeBox (errCode);
			return;
		}

		int status = ev.GetInt ("Status");
		// Status 0 is only logged; new and returning accounts continue along the same path.
		if (status == 0) {
			Debug.Log ("新注册用户");
		}
		//确保连通服务器成功才设定服务器时间
		PublicTimer.ResetServerTime (PlayerDataManager.GetInstance ().GetServerCurrentTime ());

		//重置体力自动恢复定时
		PowRecover.Instance.StartPowRecoverTimer ();
		//重置竞技场体力自动恢复定时
		ArenaPowRecover.GetPowRecover ().StartPowRecoverTimer ();
		ManagerHelper.GetSceneManager ().ChangeSceneWithAnim (GameScene.Loading);
		// Restricts the UI camera's event receivers to the "UI" layer alone, using a one-bit mask
		// built from that layer's index.
		UICamera.mainCamera.GetComponent<UICamera> ().eventReceiverMask = 1 << LayerMask.NameToLayer ("UI");

	}
	
}
