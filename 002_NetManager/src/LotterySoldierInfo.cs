/*
 * Fills the single-draw soldier panel from the soldier table: the full portrait, name, HP, attack,
 * food, head icon, star frame and type tag. An id with no soldier data leaves everything
 * unchanged.
 */
using System;
using UnityEngine;

public class LotterySoldierInfo : MonoBehaviour
{
	public UISprite m_Sprite;
	public UILabel m_SoldierName;
	
	public UILabel m_AtkLabel;
	public UILabel m_StrengthLabel;
	public UILabel m_FoodLabel;


	public UISprite spSoldierColor;
	public UISprite spSoldierTag;
	public UISprite spSoldierHead;
	public void RefreshInfo (int soldierId)
	{
		
		SoldierBase sol = ManagerHelper.GetDBDataManager ().GetSoldierBase (soldierId);
		SoldierModel soilderMode = sol != null ? sol.GetModelData() : null;
		
		if (sol != null) {
			m_Sprite.spriteName = PublicTools.GetSoldierHeadAllName(soilderMode.Skl, soilderMode.Grade);
			m_Sprite.MakePixelPerfect ();
			m_SoldierName.text = sol.Name.ToString ();
			
			m_StrengthLabel.text = sol.HP.ToString ();
			m_AtkLabel.text = sol.Atk.ToString ();
			m_FoodLabel.text = sol.Food.ToString ();
			spSoldierHead.spriteName = PublicTools.GetSoldierHeadName(soilderMode.Skl , soilderMode.Grade);
			// The frame and tag sprite names append the star count and the model type; for
			// example, star 4 gives "Public_head_kuang_04".
			spSoldierColor.spriteName = "Public_head_kuang_0" + sol.Star;
			spSoldierTag.spriteName = "Fight_leixing"+soilderMode.Type;
		}
	}
}
