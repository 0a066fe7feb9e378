/*
 * Shows one reward icon with its count and received marker; Init chooses the atlas, sprite and
 * star display by reward type, and ReciviedAnimation plays a stamp-like scale-in that ends in a
 * caller-supplied callback.
 */
using UnityEngine;

public class Reword : MonoBehaviour {

	public UIAtlas mAtlasSoldierBody;
	public UIAtlas mAtlasPublic;
	public UIAtlas mAtlasSkill;
	public UIAtlas mAtlasTreasure;
	public UISprite mSprite;
	public UILabel mNumLabel;
	public GameObject mStar;
	public GameObject mReciviedAnim;
	public UISprite soldierBack;
	// Use this for initialization
	public void Init (bool isRecivied,int type,int id,int num) {
		mReciviedAnim.SetActive (isRecivied);
		mStar.SetActive (false);
		// An unlisted type value leaves the sprite and count as they were, with only the received
		// marker and the hidden star updated.
		switch(type)
		{
		// Types 0 to 4 and 14 all use the public atlas with a fixed sprite name and show the
		// count.
		case 0:
			mSprite.atlas = mAtlasPublic;
			mSprite.spriteName = "MailReward_0";
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			break;
		case 1:
			mSprite.atlas = mAtlasPublic;
			mSprite.spriteName = "MailReward_1";
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			break;
		case 2:
			mSprite.atlas = mAtlasPublic;
			mSprite.spriteName = "MailReward_2";
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			break;
		case 3:
			mSprite.atlas = mAtlasPublic;
			mSprite.spriteName = "MailReward_3";
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			break;
		case 4:
			mSprite.atlas = mAtlasPublic;
			mSprite.spriteName = "MailReward_4";
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			break;
		case 14:
			mSprite.atlas = mAtlasPublic;
			mSprite.spriteName = "Arena_jingjidian_icon";
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			break;

		case 5:
			// Soldier rewards show no count. The head sprite comes from the soldier's model, is
			// fitted to 103 by 95, and is shown with a fixed star display and a background chosen
			// by the soldier's star.
			mNumLabel.text = string.Empty;
			mSprite.atlas = mAtlasSoldierBody;
			SoldierBase sdata = ManagerHelper.GetDBDataManager().GetSoldierBase(id);
			mSprite.spriteName = PublicTools.GetSoldierHeadAllName(sdata.GetModelData().Skl, sdata.GetModelData().Grade);
			mSprite.MakePixelPerfect ();
			PublicTools.UISpriteAdapt(mSprite,103,95);
			mStar.SetActive(true);
			mStar.GetComponent<StarExController>().SetStarLvlEx(4,0);
			soldierBack.spriteName = PublicTools.SoldierBG(sdata.Star);
			break;
		case 6:
			mSprite.atlas = mAtlasSkill;
			// The sprite name is the prefix followed by the id as written; for example, id 3 gives
			// "Prop_skill_03", while id 12 gives "Prop_skill_012".
			mSprite.spriteName = "Prop_skill_0" + System.Convert.ToString(id);
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			break;
		case 7:
			// Treasure items take their icon and star level from the item table row for the id.
			ItemBase itemData = ManagerHelper.GetDBDataManager().GetItemBase(id);
			mSprite.atlas = mAtlasTreasure;
			mSprite.spriteName = "CL_" + itemData.Icon;
			mSprite.MakePixelPerfect ();
			mNumLabel.text = num.ToString();
			mStar.SetActive(true);
			mStar.GetComponent<StarExController>().SetStarLvl(itemData.Star);
			break;
		}
	}
	public void ReciviedAnimation(EventDelegate.Callback callback)
	{
		// The marker starts at ten times its size and shrinks to normal over one second; the
		// callback runs when the tween finishes.
		mReciviedAnim.transform.localScale = new Vector3(10,10,10);
		TweenScale.Begin(mReciviedAnim,1f,Vector3.one).SetOnFinished(callback);
	}
}
