/*
 * Chooses a support player before a battle. Awake loads the saved support and its type, and the
 * friend list sorted by IsHelpReady. The mercenary list starts empty. Start shows at most one
 * return button, picked from the current battle's instance name, and then UpdateInfo fills the
 * labels and starts UpdateSupport. That coroutine adds a tip box and one box per player to each
 * grid. It wires their selection callbacks, lays the grids out a frame later, and shows the node
 * for curSupportType. Selecting a box stores its player in support and clears the selection in
 * both grids. Start confirms only when some box is lit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

//出战英雄控制器
public class SupportSelectController : MonoBehaviour
{
    public UILabel levelIndexLabel;
    public UISprite friendTag;  //好友
    public UISprite mercenaryTag;   //佣兵
    public GameObject friendNode;  //好友节点
    public GameObject mercenaryNode; //佣兵节点
    public UIGrid friendGrid;  //网格
    public UIGrid mercenaryGrid;
    public UILabel powCostLabel;

    public UILabel m_powShow;    // 显示体力消耗的label

    /// <summary>
    /// Filled in Init and read by UpdateSupport to build the boxes.
    /// </summary>
    private List<SupportPlayer> friends;
    private List<SupportPlayer> mercenarys;

    /// <summary>
    /// Decides which grid node and tag are visible. It is toggled by the switch button.
    /// </summary>
    private SupportType curSupportType;

    /// <summary>
    /// Set from the saved support in Init and by each box selection. It is passed to
    /// supportSelectCallback.
    /// </summary>
    private SupportPlayer support;

    public ReturnDelegate returnCallback;   //委托函数
    public SupportSelectDelegate supportSelectCallback;
    /// <summary>
    /// Set to true only in OnStartButtonClick and never set back to false in this class.
    /// </summary>
    private bool hasSelectLight;

    private void Awake()
    {
        Init();
    }

    // Use this for initialization
    void Start()
    {
        // CurrentBattle is used without a null check, so a battle must be set before this screen
        // starts.
        string instanceName = FightDataManager.Instance().CurrentBattle.InstanceName;
        GameObject returnButton = transform.FindChild("ReturnButton").gameObject;  //活动界面点击返回
        GameObject returnFirend= transform.FindChild("ReturnFriend").gameObject;    //好友界面返回
        GameObject returnPVP = transform.FindChild("ReturnPVP").gameObject; //pvp界面返回
        GameObject returnSpecial = transform.FindChild("ReturnSpecial").gameObject; //特殊活动返回
        GameObject returnEndLess = transform.FindChild("ReturnEndLess").gameObject; //无限挑战
        GameObject returnBoss = transform.FindChild("ReturnBoss").gameObject; // 世界Boss
        // Every return button is hidden first, so at most one is shown. A PVP, endless or boss
        // fight outside BattlePrepare, or an unlisted name, leaves none.
        returnButton.SetActive(false);
        returnFirend.SetActive(false);
        returnPVP.SetActive(false);
        returnSpecial.SetActive(false);
        returnEndLess.SetActive(false);
        returnBoss.SetActive(false);
        if (instanceName == NormalFight.Name)
        {
            returnButton.SetActive(true);
        }
        else if (instanceName == SpecialFight.Name)
        {
            returnSpecial.SetActive(true);
        }
        else if (instanceName == PVPFight.Name&& ManagerHelper.GetSceneManager().CurScene == GameScene.BattlePrepare)
        {
            returnPVP.SetActive(true);
            // These modes show the arena icon instead of the normal icon beside the cost.
            powCostLabel.transform.parent.FindChild("Icon").gameObject.SetActive(false);
            powCostLabel.transform.parent.FindChild("IconArena").gameObject.SetActive(true);
        }
        else if (instanceName == FriendFight.Name || instanceName == StageFight.Name)
        {
            returnFirend.SetActive(true);
        }
        else if (instanceName == EndLessFight.Name && ManagerHelper.GetSceneManager().CurScene == GameScene.BattlePrepare)
        {
            returnEndLess.SetActive(true);
            powCostLabel.transform.parent.FindChild("Icon").gameObject.SetActive(false);
            powCostLabel.transform.parent.FindChild("IconArena").gameObject.SetActive(true);
        }
        else if (instanceName == BossFight.Name && ManagerHelper.GetSceneManager().CurScene == GameScene.BattlePrepare)
        {
            returnBoss.SetActive(true);
            powCostLabel.transform.parent.FindChild("Icon").gameObject.SetActive(false);
            powCostLabel.transform.parent.FindChild("IconArena").gameObject.SetActive(true);
        }

        UpdateInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnReturnPVPClick()
    {
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Arena);
    }

    public void OnReturnButtonClick()
    {
        if (returnCallback != null)
        {
            returnCallback();
        }
    }

    public void OnStartButtonClick()
    {
        // Checks each child's SelectLight. Children without the box component are skipped.
        for(int i = 0;i < friendGrid.transform.childCount;i++)
        {
            FriendSupportBox box = friendGrid.transform.GetChild(i).GetComponent<FriendSupportBox>();
            if(box == null)
            {
                continue;
            }
            if(friendGrid.transform.GetChild(i).FindChild("SelectLight").gameObject.activeSelf)
            {
                hasSelectLight = true;
            }
        }

        for (int i = 0; i < mercenaryGrid.transform.childCount; i++)
        {
            MercenarySupportBox box = mercenaryGrid.transform.GetChild(i).GetComponent<MercenarySupportBox>();
            if (box == null)
            {
                continue;
            }
            if (mercenaryGrid.transform.GetChild(i).FindChild("SelectLight").gameObject.activeSelf)
            {
                hasSelectLight = true;
            }
        }

        // Without a lit box, even a support loaded in Init is dropped, and null is passed on.
        if(!hasSelectLight)
        {
            support = null;
        }

        if (supportSelectCallback != null)
        {
            supportSelectCallback(support);
        }
    }

    public void OnSupportSwitchClick()
    {
        // Any type other than Friend switches to Friend.
        if(curSupportType == SupportType.Friend)
        {
            SwitchSupport(SupportType.Mercenary);
        }
        else
        {
           SwitchSupport(SupportType.Friend);
        }
    }

    //交换箭头按钮
    private void SwitchSupport(SupportType type)
    {
        // Stored so the next toggle and UpdateSupportTag use the new type.
        curSupportType = type;
        if (type == SupportType.Friend)
        {
            friendNode.SetActive(true);
            mercenaryNode.SetActive(false);
        }
        else
        {
            friendNode.SetActive(false);
            mercenaryNode.SetActive(true);
        }
        UpdateSupportTag();
    }

    private void Init()
    {
        support = PlayerDataManager.GetInstance().GetSupportPlayer();
        // With no saved support, curSupportType keeps its default value.
        if (support != null)
        {
            curSupportType = support.type;
        }
        friends = PlayerDataManager.GetInstance().GetSupportFriendDate();

		// Descending by IsHelpReady, so friends with the higher value come first; the subtraction
		// assumes the values are small.
		friends.Sort((SupportPlayer x, SupportPlayer y) => {
			return y.IsHelpReady - x.IsHelpReady;
		});

        // Starts empty, so UpdateSupport builds mercenary boxes only for entries present when it
        // runs.
        mercenarys = new List<SupportPlayer>();
    }

    //好友协助的框
    IEnumerator UpdateSupport()
    {
        // The tip box is added to each grid before the player boxes.
        PublicTools.NewGameObject(GetLuaBehaviour.LuaInstance.GetGameObject("SupportTipBox"), Vector3.zero, friendGrid.gameObject);
        for (int i = 0; i < friends.Count; i++)
        {
            FriendSupportBox supportBox = FriendSupportBox.Create(friendGrid.gameObject, friends[i]);
            // Selection is reported back to this controller, which keeps a single selection across
            // both grids.
            supportBox.supportSelectCallback = OnFriendSupportBoxSelect;
        }
        PublicTools.NewGameObject(GetLuaBehaviour.LuaInstance.GetGameObject("SupportTipBox"), Vector3.zero, mercenaryGrid.gameObject);
        for(int j = 0;j < mercenarys.Count;j++)
        {
            MercenarySupportBox supportBox = MercenarySupportBox.Create(mercenaryGrid.gameObject, mercenarys[j]);
            supportBox.supportSelectCallback = OnMercenarySupportBoxSelect;
        }
        // Waits one frame so both grids lay out all the boxes just created.
        yield return new WaitForEndOfFrame();
        friendGrid.Reposition();
        mercenaryGrid.Reposition();

        // Shows the node and tag for the type chosen in Init.
        SwitchSupport(curSupportType);
    }

    //友情封装事件
    public void OnFriendSupportBoxSelect(FriendSupportBox supportBox)
    {
        support = supportBox.GetSupportPlayer();
        for(int i = 0;i < friendGrid.transform.childCount;i++)
        {
            FriendSupportBox box = friendGrid.transform.GetChild(i).GetComponent<FriendSupportBox>();
            if(box == null)
            {
                continue;
            }
            // Every other friend box is deselected.
            if(box != supportBox)
            {
                box.SetSelectState(false);
            }
            else
            {
                // Runs once, when the loop reaches the chosen box, and clears every mercenary box.
                for(int j = 0;j < mercenaryGrid.transform.childCount;j++)
                {
                    MercenarySupportBox mercenary = mercenaryGrid.transform.GetChild(j).GetComponent<MercenarySupportBox>();
                    if(mercenary == null)
                    {
                        continue;
                    }
                    mercenary.SetSelectState(false);
                }
            }
        }
    }

    //玩家帮助
    public void OnMercenarySupportBoxSelect(MercenarySupportBox supportBox)
    {
        support = supportBox.GetSupportPlayer();
        for (int i = 0; i < mercenaryGrid.transform.childCount; i++)
        {
            MercenarySupportBox box = mercenaryGrid.transform.GetChild(i).GetComponent<MercenarySupportBox>();
            if (box == null)
            {
                continue;
            }
            // Every other mercenary box is deselected.
            if (box != supportBox)
            {
                box.SetSelectState(false);
            }
            else
            {
                // Runs once, when the loop reaches the chosen box, and clears every friend box.
                for (int j = 0; j < friendGrid.transform.childCount; j++)
                {
                    FriendSupportBox friend = friendGrid.transform.GetChild(j).GetComponent<FriendSupportBox>();
                    if (friend == null)
                    {
                        continue;
                    }
                    friend.SetSelectState(false);
                }
            }
        }
    }

    //次数更新
    private void UpdateInfo()
    {
        int levelIndex = PlayerDataManager.GetInstance().GetBattleStageID();
        levelIndexLabel.text = levelIndex.ToString();
        // Shows the battle's cost, so a cost of 6 gives "x 6".
        m_powShow.text = "x " + FightDataManager.Instance().CurrentBattle.Cost;
        UpdateSupportTag();
        StartCoroutine(UpdateSupport());
    }

    private void UpdateSupportTag()
    {
        // If curSupportType is neither Friend nor Mercenary, both tags are hidden.
        friendTag.gameObject.SetActive(curSupportType == SupportType.Friend);
        mercenaryTag.gameObject.SetActive(curSupportType == SupportType.Mercenary);
    }

    public delegate void ReturnDelegate();
    /// <summary>
    /// Receives the chosen support, or null when no box is lit.
    /// </summary>
    public delegate void SupportSelectDelegate(SupportPlayer support);


}
