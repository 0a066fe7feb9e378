/*
 * Drives a soldier screen with two modes chosen from the soldier's evolve value. At evolve 4 it
 * runs an evolve mode that pays gold and item materials to move the soldier to the next-star base.
 * Below that it runs a star-up mode that consumes one other soldier picked from a scrolling list.
 * Awake registers two network replies and loads the soldier; then Init fills the images, material
 * slots, result labels and can-evolve flags. Button handlers send requests, and success replies
 * update local player data and play effects; a star-up then calls RefreshData to rebuild the
 * screen from the compound result.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Fight;
using Spine;

public class SoldierEvolveController : MonoBehaviour
{
    /// <summary>
    /// Set to the current instance in Awake; the shown code only writes it.
    /// </summary>
    public static SoldierEvolveController m_instance = null;
	/// <summary>
	/// The soldier being shown and upgraded. AwakeInit sets it, and every display and request
	/// method reads it.
	/// </summary>
	public static PlayerSoldier m_waitingEvolveSoldier;
    public List<Transform> m_soldierPreview;
    public List<Transform> m_evolveStuff;
    public List<GameObject> m_panel;
    public List<Transform> m_evolveSucPanel;
    public Transform m_viewMyStuffButton;
    public GameObject m_anim;
    public GameObject m_imageAnim;
    public UISprite m_soldierImageInAnim;
    public Shader m_normalShader;
    public Shader m_whiteShader;
    /// <summary>
    /// Scene that OnReturnButtonClick goes back to; it starts as the lobby and is not reassigned in
    /// this class.
    /// </summary>
    string m_lastScene = GameScene.Lobby;
    SoldierBase m_soldierBase;
    SoldierModel m_soldierModel;
    /// <summary>
    /// Filled by SetSoldierImage and then SetNextStageSoldierImage, so it holds exactly two models
    /// while the image animation runs.
    /// </summary>
    List<SoldierModel> m_soldierModels = new List<SoldierModel>();
    SoldierBase m_nextStageSoldierBase;
    PlayerSoldier m_newSoldier;
    /// <summary>
    /// Snapshot of the player's items taken in GetEvolveStuff; GetItemCountById scans it, so it
    /// must be set before any count is read.
    /// </summary>
    static List<ItemData> m_playerItems;
    /// <summary>
    /// Maps each needed item id to its required count; m_needItemId keeps the same ids in slot
    /// order for the material widgets.
    /// </summary>
    Dictionary<int, int> m_needItems;
    List<int> m_needItemId;
    /// <summary>
    /// Seconds between steps of the image-swap loop; one loop has five delays, so a full cycle is 5
    /// × 0.05 = 0.25 s.
    /// </summary>
    float m_playSpeed = 0.05f;
    /// <summary>
    /// Stays -1 until Awake reads it from the scene-shared data.
    /// </summary>
    int soldierId = -1;
    void Awake()
    {
        // upSoldierStar answers evolve requests and addSoldierExp answers star-up compound
        // requests; OnDestroy removes the same handler delegates so the registrations match.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.upSoldierStar", OnNetEvolveSoldier);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.addSoldierExp", OnNetSoliderCompound);
        m_instance = this;

        // Read before AwakeInit(true), because the first init looks up the soldier by this id.
        soldierId = SceneShardData.GetInstance().GetInt("SoldierId");
       
		// Awake runs before Start, so isEvolve and the panels are already set when Init reads
		// isEvolve.
		AwakeInit(true);
	}
	private void OnDestroy()
	{
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.upSoldierStar", OnNetEvolveSoldier);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.addSoldierExp", OnNetSoliderCompound);
	}
    /// <summary>
    /// Picks the soldier to show and the mode. The first init looks the soldier up in game data. A
    /// later init takes the result of the last action: m_newSoldier after an evolve, or
    /// compoundResult.result after a star-up.
    /// </summary>
    private void AwakeInit(bool isFirstInit)
    {
        if (isFirstInit)
        {
            m_waitingEvolveSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(soldierId);
        }
        else
        {
            if (isEvolve)
            {
                m_waitingEvolveSoldier = m_newSoldier;
            }
            else
            {
                m_waitingEvolveSoldier = compoundResult.result;
            }
        }
		Debug.Log ("222=="+m_waitingEvolveSoldier.keyId);

        // Evolve level 4 switches the screen to the gold-and-materials panel and sets isEvolve
        // to true. Any lower level shows the star-up panel, which consumes a duplicate soldier.
        if (m_waitingEvolveSoldier.evolve == 4)
        {
            m_EvolveLeftLevel.text = m_waitingEvolveSoldier.lv + "级";
            m_EvolveRightLevel.text = "/" + m_waitingEvolveSoldier.maxLv + "级";
            // Next star, compared with Set1Star through Set4Star to pick the skill tied to it. For
            // example, star 2 with Set2Star equal to 3 selects sk2Info. If none match, skData
            // keeps its earlier value.
            int starLevelTemp = m_waitingEvolveSoldier.star +1;
            Debug.Log("star=="+starLevelTemp);

            if (starLevelTemp == m_waitingEvolveSoldier.GetBaseData().Set1Star)
            {
                skData = m_waitingEvolveSoldier.sk1Info;
            }
            else if (starLevelTemp == m_waitingEvolveSoldier.GetBaseData().Set2Star)
            {
                skData = m_waitingEvolveSoldier.sk2Info;
            }
            else if (starLevelTemp == m_waitingEvolveSoldier.GetBaseData().Set3Star)
            {
                skData = m_waitingEvolveSoldier.sk3Info;
            }
            else if (starLevelTemp == m_waitingEvolveSoldier.GetBaseData().Set4Star)
            {
                skData = m_waitingEvolveSoldier.sk4Info;
            }
            
            if (m_Skill != null && skData != null)
            {
                m_Skill.gameObject.SetActive(false);
            }
            else
            {
                m_Skill.gameObject.SetActive(false);
            }
            m_EvolvePanel.SetActive(true);
            m_UpgradePanel.SetActive(false);
            // isEvolve is later read by GetNextStageSoldier, DisplayEvolveResult, ChangeNextStar
            // and OnEvolveButtonClick.
            isEvolve = true;
        }
        else
        {
            m_UpgradePanel.SetActive(true);
            m_EvolvePanel.SetActive(false);
            isEvolve = false;
            // Placeholder cost until a material soldier is confirmed and UpdateResultInfo writes
            // the real cost.
            m_UpgradeNeedGold.text = "---";
            // Add button shown and head button hidden: no material soldier is selected yet.
            m_addBut.SetActive(true);
            m_UpgradeHeadButton.SetActive(false);
        }

      
        
    }
    /// <summary>
    /// Called after a star-up finishes. AwakeInit(false) swaps in compoundResult.result before Init
    /// rebuilds every view from it.
    /// </summary>
    private void RefreshData()
    {
        AwakeInit(false);
        Init();
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Order matters. SetSoldierImage sets m_soldierBase, which the other steps read.
    /// SetNextStageSoldierImage sets m_nextStageSoldierBase for DisplayEvolveResult. GetEvolveStuff
    /// fills m_needItemId, which IsSoldierCanEvolve loops over.
    /// </summary>
    void Init()
    {
        SetSoldierImage();
        SetNextStageSoldierImage();
        GetEvolveStuff();
        DisplayEvolveResult();
        IsSoldierCanEvolve();
    }

    //区分技能信息
    public GameObject m_SkillInfo;
    /// <summary>
    /// Widgets of the skill popup; skillInfoOpen fills them from skData and skillInfoClose hides
    /// the popup.
    /// </summary>
    public UISprite m_Skill;
    public GameObject m_Close;
    public UISprite m_SkIcon;
    public UILabel m_SkName;
    public UILabel m_SkDesc;
    public UILabel m_SkBottomTwo;
    /// <summary>
    /// Skill chosen in AwakeInit for the star the soldier would reach in evolve mode.
    /// </summary>
    SkillData skData;

    public void skillInfoClose()
    {
        m_SkillInfo.gameObject.SetActive(false);
    }
    /// <summary>
    /// Needs skData to be set, which happens only in evolve mode when the next star matches one of
    /// the Set star values.
    /// </summary>
    public void skillInfoOpen()
    {
        // The icon sprite name is the fixed "Buff_" prefix plus the skill's icon name.
        m_SkIcon.spriteName = "Buff_" + skData.skillBase.Icon;
        m_SkName.text = skData.skillBase.Name;
        m_SkDesc.text = skData.skillBase.Desc;
        m_SkBottomTwo.text = PublicTools.DescDealWith(skData.tarStar);
        m_SkBottomTwo.gameObject.SetActive(true);
        m_SkillInfo.gameObject.SetActive(true);
    }

    //设置自己原形象
    void SetSoldierImage()
    {
        // Loads the current base and its model from the soldier, then draws the current head on
        // the first preview.
        UISprite soldierImage = null;

        // 初始化士兵数据
        m_soldierBase = m_waitingEvolveSoldier.GetBaseData();
        // m_soldierBase set just above is what GetNextStageSoldier and the rest of Init build on.
        m_soldierModel = SQLiteDataManager.GetInstance ().GetSoldierModelData (m_soldierBase.ModelId);
        // Each Init starts the list again: index 0 holds the current model and index 1 the
        // next-stage model, and ShowSoliderImageWithAnim reads exactly these two.
        m_soldierModels.Clear();
        m_soldierModels.Add(m_soldierModel);
        // 士兵形象
        soldierImage = m_soldierPreview[0].FindChild ("Image").FindChild ("Sprite").GetComponent<UISprite> ();
		soldierImage.spriteName = PublicTools.GetSoldierHeadAllName (m_soldierModel.Skl, m_soldierModel.Grade);
        soldierImage.MakePixelPerfect();
        // Shows the soldier's current evolve level on the shared star widget.
        ChangeStar();
    }
    //设置变换后形象
    SoldierBase GetNextStageSoldier()
    {
        // 获得下一阶段士兵
        int baseId = m_soldierBase.BaseId;
        // Returns the base one star higher when that applies, otherwise the current one.
        int starNum = m_soldierBase.Star;
        SoldierBase soldierBase = null;
        // The current-star row is fetched first as the fallback. Example: Star 3, MaxStar 5,
        // isEvolve true returns the star-4 row; at Star 5 the star-5 row is returned.
        soldierBase = SQLiteDataManager.GetInstance().GetSoldierData(baseId, starNum);
        // A higher-star base is looked up only in the isEvolve mode and only below MaxStar.
        // Otherwise the current base is returned, so the "after" image matches the "before" one.
        if(isEvolve && starNum < m_soldierBase.MaxStar)
        {
            soldierBase = SQLiteDataManager.GetInstance().GetSoldierData(baseId, starNum + 1);
        }
        return soldierBase;
    }
    /// <summary>
    /// Adds the next-stage model as index 1 of m_soldierModels and draws it on the EvolveSprite
    /// child of the same preview.
    /// </summary>
    void SetNextStageSoldierImage()
    {
        m_nextStageSoldierBase = GetNextStageSoldier();
        m_soldierModels.Add(m_nextStageSoldierBase.GetModelData());
        UISprite soldierImage = m_soldierPreview[0].FindChild("Image").FindChild("EvolveSprite").GetComponent<UISprite>();
        soldierImage.spriteName = PublicTools.GetSoldierHeadAllName(m_nextStageSoldierBase.GetModelData().Skl, m_nextStageSoldierBase.GetModelData().Grade);
        soldierImage.MakePixelPerfect();
    }
    /// <summary>
    /// In star-up mode it previews one evolve level higher; for example, evolve 2 shows level 3.
    /// </summary>
    public void ChangeNextStar()
    {
        if (isEvolve)
        {
            // In the isEvolve mode the star display is set to level 0 only when the next base
            // has a different star.
            if (m_soldierBase.Star != m_nextStageSoldierBase.Star)
            {
                StarTemp.SetLevel(0, true);
            }
        }
        else
        {
            StarTemp.SetLevel(m_waitingEvolveSoldier.evolve + 1, true);
        }
    }
    /// <summary>
    /// Shows the soldier's current evolve level.
    /// </summary>
    public void ChangeStar()
    {
        StarTemp.SetLevel(m_waitingEvolveSoldier.evolve, true);
    }

    /// <summary>
    /// After each 0.05 s delay, the sequence shows model 0, then model 1, then calls itself, so the
    /// animated image keeps alternating between before and after. The empty callbacks only pad the
    /// timing.
    /// </summary>
    void ShowSoliderImageWithAnim()
    {
        DelayTime delay1 = DelayTime.Create(m_playSpeed);
        CallFunc changeSpriteCallFunc = CallFunc.Create(() => 
        {
            m_soldierImageInAnim.spriteName = PublicTools.GetSoldierHeadAllName(m_soldierModels[0].Skl, m_soldierModels[0].Grade);
            m_soldierImageInAnim.MakePixelPerfect();
        });
        DelayTime delay22 = DelayTime.Create(m_playSpeed);
        CallFunc callFunc1 = CallFunc.Create(() => 
        {

        });
        DelayTime delay2 = DelayTime.Create(m_playSpeed);
        CallFunc changeSpriteCallFunc1 = CallFunc.Create(() => 
        {
            m_soldierImageInAnim.spriteName = PublicTools.GetSoldierHeadAllName(m_soldierModels[1].Skl, m_soldierModels[1].Grade);
            m_soldierImageInAnim.MakePixelPerfect();

        });
        DelayTime delay3 = DelayTime.Create(m_playSpeed);
        CallFunc callFunc2 = CallFunc.Create(() => 
        {
            
        });
        DelayTime delay4 = DelayTime.Create(m_playSpeed);
        CallFunc reSeqCallFunc = CallFunc.Create(() => 
        {
            ShowSoliderImageWithAnim();
        });
        // The holder is activated before the sequence runs so that the swaps are visible;
        // StopShowSoldierImage hides it again.
        m_imageAnim.SetActive(true);
        m_imageAnim.GetComponent<ActionManager>().RunAction(Sequence.Create(delay1, changeSpriteCallFunc, delay22, callFunc1, delay2, changeSpriteCallFunc1, delay3, callFunc2, delay4, reSeqCallFunc));
        
    }
    /// <summary>
    /// Invoked 1.6 s after the evolve animation starts, which at 0.25 s per cycle is about six
    /// swaps.
    /// </summary>
    void StopShowSoldierImage()
    {
       
        m_imageAnim.SetActive(false);
    }

    // 获取进化材料数据
    void SetEvolveStuffData()
    {
        // Reads the five item slots of the current base. An id of -1 marks an empty slot and is
        // skipped, so used items are packed to the front. Example: Item1Id 101, Item2Id -1,
        // Item3Id 205 gives ids [101, 205] in widgets 0 and 1.
        m_needItemId = new List<int>();
        m_needItems = new Dictionary<int, int>();
        for (int i = 0; i < 5; i++)
        {
            // These starting values are overwritten by one of the branches for every i from 0 to
            // 4.
            int itemId = -100;
            int num = -100;
            if (i == 0)
            {
                itemId = m_soldierBase.Item1Id;
                num = m_soldierBase.Num1;
            }
            else if (i == 1)
            {
                itemId = m_soldierBase.Item2Id;
                num = m_soldierBase.Num2;
            }
            else if (i == 2)
            {
                itemId = m_soldierBase.Item3Id;
                num = m_soldierBase.Num3;
            }
            else if (i == 3)
            {
                itemId = m_soldierBase.Item4Id;
                num = m_soldierBase.Num4;
            }
            else if (i == 4)
            {
                itemId = m_soldierBase.Item5Id;
                num = m_soldierBase.Num5;
            }
            if (itemId == -1)
            {
                continue;
            }
            m_needItemId.Add(itemId);
            // Dictionary.Add throws on a repeated key, so each item id may appear only once among
            // the five slots.
            m_needItems.Add(itemId, num);
        }

        // Loops only over the used ids, so m_evolveStuff needs at least that many entries; widgets
        // past the count keep their previous state.
        for (int i = 0; i < m_needItemId.Count; i++)
        {
            if (m_needItemId[i] != -1)
            {
                m_evolveStuff[i].FindChild("Block").gameObject.SetActive(false);
                m_evolveStuff[i].FindChild("Normal").gameObject.SetActive(true);

                ItemBase itemBase = ManagerHelper.GetDBDataManager().GetItemBase(m_needItemId[i]);
                m_evolveStuff[i].FindChild("Normal").FindChild("Icon").GetComponent<UISprite>().spriteName = "CL_" + itemBase.Icon;
                m_evolveStuff[i].FindChild("Normal").GetComponent<StuffController>().m_item = itemBase;
                // The owned count comes from the m_playerItems snapshot, not from a fresh fetch.
                m_evolveStuff[i].FindChild("Normal").GetComponent<StuffController>().m_ownedCount = GetItemCountById(m_needItemId[i]);
                m_evolveStuff[i].FindChild("Normal").GetComponent<StuffController>().panel = m_panel[0];
                PublicTools.CreateSoldierStar(m_evolveStuff[i].FindChild("Normal").FindChild("Level").gameObject, itemBase.Star);
                int needNum = m_needItems[m_needItemId[i]];
                int ownedNum = GetItemCountById(m_needItemId[i]);
				Debug.Log(ownedNum + "/" + needNum);
                // The label shows owned over needed, for example 3/5 when three are owned and five
                // are needed.
                m_evolveStuff[i].FindChild("Normal").FindChild("StuffCount").FindChild("Foreground").GetComponent<UILabel>().text = ownedNum + "/" + needNum;
            }
            else
            {
                m_evolveStuff[i].FindChild("Block").gameObject.SetActive(true);
                m_evolveStuff[i].FindChild("Normal").gameObject.SetActive(false);
            }
        }
    }
    //从本地的数据库获取消耗物品
    void GetEvolveStuff()
    {
        // Refreshes the item snapshot. Material setup runs only when the list is non-null.
        m_playerItems = ManagerHelper.GetGameDataManager().GetItemList();
        if (m_playerItems != null)
        {
            SetEvolveStuffData();
            SetPlayerStuffCount();
        }
    }
    // 设置状态
    void DisplayEvolveResult()
    {
        // In evolve mode it shows the current and next star backgrounds and heads plus the gold
        // cost. In star-up mode it shows the evolve star rows and max levels.
        int evolveBefore = -1;
        int evolveAfter = -1;
        if (isEvolve)
        {
            int soldierStar = m_waitingEvolveSoldier.star;
            int soldierMaxStar = m_soldierBase.MaxStar;
            int soldierNextStar = m_waitingEvolveSoldier.star + 1;
            // Clamps the next star to MaxStar; for example, star 5 with MaxStar 5 keeps 5 for the
            // right-hand background.
            if (soldierNextStar >= soldierMaxStar)
            {
                soldierNextStar = soldierMaxStar;
            }
            m_LeftBackGround.spriteName = PublicTools.GetHeadBGColor(soldierStar);
            m_RightBackGround.spriteName = PublicTools.GetHeadBGColor(soldierNextStar);
            m_LeftHeadIcon.spriteName = PublicTools.GetSoldierHeadName(m_soldierBase.GetModelData().Skl, m_soldierBase.GetModelData().Grade);
            m_RightHeadIcon.spriteName = PublicTools.GetSoldierHeadName(m_nextStageSoldierBase.GetModelData().Skl, m_nextStageSoldierBase.GetModelData().Grade);
            m_EvolveShowCost.text = m_soldierBase.StarGold.ToString();
            m_EvolveDisCost.text = m_soldierBase.StarGold.ToString();
        }
        else
        {
            evolveBefore = m_waitingEvolveSoldier.evolve;
            evolveAfter = m_waitingEvolveSoldier.evolve + 1;
            PublicTools.CreateSoldierStarShortMode(m_evolveBeforeStar, evolveBefore);
            PublicTools.CreateSoldierStarShortMode(m_evolveAfterStar, evolveAfter);
            // Max level grows by 5 per evolve level. For example, base MaxLv 30 at evolve 2 gives
            // 40 before and 45 after.
            int maxLvTemp = m_waitingEvolveSoldier.GetBaseData().MaxLv + m_waitingEvolveSoldier.evolve * 5;
            m_evolveBeforeLevel.text = maxLvTemp.ToString();
            m_evolveAfterLevel.text = (maxLvTemp +5).ToString();
            // The material selection starts empty after a rebuild, so the result widgets go back
            // to their unselected look.
            ResetUpdateResultInfo();
        }
    }

    // 可否进化
    void IsSoldierCanEvolve()
    {
        // Sets three flags and shows either the can or the cannot button. Gold is compared with
        // the current base's StarGold.
        isGoldEnough = ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold >= m_soldierBase.StarGold ? true : false;
		Debug.Log ("m_waitingEvolveSoldier.lv=="+m_waitingEvolveSoldier.lv + "   m_waitingEvolveSoldier.maxLv=="+m_waitingEvolveSoldier.maxLv +"  m_waitingEvolveSoldier.evolve=="+m_waitingEvolveSoldier.evolve);
        // True only at evolve 4 with lv equal to maxLv, so at any lower evolve level this flag is
        // false.
        isLevelEnough = (m_waitingEvolveSoldier.evolve == 4 && m_waitingEvolveSoldier.lv == m_waitingEvolveSoldier.maxLv);

        List<bool> tempIsStuffEnough = new List<bool>();
        isStuffEnough = false;
        // With no needed items the list stays empty, Contains(false) is false, and isStuffEnough
        // becomes true.
        for (int i = 0; i < m_needItemId.Count; i++)
        {
            int itemId = m_needItemId[i];
            int needItemNum = m_needItems[itemId];
            int ownItemNum = GetItemCountById(itemId);
            tempIsStuffEnough.Add(ownItemNum >= needItemNum);
        }
        if(!tempIsStuffEnough.Contains(false))
        {
            isStuffEnough = true;
        }
		Debug.Log ("isGoldEnough=="+isGoldEnough + "   isStuffEnough=="+isStuffEnough + " isLevelEnough=="+ isLevelEnough);
        if (isGoldEnough && isStuffEnough && isLevelEnough)
        {
            
            m_CanEvolve.SetActive(true);
            m_CannotEvolve.SetActive(false);
        }
        else
        {
            m_CanEvolve.SetActive(false);
            m_CannotEvolve.SetActive(true);
        }

    }
    /// <summary>
    /// Reports only the first missing condition, checked in the order gold, level, materials; if
    /// all three hold, it shows nothing.
    /// </summary>
    public void OnEvolveNoEnoughClick()
    {
        if(!isGoldEnough)
        {
            UIMessageBox.ShowInfoBox("进化金币不足!");
        }
        else if(!isLevelEnough)
        {
            UIMessageBox.ShowInfoBox("进化等级条件不足!");
        }
        else if(!isStuffEnough)
        {
            UIMessageBox.ShowInfoBox("进化材料不足!");
        }
    }

    /// <summary>
    /// Linear scan that returns the Num of the first entry matching the id, or 0 when the player
    /// has none.
    /// </summary>
    int GetItemCountById(int id)
    {
        for (int i = 0; i < m_playerItems.Count; i++)
        {
            if (m_playerItems[i].ItemId == id)
            {
                return m_playerItems[i].Num;
            }
        }
        return 0;
    }
    #region 进化
    //恢复与服务器交互，
    void Req2EvolveSoldier()
    {
        // Sends the soldier instance id; the reply arrives in OnNetEvolveSoldier through the
        // upSoldierStar listener.
        int pid = m_waitingEvolveSoldier.id;
		Debug.Log (pid);
        NetManager.ItemDataReq.SendRequestEvolveSoldier(pid);
    }

    void OnNetEvolveSoldier(EventCustom ev)
    {
        // An ErrCode of -1 means success here. Any other value shows its error box and returns
        // before any local data changes.
        int iRet = ev.GetInt("ErrCode");

        if (iRet != -1)
        {
            UIMessageBox.ShowErrorCodeBox(iRet);
            return;
        }

        AfterEvolveSuccess ();
    }
    void OnNetSoliderCompound(EventCustom ev)
    {
        // Same success rule as the evolve reply: only -1 goes on to the local update.
        int iRet = ev.GetInt("ErrCode");

        if (iRet != -1)
        {
            UIMessageBox.ShowErrorCodeBox(iRet);
            return;
        }
        // Removes the chosen material soldier from local data before the effect plays;
        // m_soldierTemp is the soldier picked in ClickSetValue.
        PlayerDataManager.GetInstance().RemovePlayerSoldier(m_waitingEvolveSoldier.id, m_soldierTemp);
        ShowCompoundEffect();
    }
    //进化成功之后
    void AfterEvolveSuccess()
    {
        // 减少消耗品数量
        PlayerDataManager.GetInstance().AddPlayerGold(-m_soldierBase.StarGold);
        // Applies the cost to local data: StarGold and each used item count of the pre-evolve
        // base. m_soldierBase still holds that base, because Init has not run again.
        if (m_soldierBase.Item1Id != -1)
        {
            PlayerDataManager.GetInstance().AddPlayerItemCount(m_soldierBase.Item1Id, -m_soldierBase.Num1);
        }
        if (m_soldierBase.Item2Id != -1)
        {
            PlayerDataManager.GetInstance().AddPlayerItemCount(m_soldierBase.Item2Id, -m_soldierBase.Num2);
        }
        if (m_soldierBase.Item3Id != -1)
        {
            PlayerDataManager.GetInstance().AddPlayerItemCount(m_soldierBase.Item3Id, -m_soldierBase.Num3);
        }
        if (m_soldierBase.Item4Id != -1)
        {
            PlayerDataManager.GetInstance().AddPlayerItemCount(m_soldierBase.Item4Id, -m_soldierBase.Num4);
        }
        if (m_soldierBase.Item5Id != -1)
        {
            PlayerDataManager.GetInstance().AddPlayerItemCount(m_soldierBase.Item5Id, -m_soldierBase.Num5);
        }

        // 进化士兵
        m_newSoldier = PublicTools.GetEvolvedPlayerSoldier(m_nextStageSoldierBase, m_waitingEvolveSoldier);
        // The evolved soldier built from the next base replaces the old one in game data and is
        // kept in m_newSoldier, which AwakeInit(false) takes when isEvolve is true.
        ManagerHelper.GetGameDataManager().EvolvePlayerSoldier(m_newSoldier, m_waitingEvolveSoldier);
        SetEvolveSucSoldierImage();
        SEtEvolveSucSoldierInfo();

        // 进化动画
        m_anim.SetActive(true);
        // The image loop starts with the skeleton effect; it is hidden at 1.6 s, and the panels
        // switch at 2 s.
        ShowSoliderImageWithAnim();
        Invoke("StopShowSoldierImage", 1.6f);
        DelayTime delay = DelayTime.Create(2);
        CallFunc callFunc = CallFunc.Create(() => 
        {
            // Hides the evolve panel and shows the success panel once the 2 s delay has passed.
            m_panel[0].SetActive(false); 
            m_panel[1].SetActive(true);

        });
        m_anim.GetComponent<ActionManager>().RunAction(Sequence.Create(delay, callFunc));
        // Plays "stand" once, and the complete listener resets the skeleton when it ends.
        m_anim.GetComponent<SkeletonAnimation>().SetAnim("stand", false);
        m_anim.GetComponent<SkeletonAnimation>().AddCompleteListener((state, trackIndex, loopCount) =>
        {
            m_anim.GetComponent<SkeletonAnimation>().Reset();
        });
    }
    /// <summary>
    /// Draws the next-stage model and name on the success panel, and moves m_soldierModel to that
    /// model.
    /// </summary>
    void SetEvolveSucSoldierImage()
    {
        m_soldierModel = SQLiteDataManager.GetInstance().GetSoldierModelData(m_nextStageSoldierBase.ModelId);
        UISprite soldierImage = m_evolveSucPanel[0].FindChild("Image").GetComponent<UISprite>();

		soldierImage.spriteName = PublicTools.GetSoldierHeadAllName(m_soldierModel.Skl, m_soldierModel.Grade);
        soldierImage.MakePixelPerfect();
        m_evolveSucPanel[0].FindChild("Name").GetComponent<UILabel>().text = m_nextStageSoldierBase.Name;
    }

    /// <summary>
    /// Compares the old and new bases by background and head, and lists the new soldier's level,
    /// attack, HP and food.
    /// </summary>
    void SEtEvolveSucSoldierInfo()
    {
        m_SucLeftBackGround.spriteName = PublicTools.GetHeadBGColor(m_soldierBase.Star);
        m_SucRightBackGround.spriteName = PublicTools.GetHeadBGColor(m_nextStageSoldierBase.Star);
        m_SucLeftHeadIcon.spriteName = PublicTools.GetSoldierHeadName(m_soldierBase.GetModelData().Skl, m_soldierBase.GetModelData().Grade);
        m_SucRightHeadIcon.spriteName = PublicTools.GetSoldierHeadName(m_nextStageSoldierBase.GetModelData().Skl, m_nextStageSoldierBase.GetModelData().Grade);


		m_evolveSucPanel[1].FindChild("Line01_Level").FindChild("Value").GetComponent<UILabel>().text = m_newSoldier.lv + " / " + m_newSoldier.maxLv;
		m_evolveSucPanel[1].FindChild("Line02_Attack").FindChild("Value").GetComponent<UILabel>().text = m_newSoldier.Atk + "";
		m_evolveSucPanel[1].FindChild("Line03_Power").FindChild("Value").GetComponent<UILabel>().text = m_newSoldier.HP + "";
		m_evolveSucPanel[1].FindChild("Line04_Food").FindChild("Value").GetComponent<UILabel>().text = m_newSoldier.Food + "";
        // The new-skill mark shows only when the next base has reached its MaxStar.
        bool getNewSkill = m_nextStageSoldierBase.Star == m_nextStageSoldierBase.MaxStar ? true : false;
		m_evolveSucPanel[1].FindChild("Line05_Skill").FindChild("SkillGetMark").gameObject.SetActive(getNewSkill);

    }
    #endregion
    
    public void SetPlayerStuffCount()
    {

    }

    
    /// <summary>
    /// Evolve or star-up mode, set in AwakeInit.
    /// </summary>
    private bool isEvolve = false;
    /// <summary>
    /// Set by IsSoldierCanEvolve and read by OnEvolveNoEnoughClick to pick the message.
    /// </summary>
    private bool isGoldEnough;
    private bool isLevelEnough;
    private bool isStuffEnough;
    public GameObject m_evolveBeforeStar;
    public GameObject m_evolveAfterStar;
    public UILabel m_evolveBeforeLevel;
    public UILabel m_evolveAfterLevel;
    /// <summary>
    /// Material soldier chosen for a star-up, or null when none is chosen.
    /// </summary>
    PlayerSoldier m_soldierTemp;

    /// <summary>
    /// True until a list row is selected; OnClickConfirmBut uses it to decide whether to show the
    /// choice.
    /// </summary>
    private bool isNotchoseTemp = true;
    /// <summary>
    /// One row per candidate, created in OnClickAddBut in the same order as m_soldierList.
    /// </summary>
    [HideInInspector]
    public List<EvolveUpgradeInfo> m_EvolveList = new List<EvolveUpgradeInfo>();
    public List<PlayerSoldier> m_soldierList = new List<PlayerSoldier>();
    public GameObject m_UpgradeStarScrollView;
    public UIGrid m_Grid;
    public GameObject m_OpenUpgrade;

    public UILabel m_UpgradeNeedGold;
    public UISprite m_UpgradeBack;
    public UISprite m_UpgradeIcon;
    public GameObject m_addBut;
    public GameObject m_UpgradeHeadButton;
    public UISprite m_HeadIcon;
    public UISprite m_HeadBack;
    public StarLevelController m_UpgradeSoldierStar;

    public GameObject m_UpgradePanel;
    public GameObject m_EvolvePanel;


    public UISprite m_LeftBackGround;
    public UISprite m_RightBackGround;
    public UISprite m_LeftHeadIcon;
    public UISprite m_RightHeadIcon;
    public UILabel m_EvolveShowCost;
    public UILabel m_EvolveDisCost;

    public GameObject m_CannotEvolve;
    public GameObject m_CanEvolve;

    //进化成功
    public UISprite m_SucLeftBackGround;
    /// <summary>
    /// Heads and backgrounds for the before and after soldiers on the success panel.
    /// </summary>
    public UISprite m_SucRightBackGround;
    public UISprite m_SucLeftHeadIcon;
    public UISprite m_SucRightHeadIcon;
    public UILabel m_EvolveLeftLevel;
    public UILabel m_EvolveRightLevel;
    public UILabel m_descValue;

    #region 升星
    /// <summary>
    /// Shared star widget that ChangeStar and ChangeNextStar write to.
    /// </summary>
    public StarLevelController StarTemp;

    #region 自己写的事件
    /// <summary>
    /// 关闭进化界面
    /// </summary>
    public void OnClickCloseBut()
    {
        // Destroys the candidate rows, clears both lists and drops the chosen soldier, so the
        // screen returns to the no-material state.
        Reset(m_Grid);
        m_OpenUpgrade.SetActive(false);
        m_soldierList.Clear();
        m_EvolveList.Clear();
        m_soldierTemp = null;
        m_addBut.SetActive(true);
        m_UpgradeHeadButton.SetActive(false);
        ResetUpdateResultInfo();
    }

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    public void OnClickConfirmBut()
    {
        // Closes the list and keeps m_soldierTemp. If a soldier was chosen, it computes the
        // compound result and shows that soldier's head, star background and evolve stars on the
        // head button.
        Reset(m_Grid);
        m_OpenUpgrade.SetActive(false);
        
            if (!isNotchoseTemp)
            {
                UpdateResultInfo();
                m_addBut.SetActive(false);
                m_HeadBack.spriteName = PublicTools.GetHeadBGColor(m_soldierTemp.star);
                m_HeadIcon.spriteName = PublicTools.GetSoldierHeadName(m_soldierTemp.GetModelData().Skl, m_soldierTemp.GetModelData().Grade);
                m_UpgradeSoldierStar.SetLevel(m_soldierTemp.evolve, true);
                m_UpgradeHeadButton.SetActive(true);
            }
            else
            {
                ResetUpdateResultInfo();
                m_addBut.SetActive(true);
                m_UpgradeHeadButton.SetActive(false);
            }
       
      
    }
    /// <summary>
    /// 打开进化界面
    /// </summary>
    public void OnClickAddBut()
    {
        // Rebuilds the candidate list. Sort order is ascending model Type, then higher level first
        // within a type. For example, type 1 comes before type 2, and among type 1 a level-20
        // soldier comes before a level-10 one.
        isNotchoseTemp = true;
        m_OpenUpgrade.SetActive(true);
        OnClickUpGradeScrollView();
        m_soldierList.Clear();
        m_EvolveList.Clear();
        GameObject grid = m_UpgradeStarScrollView.transform.FindChild("Grid").gameObject;
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("UpgradeStarPrefab");
        List<PlayerSoldier> m_playerSoldierList = ManagerHelper.GetGameDataManager().GetPlayerSoldierList();
       
        for (int i = 0; i < m_playerSoldierList.Count; i++)
        {
            if(m_playerSoldierList[i].locked ==0 )
            {
                // A soldier is offered as material only when it is unlocked, is a different
                // instance with mark 0, and either has the same keyId or is a Gold type with the
                // same star as the target.
                if(m_playerSoldierList[i].id !=  m_waitingEvolveSoldier.id && m_playerSoldierList[i].mark == 0 && (m_playerSoldierList[i].keyId == m_waitingEvolveSoldier.keyId || (m_playerSoldierList[i].GetModelData().Type == (int)BaseType.Gold && m_waitingEvolveSoldier.star == m_playerSoldierList[i].star)))
                {
                    m_soldierList.Add(m_playerSoldierList[i]);
                }
            }
        }

        m_soldierList.Sort(delegate(PlayerSoldier x, PlayerSoldier y)
        {
            if (y.GetModelData().Type != x.GetModelData().Type)
            {
                return x.GetModelData().Type - y.GetModelData().Type;
            }
            else
            {
                return y.lv - x.lv;
            }
        });

        int count = m_soldierList.Count;
        for (int i = 0; i < count; i++)
        {
            // animTrue is false only for the last row and is passed to SetInfo.
            bool animTrue = true;
            if (i == count - 1)
            {
                animTrue = false;
            }
            GameObject go = PublicTools.NewGameObject(prefab, Vector3.zero, grid);
            go.layer = grid.gameObject.layer;
            EvolveUpgradeInfo info = go.GetComponent<EvolveUpgradeInfo>();
            info.SetInfo(m_soldierList[i], animTrue);
            m_EvolveList.Add(info);
        }
        m_Grid.Reposition();
        // With no candidates, the description label is shown instead of an empty list.
        if(count == 0)
        {
            m_descValue.gameObject.SetActive(true);
        }else
        {
            m_descValue.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called with the clicked soldier and whether this is a deselection. Every row is reset first,
    /// then only the row with the same id is marked when selecting, so at most one row is ever
    /// marked.
    /// </summary>
    public void ClickSetValue(PlayerSoldier soldier,bool isNotChose)
    {
        isNotchoseTemp = isNotChose;
        if (isNotChose)
        {
            m_soldierTemp = null;
        }
        else
        {
            m_soldierTemp = soldier;
        }

        for (int i = 0; i < m_EvolveList.Count; i++)
        {
            m_EvolveList[i].OnClickChangeStateFalse();
            if (m_EvolveList[i].m_playerSoldier.id == soldier.id)
            {
                if (!isNotChose)
                {
                    m_EvolveList[i].OnClickChangeStateTrue();
                }
                else
                {
                    m_EvolveList[i].OnClickChangeStateFalse();
                }
            }
            else
            {
                m_EvolveList[i].OnClickChangeStateFalse();
            }
            
        }
    }
    

    /// <summary>
    /// Detaches each child from the grid and destroys it, then lays out what remains.
    /// </summary>
    void Reset(UIGrid uiGrid)
    {
        List<Transform> temp = uiGrid.GetChildList();
        for (int i = 0; i < temp.Count; i++)
        {
            uiGrid.RemoveChild(temp[i]);
            Destroy(temp[i].gameObject);
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// 无论点击哪里使其恢复原滑动滚动条位置
    /// </summary>
    public void OnClickUpGradeScrollView()
    {
        // Moves the scroll view and its clip offset back to zero so that the list shows from its
        // start.
        m_UpgradeStarScrollView.transform.localPosition = Vector3.zero;
        m_UpgradeStarScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    void UpdateResultInfo()
    {
        // Wraps the chosen soldier in a one-item list.
        m_playerSoldierListTemp = new List<PlayerSoldier>();
        m_playerSoldierListTemp.Add(m_soldierTemp);
        //需要变化的数据
        compoundResult = SoldierCaculate.CompoundSoldier(m_waitingEvolveSoldier, m_playerSoldierListTemp);

        // CompoundSoldier returns the cost and the resulting soldier; compoundResult is read later
        // by AwakeInit(false) and ShowCompoundResult, and the list by ShowCompoundEffect.
        m_UpgradeNeedGold.text = compoundResult.cost.ToString();
        m_UpgradeIcon.spriteName = "Barrack_shengxing2";
        m_UpgradeBack.spriteName = "Barrack_sellkey_01";
    }
    /// <summary>
    /// Restores the unselected sprites and the "--" cost.
    /// </summary>
    void ResetUpdateResultInfo()
    {
        m_UpgradeIcon.spriteName = "Barrack_shengxing1";
        m_UpgradeBack.spriteName = "Barrack_sellkey_03";
        m_UpgradeNeedGold.text = "--";
    }
    #endregion
    #endregion

    #region 确认更换
    public void OnReturnButtonClick()
    {
        // Leaves for m_lastScene with the scene manager's transition.
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(m_lastScene);
    }

    public void OnShowMyStuffButtonClick()
    {
        // Opens the materials scene.
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.AdvancedMaterial);
    }
    /// <summary>
    /// Set by UpdateResultInfo when a material is confirmed.
    /// </summary>
    List<PlayerSoldier> m_playerSoldierListTemp;
    SoldierCaculate.CompoundResult compoundResult;

    // 进化士兵
    public void OnEvolveButtonClick()
    {
        // In evolve mode, a soldier with a nonzero mark is blocked when the next base id is
        // already in that team; otherwise a confirm box leads to Req2EvolveSoldier. In star-up
        // mode a chosen material is required.
        if (isEvolve) //如果是进化状态的话
        {
            if (m_waitingEvolveSoldier.mark != 0)
            {
                int nextBaseId = m_nextStageSoldierBase.Id;
                //判断进化后的士兵是否在队伍中
                if (PublicTools.IsInTeam(nextBaseId, m_waitingEvolveSoldier.mark))
                {
                    UIMessageBox.ShowInfoBox("进化后伙伴队伍中已存在!\n请先将其下阵");
                    return;
                }
            }

            UIMessageBox.ShowMessageBox("确定要进化吗?", (bool isConfirm, string text) =>
            {
                if (isConfirm)
                {
                    Req2EvolveSoldier();
                }
            });
        }
        else//非进化
        {
            if (m_soldierTemp != null)
            {
                // The list is captured by the confirm callback and sent with the target id; the
                // reply is handled by OnNetSoliderCompound.
                List<int> m_sourceTemp = new List<int>();
                m_sourceTemp.Add(m_soldierTemp.id);
                UIMessageBox.ShowMessageBox("确定要升星吗?", (bool isConfirm, string text) =>
                {
                    if (isConfirm)
                    {
                        NetManager.SoldierDataReq.SendRequestCompoundSoldier(m_waitingEvolveSoldier.id, m_sourceTemp);
                    }
                });
            }
            else
            {
                UIMessageBox.ShowInfoBox("请先选择升星材料");
            }
        }

    }
    #endregion

    #region 兵种特效
    /// <summary>
    /// The effect is parented to this object's parent. Its completeCallback defers the result view
    /// and the refresh until it ends.
    /// </summary>
    void ShowCompoundEffect() //兵种合成特效
    {
        SoldierCompoundEffect compoundEffect = SoldierCompoundEffect.ShowSoldierEvolveCompoundEffect(transform.parent.gameObject, m_waitingEvolveSoldier, m_playerSoldierListTemp);
        compoundEffect.completeCallback = ShowCompoundResult;
    }
    void ShowCompoundResult()
    {
        // The result view is built from the old soldier and the result before RefreshData swaps
        // m_waitingEvolveSoldier. EvolveRefreshValue writes the result into game data first, so
        // the rebuilt screen reads updated values.
        CompoundResultView resultView = CompoundResultView.ShowCompoundEvolveResult(transform.parent.gameObject, m_waitingEvolveSoldier, compoundResult.result);
        ManagerHelper.GetGameDataManager().EvolveRefreshValue(m_waitingEvolveSoldier.id, compoundResult.result);
        RefreshData();
    }
    #endregion
}
