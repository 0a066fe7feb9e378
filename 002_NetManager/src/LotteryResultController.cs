/*
 * Shows the outcome of a lottery draw in its own scene. Awake reads the "LotteryDataId" stored by
 * LotteryController to know which entry to offer again. ShowResult takes the items from
 * PlayerDataManager, picks the single or ten-draw layout and starts the egg animation, whose
 * callback calls DisplayLotteryResult. Single draws reveal one item per Continue press, while ten
 * draws fill the grid in a coroutine. Drawing again goes through LotteryController.LotteryCheck,
 * and a successful reply reruns ShowResult in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LotteryResultController : MonoBehaviour
{
	public GameObject m_ContinueButton;				//继续抽卡按钮
	public GameObject m_ConfirmButton;				//右下角返回按钮
	public GameObject m_AgainButton;				//再抽一次
	
	public GameObject m_SoldierInfoPanel;			//士兵信息
	public GameObject m_EquipInfoPanel;				//装备信息
	public GameObject m_ResultInfo;					//抽奖结果
	public GameObject m_TenResultInfo;				//10连抽结果
	public Transform m_TenResultGrid;
	
	public OpenEggEffect m_OpenEggAnim;				//碎蛋动画

	public UISprite m_AgainCurrencyIcon;
	public UILabel m_AgainCurencyValue;
	
	private LotteryBaseDB m_LotteryData;
	
	/// <summary>
	/// Gates the Confirm and Continue buttons; it stays false from Awake until ShowResult has set
	/// up the result.
	/// </summary>
	private bool _enabledButton;
	
	private List<CommonItem> m_ItemList = new List<CommonItem>();				//左右的结果
	private bool m_TenResult;

	// Use this for initialization
	
	void Awake ()
	{
		// This listener lets "draw again" refresh this scene without reloading it.
		EventDispatcher.GetInstance().RegisterNetEventListener ("connector.lotteryHandler.lottery", OnNetLotteryResult);
		int id = SceneShardData.GetInstance ().GetInt ("LotteryDataId");
		m_LotteryData = ManagerHelper.GetDBDataManager ().GetLotteryBase (id);
		_enabledButton = false;
	}
	
	void OnDestroy() {
		EventDispatcher.GetInstance().UnRegisterNetEventListener ("connector.lotteryHandler.lottery", OnNetLotteryResult);
	}

	void Start ()
	{
		ShowResult ();
	}
	
	void ShowResult ()
	{
		LuaFramework.Util.ClearChild (m_TenResultGrid);
		
		m_ConfirmButton.SetActive (false);
		m_AgainButton.SetActive (false);
		m_SoldierInfoPanel.SetActive (false);
		m_EquipInfoPanel.SetActive (false);
		
		m_ItemList.Clear ();
		m_ItemList = PlayerDataManager.GetInstance ().LotteryResultData.Value;
		
		// Ten or more items select the grid layout; fewer are revealed one at a time.
		m_TenResult = m_ItemList.Count >= 10;
		m_ResultInfo.SetActive (!m_TenResult);
		m_TenResultInfo.SetActive (m_TenResult);
		// The result appears only once the egg animation invokes this callback.
		m_OpenEggAnim.Init (delegate() {
			DisplayLotteryResult ();
		});
		_enabledButton = true;
	}
	
	//抽奖返回
	private void OnNetLotteryResult (EventCustom ev)
	{
		
		int errCode = ev.GetInt ("ErrCode");
		if (errCode != -1) {
			UIMessageBox.ShowErrorCodeBox (errCode);
			return;
		}
		
		ShowResult ();
	}
	
	//单抽结果
	private void DisplaySoldierInfo (CommonItem item)
	{
		// Type 5 opens the soldier panel and type 13 the equipment panel; any other type shows
		// nothing.
		if (item.Type == 5) {
			m_SoldierInfoPanel.SetActive (true);
			m_SoldierInfoPanel.GetComponent<LotterySoldierInfo>().RefreshInfo(item.KeyId);
		} else if (item.Type == 13) {
			m_EquipInfoPanel.SetActive (true);
			m_EquipInfoPanel.GetComponent<LotteryEquipInfo> ().RefreshInfo (item.KeyId);
		}
	}
	
	//抽奖裹的结果
	private void DisplayLotteryResult ()
	{
		m_SoldierInfoPanel.SetActive (false);
		m_EquipInfoPanel.SetActive (false);
		
		if (m_TenResult) {
			StartCoroutine (CreateCommondItem ());
		} else {
			// Each call consumes the first remaining item. With three items, the first reveal
			// leaves two, so Continue is pressed twice; after the third reveal the list is empty
			// and Confirm and Again replace Continue.
			if (m_ItemList.Count > 0) {
				DisplaySoldierInfo (m_ItemList [0]);
				m_ItemList.RemoveAt (0);
				
				m_ContinueButton.SetActive (true);
				
				m_AgainCurrencyIcon.spriteName = BuyLotteryConfirmTip.GetLotteryCost(m_LotteryData.CostType);
				m_AgainCurrencyIcon.MakePixelPerfect();
				m_AgainCurencyValue.text = "x " + m_LotteryData.Cost.ToString ();
			}
			
			
			// This is also reached with an empty list, which goes straight to the final buttons.
			if (m_ItemList.Count <= 0) {
				m_ContinueButton.SetActive (false);
				m_ConfirmButton.SetActive (true);
				m_AgainButton.SetActive (true);
			}

		}
	}
	
	//右下角返回按钮
	public void OnConfirmButtonClick ()
	{
		if (!_enabledButton) {
			return;
		}
		ManagerHelper.GetSceneManager ().ChangeSceneWithAnim (GameScene.Lottery);
	}
	
	//10连抽的抽奖
	IEnumerator CreateCommondItem ()
	{
		
		
		UIGrid resultGrid = m_TenResultGrid.GetComponent<UIGrid> ();
		
		m_ContinueButton.SetActive (false);
		for (int i = 0; i < m_ItemList.Count; i++) {
			if (m_ItemList [i].Type == 5) {
				CreateItemSoldier (m_ItemList [i].KeyId, m_TenResultGrid);
			} else if (m_ItemList [i].Type == 13) {
				CreateItemEquip (m_ItemList [i].KeyId, m_TenResultGrid);
			}
			
			resultGrid.Reposition ();
			// Adds one item every 0.1 seconds, so a ten-item result takes about a second to fill.
			yield return new WaitForSeconds (0.1f);
		}
		
		// The final Reposition runs after the frame ends, and Confirm and Again appear only once
		// every item has been placed.
		yield return new WaitForEndOfFrame ();
		m_AgainCurrencyIcon.spriteName = BuyLotteryConfirmTip.GetLotteryCost(m_LotteryData.CostType);
		m_AgainCurrencyIcon.MakePixelPerfect();
		
		m_AgainCurencyValue.text = "x " + m_LotteryData.Cost.ToString ();
		resultGrid.Reposition ();
		m_ConfirmButton.SetActive (true);
		m_AgainButton.SetActive (true);
	}
	
	//创建士兵列表
	public void CreateItemSoldier (int keyId, Transform parent)
	{
		GameObject tmpPrefab = GetLuaBehaviour.LuaInstance.GetGameObject ("ResultItem_Soldier");
		GameObject item = GameObject.Instantiate (tmpPrefab);
		item.transform.parent = parent;
		item.transform.localPosition = Vector3.zero;
		item.transform.localRotation = Quaternion.identity;
		item.transform.localScale = Vector3.one;
		// The prefab needs children named "BKGround", "Sprite" and "Label". The frame name appends
		// the star count, so star 3 gives "Public_head_kuang_03".
		UISprite BKGround = item.transform.FindChild ("BKGround").GetComponent<UISprite> ();
		UISprite headIcon = item.transform.FindChild ("Sprite").GetComponent<UISprite> ();
		UILabel name = item.transform.FindChild ("Label").GetComponent<UILabel> ();
		
		SoldierBase sol = ManagerHelper.GetDBDataManager ().GetSoldierBase (keyId);
		// Model data is read only when the soldier exists; an unknown id leaves the spawned item
		// with its prefab defaults.
		SoldierModel soilderMode = sol != null ? sol.GetModelData() : null;
		if (sol != null)
		{
			headIcon.spriteName = PublicTools.GetSoldierHeadName(soilderMode.Skl , soilderMode.Grade);
			headIcon.MakePixelPerfect ();
			name.text = sol.Name.ToString ();
			BKGround.spriteName = "Public_head_kuang_0" + sol.Star;
			BKGround.MakePixelPerfect ();
		}
	}
	
	//创建装备列表
	public void CreateItemEquip (int keyId, Transform parent)
	{
		GameObject tmpPrefab = GetLuaBehaviour.LuaInstance.GetGameObject ("ResultItem_Equip");
		GameObject item = GameObject.Instantiate (tmpPrefab);
		item.transform.parent = parent;
		item.transform.localPosition = Vector3.zero;
		item.transform.localRotation = Quaternion.identity;
		item.transform.localScale = Vector3.one;
		UISprite headIcon = item.transform.FindChild ("Sprite").GetComponent<UISprite> ();
		UILabel name = item.transform.FindChild ("Label").GetComponent<UILabel> ();
		
		// The equipment prefab also needs a "StarLevel" child carrying a StarLevelController.
		StarLevelController star = item.transform.FindChild ("StarLevel").GetComponent<StarLevelController> ();
		
		
		EquipmentDataDB eqData = ManagerHelper.GetDBDataManager ().GetEquipmentData (keyId);
		if (eqData != null) {
			headIcon.spriteName = "Equipment_icon_" + eqData.Icon;
			headIcon.MakePixelPerfect ();
			name.text = eqData.Name;
			star.SetLevel (eqData.Star, false);
		}
	}
	
	//再抽一次
	public void OnAgainButtonClick ()
	{
		
		// Runs the same checks as the lottery screen; a successful reply arrives at
		// OnNetLotteryResult in this class.
		LotteryController.LotteryCheck (m_LotteryData);
	}
	
	//继续抽卡
	public void OnContinueButtonClick ()
	{
		if (!_enabledButton) {
			return;
		}
		
		DisplayLotteryResult ();
	}
	
	//跳过动画
	public void OnJumpOverButtonClick () 
	{
		m_OpenEggAnim.JumpOverAnim ();
	}
	
}
