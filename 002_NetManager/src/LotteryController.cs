/*
 * Lists the soldier and equipment lottery nodes and runs the checks that come before a draw. Start
 * drops closed or unconfigured entries, sorts the rest by SN and lays them out in a row. A node
 * click reaches SelectLottery, which stores the id for the result scene and calls LotteryCheck.
 * That check ends either in a confirmation dialog, whose confirm sends the draw request, or in a
 * direct request while a guide is active. A successful "connector.lotteryHandler.lottery" reply
 * switches to the LotteryResult scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LotteryController : MonoBehaviour
{
	public ToggleController toggleEquip;					//装备开关
	public ToggleController toggleSoldier;					//士兵开关
	
	public List<LotteryNode> m_LotterySoldierList = new List<LotteryNode>();					//将抽池卡列表
	public List<LotteryNode> m_LotteryEquipList = new List<LotteryNode>();						//神器抽池卡列表
	
	public float Width = 200;
	public Vector3 m_StartPos = new Vector3();
	
	public GameObject objEquip;
	public List<GameObject> operatorsLimit = new List<GameObject>();							//权限类
	
	private LotteryBaseDB lotteryDBTemp;
	
	private static LotteryController m_Instance = null;
	
	public static LotteryController Instance {
		get {
			return m_Instance;
		}
	}
	
	void Awake ()
	{
		m_Instance = this;
		EventDispatcher.GetInstance().RegisterNetEventListener ("connector.lotteryHandler.lottery", OnNetLotteryResult);
	}

	void OnDestroy() {
		EventDispatcher.GetInstance().UnRegisterNetEventListener ("connector.lotteryHandler.lottery", OnNetLotteryResult);
	}

	// Use this for initialization
	void Start ()
	{

		for (int i = 0; i < m_LotterySoldierList.Count; i++) {
			// Nodes with no config, or with Open of 0, are hidden and removed; i-- stops the
			// element that slides into index i from being skipped.
			if (m_LotterySoldierList [i].BaseData == null || m_LotterySoldierList [i].BaseData.Open == 0) {
				m_LotterySoldierList [i].gameObject.SetActive (false);
				m_LotterySoldierList.RemoveAt (i);
				i--;
			}
		}
		
		m_LotterySoldierList.Sort ((LotteryNode x, LotteryNode y) => {
			// Sorts in ascending SN order, so the lowest SN takes the first position.
			return x.BaseData.SN - y.BaseData.SN;
		});
		
		for (int i = 0; i < m_LotterySoldierList.Count; i++) {
			// Nodes are spaced Width apart starting at m_StartPos; with Width 200, the third node
			// sits 400 units along from the start.
			m_LotterySoldierList [i].transform.localPosition = m_StartPos + new Vector3 (Width * i, 0, 0);
		}
		
		for (int i = 0; i < m_LotteryEquipList.Count; i++) {
			if (m_LotteryEquipList [i].BaseData == null || m_LotteryEquipList [i].BaseData.Open == 0) {
				m_LotteryEquipList [i].gameObject.SetActive (false);
				m_LotteryEquipList.RemoveAt (i);
				i--;
			}
		}
		
		m_LotteryEquipList.Sort ((LotteryNode x, LotteryNode y) => {
			return x.BaseData.SN - y.BaseData.SN;
		});
		
		for (int i = 0; i < m_LotteryEquipList.Count; i++) {
			m_LotteryEquipList [i].transform.localPosition = m_StartPos + new Vector3 (Width * i, 0, 0);
		}
		
		objEquip.SetActive (false);
		// The equipment panel starts hidden and the soldier toggle is clicked, so the soldier pool
		// is shown first.
		toggleSoldier.OnClick ();
	}
	
	void OnNetLotteryResult (EventCustom ev)
	{
		
		int errCode = ev.GetInt ("ErrCode");
		if (errCode != -1) {
			UIMessageBox.ShowErrorCodeBox (errCode);
			return;
		}

		ManagerHelper.GetSceneManager ().ChangeSceneWithAnim (GameScene.LotteryResult);
	}
	
	public static bool IsCostEnough (LotteryBaseDB data)
	{
		
		switch (data.CostType) {
		
		case 4:
			// Cost type 4 is checked against Friend, 3 against Gold and 2 against Diamond; any
			// other type passes without a check.
			if (data.Cost > ManagerHelper.GetGameDataManager().GetPlayerInfo().Friend)
			{
				UIMessageBox.ShowInfoBox("您的友情点不足,无法购买");
				return false;
			}
			
			break;
		case 3:
			if (data.Cost > ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold) {
				UIMessageBox.ShowInfoBox("您的金币不足,无法购买");
				return false;
			}
			break;
		case 2:
			if (data.Cost > ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond) 
			{
				UIMessageBox.ShowInfoBox("您的钻石不足,无法购买");
				return false;
			}
			break;
		}
		
		return true;
	}
	
	static private void ShowBuyLotteryPanel(LotteryBaseDB data)
	{
		 BuyLotteryConfirmTip.Create(data, (isConfirm) => {   
            if(isConfirm) {
				// Only confirmation sends the request; cancelling just closes the dialog.
				NetManager.LotteryDataReq.SendRequestLottery(data.Id);
			}               
        }); 
	}
	
	public void SelectLottery (LotteryBaseDB lotteryData)
	{
		// LotteryResultController reads "LotteryDataId" in its Awake to find this entry for its
		// "draw again" price and check.
		SceneShardData.GetInstance().SetInt("LotteryDataId", lotteryData.Id);
		lotteryDBTemp = lotteryData;
		
		LotteryCheck(lotteryData);
	}
	
	//抽奖判断
	public static void LotteryCheck(LotteryBaseDB data)
	{
		// Only lottery ids up to 6 check soldier capacity. With 245 soldiers and a Quantity of 10,
		// the total of 255 exceeds 250 and the draw is refused.
		if (data.Id <= 6) 
		{
			int count = PlayerDataManager.GetInstance().GetPlayerSoldiers().Count ;
			if(count+data.Quantity > 250)
			{
				
				UIMessageBox.ShowInfoBox("您拥有的剩余角色空间不足!,请进行贩售后继续!");
				return;
			}
		}
		
		LotteryTimeData ltData  = ManagerHelper.GetGameDataManager().GetLotteryTimeData();
		
		// A Time of -1 skips the daily limit. Only ids 1, 2, 7 and 8 have a counter, and each is
		// refused once its count reaches Time.
		if (data.Time != -1) {
			if ((data.Id == 1 && ltData.SoldierFriendTime >= data.Time) || ( 
				data.Id == 2 && ltData.SoldierNormalTime >= data.Time) || (
				data.Id == 7 && ltData.EquipFriendTime >= data.Time) || (
				data.Id == 8 && ltData.EquipNormalTime >= data.Time)
				) {
				UIMessageBox.ShowInfoBox("今日次数已经用完");
				return;
			}
		}
		// While a guide step is active (currentId is not 0), the request is sent at once, with no
		// cost check and no confirmation.
		if(GuideHelpManager.GetInstance().currentId != 0) {
			NetManager.LotteryDataReq.SendRequestLottery(data.Id);
			return;
		}
		
		if (LotteryController.IsCostEnough(data))
		{
			LotteryController.ShowBuyLotteryPanel(data);
		}
	}
	
	//返回
	public void OnReturnButtonClick ()
	{
		NetManager.VersionReq.SendRequestVersionWithScene ();
	}

}
