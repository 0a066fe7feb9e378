/*
 * One row in an evolve selection list. SetInfo copies a PlayerSoldier's evolve stars, frame, head
 * icon, name and level into the widgets and always starts the row unselected. OnClickChose flips
 * between two button objects, whose active state is the selection mark, and then reports the
 * soldier and the new state to SoldierEvolveController's instance.
 */
using UnityEngine;

public class EvolveUpgradeInfo : MonoBehaviour
{
		public StarLevelController m_starLevel;
		public UISprite m_backHead;
		public UISprite m_HeadIcon;
        public UILabel m_soldierName;
		public UILabel m_level;
		public GameObject m_ClickBut;
		public GameObject m_DisClickBut;
		public GameObject m_Line;
		public PlayerSoldier m_playerSoldier;
	
	public  void SetInfo(PlayerSoldier soldier,bool isNotEnd)
	{
				m_Line.SetActive(false);
				Debug.Log ("soldier=="+soldier.keyId);
				m_playerSoldier = soldier;
				m_starLevel.SetLevel(soldier.evolve, true);
				// The frame sprite name ends with the star count, so star 3 gives
				// "Public_head_kuang_03".
				m_backHead.spriteName = "Public_head_kuang_0" + soldier.star;
        	m_HeadIcon.spriteName = PublicTools.GetSoldierHeadName(soldier.GetModelData().Skl, soldier.GetModelData().Grade);
        	m_soldierName.text = soldier.GetBaseData().Name;
				m_level.text = soldier.lv.ToString ();
				// The row starts unselected, so the controller's selection is not changed by
				// refilling the row.
				OnClickChangeStateFalse();	
	}
	
	public void OnClickChose()
	{
		// isNotChose is true when this click removes the selection and false when it adds it.
		bool isNotChose = false;
		// An active m_ClickBut is what marks the row as currently selected.
		if(m_ClickBut.activeSelf)
		{
			//此时取消选择,改变自己状态,并通知主界面
			isNotChose = true;
			OnClickChangeStateFalse();
			
		}
		else
		{
			//此时选中,改变自己状态,并通知主界面
			isNotChose = false;
			OnClickChangeStateTrue();
		}
		SoldierEvolveController.m_instance.ClickSetValue(m_playerSoldier,isNotChose);
	}
	
	public void OnClickChangeStateFalse()
	{
		m_DisClickBut.SetActive(true);
		m_ClickBut.SetActive(false);
	}
	
	public void OnClickChangeStateTrue()
	{
		m_DisClickBut.SetActive(false);
		m_ClickBut.SetActive(true);
	}
}
