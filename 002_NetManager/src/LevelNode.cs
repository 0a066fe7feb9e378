/*
 * Represents one clickable stage on a chapter map. InitLevelNode first sets the node's look from
 * the stage's CopiesDB type: gold and track stages get their own sprites. It also adds optional
 * friend heads and the earned stars. It then applies the locked or unlocked state. A click passes
 * levelID to battleCallback, but only while the node is unlocked. UnlockLevelNode unlocks the node
 * with a sound and hides the button for one second.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelNode : MonoBehaviour {

	public delegate void BattleDelegate(int levelID);

	public bool isBossLevel = false;
	public UISprite background;
	public UILabel levelLabel;
	public UIGrid starGrid;
	public UIButton levelButton;
	public int levelID = 1;
	bool unlockState = false;
	public BattleDelegate battleCallback;

    //好友列表
    List<Friend> friendList = null;

	//-----------------------------------------------------------------------------
	//--初始化这个节点
	//-----------------------------------------------------------------------------
    public void InitLevelNode(bool unlock, bool IsnotShow)
    {
        // Init runs first because SetLockState overrides the label visibility that Init leaves.
        Init(IsnotShow);
        SetLockState(unlock);
    }

	void Init(bool isNotShow)
	{
        string normalSprite = levelButton.normalSprite;
        CopiesDB copiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(levelID);
        if (copiesData.CopiesType == CopiesType.GOLD)
        {
            levelButton.normalSprite = "Instance_Checkpoint_7";
            levelButton.hoverSprite = "Instance_Checkpoint_7";
            levelButton.pressedSprite = "Instance_Checkpoint_7";
            levelButton.disabledSprite = "Instance_Checkpoint_8";
            levelLabel.gameObject.SetActive(false);
        }
        else if (copiesData.CopiesType == CopiesType.TRACK)
        {
            levelButton.normalSprite = "Instance_Checkpoint_9";
            levelButton.hoverSprite = "Instance_Checkpoint_9";
            levelButton.pressedSprite = "Instance_Checkpoint_9";
            levelButton.disabledSprite = "Instance_Checkpoint_10";
            levelLabel.gameObject.SetActive(false);
        }
		levelLabel.text = levelID.ToString();
        levelLabel.gameObject.SetActive(true);
		if(isBossLevel || copiesData.CopiesType == CopiesType.TRACK || copiesData.CopiesType == CopiesType.GOLD)
		{
			levelLabel.gameObject.SetActive(isBossLevel || copiesData.CopiesType == CopiesType.TRACK || copiesData.CopiesType == CopiesType.GOLD);
		}
		
		InitFriend(isNotShow);
        // A stage with no saved progress shows 0 stars.
        NormalCopiesData cd = PlayerDataManager.GetInstance().GetNormalCopiesData(levelID);
        int star = 0;
        if (cd != null)
            star = cd.star;
        UpdateStar(star);
	}

    public void InitFriend(bool isNotShow)
    {
        friendList = PlayerDataManager.GetInstance().GetFriendDiInfo(levelID);
        // Friend heads are added only when isNotShow is false and friend data exists for this
        // level. Each call creates a new head object under this node.
        if (isNotShow == false && friendList != null)
        {
            GameObject obj = GetLuaBehaviour.LuaInstance.GetGameObject("FriendStageHead");
            GameObject friendStagecontrol = PublicTools.NewGameObject(obj, Vector3.zero, gameObject);
            friendStagecontrol.GetComponent<FriendHeadDeal>().SetFriendInfoDeal(friendList,levelID);
        }
    }

    public void SetLockState(bool unlock)
    {
        unlockState = unlock;
        if (unlock)
        {
            CopiesDB copiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(levelID);
            levelLabel.gameObject.SetActive(true);
            // Unlocked boss, track and gold nodes hide the number label; other unlocked nodes show
            // it.
            if (isBossLevel || copiesData.CopiesType == CopiesType.TRACK || copiesData.CopiesType == CopiesType.GOLD)
            {
                levelLabel.gameObject.SetActive(false);
            }
            levelButton.GetComponent<BoxCollider>().enabled = true;
            levelButton.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            levelLabel.gameObject.SetActive(false);
            levelButton.GetComponent<BoxCollider>().enabled = false;
            // When locked, the collider is off so the node gets no clicks, and the button is drawn
            // in its Disabled state.
            levelButton.SetState(UIButtonColor.State.Disabled, true);
        }
    }
	
	public void UnlockLevelNode()
	{
        GameObject.FindGameObjectWithTag("stageSound").GetComponent<UIPlaySound>().Play();
		SetLockState(true);
		// The button is hidden right after unlocking and shown again one second later by
		// ShowLevelButton.
		levelButton.gameObject.SetActive(false);
		Invoke("ShowLevelButton", 1.0f);
	}
	
	void ShowLevelButton()
	{
		levelButton.gameObject.SetActive(true);
	}
	
	public void OnLevelButtonClick()
	{
		// A click on a locked node does nothing, even if it arrives before the collider is
		// disabled.
		if (!unlockState)
			return;
		
		if (battleCallback != null  )
		{
            battleCallback(levelID);
		}
	}
	
	void UpdateStar(int star)
	{
		for(int i = 0; i < starGrid.transform.childCount; i++)
		{
			// Activates only the first star children. Example: star 2 with three children shows
			// two and hides the third, then Reposition lays them out again.
			starGrid.transform.GetChild(i).gameObject.SetActive(i < star);
		}
		starGrid.Reposition();
    }
}
