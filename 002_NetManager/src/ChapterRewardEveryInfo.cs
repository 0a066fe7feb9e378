/*
 * Fills one reward slot of a chapter-reward panel from a ChapterReward record. SetEveryInfoShow
 * hides every direct child, turns the "Back" child on again, then picks one of four type, id and
 * amount sets by index. The type decides what is shown: a fixed icon with the amount for three
 * types, a skill icon named from the id, or a soldier head whose frame comes from the soldier's
 * star.
 */
using UnityEngine;

public class ChapterRewardEveryInfo : MonoBehaviour
{
	public UISprite m_sprite;
	public UISprite m_spriteSkill;
	public UISprite m_HeadTexture;
	public UILabel m_numValue;
	public Transform m_startNode1;
	public Transform m_startNode2;
	public UISprite spBack;

	public void SetEveryInfoShow(ChapterReward chap, int index)
	{
		// Everything starts hidden so only the widgets enabled for the chosen type stay visible.
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		int itemTpye = 0;
		int itemID = 0;
		int itemNum = 0;
		transform.FindChild("Back").gameObject.SetActive(true);
		// An index outside 0 to 3 leaves the type at 0, so the slot shows the first currency icon
		// with amount 0.
		if (index == 0)
		{
			itemTpye = chap.ItemType1;
			itemID = chap.ItemId1;
			itemNum = chap.ItemNum1;
		}
		else if (index == 1)
		{
			itemTpye = chap.ItemType2;
			itemID = chap.ItemId2;
			itemNum = chap.ItemNum2;
		}
		else if (index == 2)
		{
			itemTpye = chap.ItemType3;
			itemID = chap.ItemId3;
			itemNum = chap.ItemNum3;
		}
		else if (index == 3)
		{
			itemTpye = chap.ItemType4;
			itemID = chap.ItemId4;
			itemNum = chap.ItemNum4;
		}
		if (itemTpye == (int)EItemType.Power)
		{
			m_sprite.gameObject.SetActive(true);
			m_numValue.gameObject.SetActive(true);
			m_numValue.text = itemNum.ToString();
			m_sprite.spriteName = "MailReward_0";
		}
		else if (itemTpye == 2)
		{
			m_sprite.gameObject.SetActive(true);
			m_sprite.spriteName = "MailReward_2";
			m_numValue.gameObject.SetActive(true);
			m_numValue.text = itemNum.ToString();
		}
		else if (itemTpye == (int)EItemType.Gold)
		{
			m_sprite.gameObject.SetActive(true);
			m_sprite.spriteName = "MailReward_3";
			m_numValue.gameObject.SetActive(true);
			m_numValue.text = itemNum.ToString();
		}
		else if (itemTpye == (int)EItemType.Skill)
		{
			// The id is appended after a literal 0, so id 5 gives "Prop_skill_05".
			m_spriteSkill.gameObject.SetActive(true);
			m_numValue.gameObject.SetActive(true);
			m_numValue.text = itemNum.ToString();
			m_spriteSkill.spriteName = "Prop_skill_0" + itemID.ToString();
		}
		else if (itemTpye == (int)EItemType.Soldier)
		{
			// The soldier branch shows no amount label; a star of 3 gives the frame
			// "Instance_diyuanjiao_pinji_3".
			m_HeadTexture.gameObject.SetActive(true);
			m_startNode1.gameObject.SetActive(true);
			SoldierBase soldier = SQLiteDataManager.GetInstance().GetSoldierData(itemID);
			spBack.spriteName = "Instance_diyuanjiao_pinji_" + soldier.Star;
			m_HeadTexture.spriteName = PublicTools.GetSoldierHeadAllName(soldier.GetModelData().Skl, soldier.GetModelData().Grade);
			PublicTools.SpriteAdapt(m_HeadTexture, 120f, 150f, false);
		}
		// Every other type, including unmatched ones, gets the plain frame, so a frame set by an
		// earlier soldier call on this slot does not carry over.
		if(itemTpye != (int)EItemType.Soldier)
		{
			spBack.spriteName = "Instance_di1";
		}
	}
}
