/*
 * Fills the single-draw equipment panel from the equipment table: the icon, name, first
 * attribute's display name and value, and the star row. An id with no equipment data leaves the
 * panel unchanged.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LotteryEquipInfo : MonoBehaviour
{
	public UISprite m_Sprite;
	public UILabel m_EquipName;
	public UILabel m_AttName;
	public UILabel m_AttNumber;
	public List<GameObject> m_StartList;								//角色星级
	public UISprite m_StarSprite;
	public GameObject m_StarParent;
	
	public void RefreshInfo (int equipId)
	{

		EquipmentDataDB eqdata = ManagerHelper.GetDBDataManager ().GetEquipmentData (equipId);
		if (eqdata != null) {
			m_Sprite.spriteName = "Equipment_icon_" + eqdata.Icon;
			m_Sprite.MakePixelPerfect ();
			m_EquipName.text = eqdata.Name;
			
			// Maps the Attributes1 key to a Chinese label; a key not listed here keeps whatever
			// text the label already had.
			if(eqdata.Attributes1 == "Atk") {
				m_AttName.text = "攻击力";
			}
			else if(eqdata.Attributes1 == "HP") {
				m_AttName.text = "生命上限";
			}
			else if(eqdata.Attributes1 == "AtkS") {
				m_AttName.text = "攻击速度";
			}
			else if(eqdata.Attributes1 == "AtkDis") {
				m_AttName.text = "射程";
			}
			else if(eqdata.Attributes1 == "AtkRange") {
				m_AttName.text = "溅射范围";
			}
			else if(eqdata.Attributes1 == "WS") {
				m_AttName.text = "移动速度";
			}
			else if(eqdata.Attributes1 == "Crit") {
				m_AttName.text = "暴击几率";
			}
			else if(eqdata.Attributes1 == "CritHurt") {
				m_AttName.text = "暴击伤害";
			}
			else if(eqdata.Attributes1 == "Dodge") {
				m_AttName.text = "闪避几率";
			}
			else if(eqdata.Attributes1 == "Food") {
				m_AttName.text = "食物消耗";
			}
			else if(eqdata.Attributes1 == "CD") {
				m_AttName.text = "冷却时间";
			}

			// Value1 is shown as a percentage with two decimals; for example, 0.125 becomes
			// "12.50%".
			m_AttNumber.text = (eqdata.Value1 * 100d).ToString ("0.00") + "%";

			// The star count is drawn with the same PublicTools.SetSoldierStar helper that
			// soldiers use.
			PublicTools.SetSoldierStar (m_StartList, m_StarParent, m_StarSprite, eqdata.Star);
		}
	}
}
