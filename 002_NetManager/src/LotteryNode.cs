/*
 * One card in the lottery list, bound to the entry whose id is set in m_LotteryId. Awake loads the
 * config before LotteryController.Start filters and sorts the cards by it. Start shows the cost
 * and, where a label exists, the remaining daily draws. A click forwards the entry to
 * LotteryController.SelectLottery.
 */
using UnityEngine;

public class LotteryNode : MonoBehaviour {

	public LotteryBaseDB m_BaseData;
	public LotteryBaseDB BaseData
	{
		get{
			return m_BaseData;
		}
	}
	
	public int m_LotteryId = 1;
	public UILabel m_CostNumber;
	
	public UILabel m_RemainTimes;
	public GameObject m_Button;
	public GameObject m_DisableButton;
	
	// Use this for initialization
	void Awake () {
		
		// The config is loaded in Awake rather than Start, so BaseData is ready when
		// LotteryController.Start reads it.
		m_BaseData = ManagerHelper.GetDBDataManager ().GetLotteryBase (m_LotteryId);
		
	}
	
	void Start () {
		
		UIEventListener.Get (m_Button).onClick = OnClickBtn;
		
		if (m_BaseData != null) {
			if( m_RemainTimes!= null)				//次数
			{
				LotteryTimeData ltData  = ManagerHelper.GetGameDataManager().GetLotteryTimeData();
				
				// Ids other than 1, 2, 7 and 8 keep the full Time as their remaining count.
				int reTime = m_BaseData.Time; 
				
				if(m_BaseData.Id == 1)
				{
					reTime = m_BaseData.Time - ltData.SoldierFriendTime;
					
				}else if(m_BaseData.Id == 2)
				{
					reTime = m_BaseData.Time - ltData.SoldierNormalTime;
					
				}
				else if(m_BaseData.Id == 7)
				{
					reTime = m_BaseData.Time - ltData.EquipFriendTime;
					
				}else if(m_BaseData.Id == 8)
				{
					reTime = m_BaseData.Time - ltData.EquipNormalTime;
					
				}
				
				// With zero or fewer draws left, the disabled button is swapped in when one
				// exists. The count is shown in red using NGUI colour tags; for example, Time 5
				// with 5 used gives " [FF0000]0[FFFFFF]/5".
				if(reTime <= 0){
					if(m_DisableButton != null)
					{
						m_DisableButton.SetActive(true);
						m_Button.SetActive(false);
						
					}
					m_RemainTimes.text =" [FF0000]" + reTime.ToString() + "[FFFFFF]/"+m_BaseData.Time.ToString();
				}else{
					m_RemainTimes.text =" " +reTime.ToString() + "/" +m_BaseData.Time.ToString();	
				}
				
			}
			
			m_CostNumber.text = m_BaseData.Cost.ToString ();
		}
	}
	
	//抽卡	
	private void OnClickBtn (GameObject obj)
	{
		if (m_BaseData != null)
		{
			LotteryController.Instance.SelectLottery (m_BaseData);
		}
		
	}
}
