/*
 * A screen that feeds resource soldiers into a target soldier to raise its experience. Init reads
 * the mode and target id from SceneShardData; Start shows the target, empties the slots and builds
 * the card list. Cards and filled slots are dragged: dropping on a slot fills it or swaps it and
 * tags the card as used, while dropping on the card list empties the source slot. Every change
 * recomputes compoundResult, and Update enables the upgrade button only while a result exists. An
 * upgrade checks gold and locks, then sends a request; the server reply plays the effect, whose
 * completion shows the result and settles the data and cards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class SoldierCompoundController : MonoBehaviour,IResourceSoldier,ISoldierCard,ISoldierInfoView
{
	public SourceSoldier sourceSoldier;
    /// <summary>
    /// Slot views for resources. Their order is the order in which ids are sent and effect frames
    /// are shown.
    /// </summary>
    public List<ResourceSoldier> resouceSoldiers;

    public UIGrid soldierCardsGrid;

    public UILabel originalLevel;
    public UILabel originalExp;

    public UILabel newLevel;
    public UILabel newExp;

    public UILabel costLabel;

    public UIButton upgradeButton;

    public GameObject sortBtnsNode;
    private SoldierSortBase sortBase;
    private SortMode sortMode = SortMode.Descending;

    /// <summary>
    /// The soldier being dragged, or null when no drag is in progress.
    /// </summary>
    private PlayerSoldier draggingSoldier;
    /// <summary>
    /// The slot index the drag came from. -1 means the drag started from the card list.
    /// </summary>
    private int draggingResIndex = -1;

    private PlayerSoldier sourceSoldierData;

    /// <summary>
    /// The predicted outcome of the current slots. Null means there is nothing to upgrade, and
    /// Update then disables the button.
    /// </summary>
    private SoldierCaculate.CompoundResult compoundResult;

    public GameObject m_Upgrade;
    public GameObject m_ShengJie;
    public GameObject m_UpgradeLeft;
    public GameObject m_ShengJieLeft;
    public UIScrollView scrollView;
    public GameObject  boxSoldierEmpty;

    #region ISoldierInfoView

    public void EvolveSoldier(PlayerSoldier pSoldier)
    {

    }

    /// <summary>
    /// Switching the target soldier clears every resource slot and the old target's preview and
    /// rebuilds the card list, so cards tagged as used for the old target are discarded.
    /// </summary>
    public void UpgradeSoldier(PlayerSoldier pSoldier)
    {
        PlayerDataManager.GetInstance().SetPromoteSoldier(pSoldier);

        sourceSoldierData = pSoldier;
        compoundResult = null;
        InitCompoundInfo();
        RefreshSoldierCards();
    }

    /// <summary>
    /// The card is removed, and a resource slot holding the sold soldier is emptied.
    /// </summary>
    public void SellSoldier(PlayerSoldier pSoldier)
    {
        // DeleteSoldCards takes a list, so the single id is wrapped in one.
        List<int> ids = new List<int>();
        ids.Add(pSoldier.id);
        for (int i = 0; i < resouceSoldiers.Count; i++)
        {
            // The loop does not stop at the first match, so every slot holding this id is emptied
            // and the result is recomputed.
            if (resouceSoldiers[i].GetSoldier() != null && resouceSoldiers[i].GetSoldier().id == pSoldier.id)
            {
                resouceSoldiers[i].UpdateSoldier(null);
                UpdateResultInfo();
            }
        }
        DeleteSoldCards(ids);
    }

    public void ChangeSoldierLockState(PlayerSoldier pSoldier)
    {
        // If no card holds the soldier, the lock change is ignored.
        SoldierCard sc = FindSoldierCard(pSoldier);
        if (sc != null)
        {
            sc.UpdateTag();
        }
    }

    #endregion

    #region ISoldierCard

    public void StartDragSoldierCard(PlayerSoldier pSoldier)
    {
        // A drag that starts on a card marks its source as the list (-1), never as a slot.
        draggingResIndex = -1;
        draggingSoldier = pSoldier;

        UpdateCursor();
    }

    /// <summary>
    /// This handles a drop on the card list. A drag from a slot empties that slot and clears the
    /// used tag on the soldier's card; a drag from the list changes nothing beyond the cleanup.
    /// </summary>
    public void DropDraggingSoldier(PlayerSoldier pSoldier)
    {
        if (draggingSoldier == null)
        {
            return;
        }

        if (draggingResIndex >= 0)
        {
            resouceSoldiers[draggingResIndex].UpdateSoldier(null);

            SoldierCard sc = FindSoldierCard(draggingSoldier);
            sc.SetUseTag(false);
        }

        UpdateResultInfo();

        InitDragSoldierData();

        UISpriteCursor.Clear();
    }

    public void CancelDragSoldierCard(PlayerSoldier pSoldier)
    {
        // A cancelled drag leaves slots and tags as they were and only resets the drag state and
        // cursor.
        InitDragSoldierData();

        UISpriteCursor.Clear();
    }

    public void ShowSoldierCardInfo(PlayerSoldier pSoldier)
    {
        if (pSoldier == null)
        {
            return;
        }

        // The info view opens only when no guide step is running (currentId 0).
        if (GuideHelpManager.GetInstance().currentId == 0)
        {
            ManagerHelper.GetControlManager().CreateCtrl(new object[]
            {
                "Shared",
                "TeamSoldierInfo",
                pSoldier.id
            });
        }
    }

    public void AddToSellList(SoldierCard card)
    {

    }

    public void RemoveFromSellList(SoldierCard card)
    {

    }

    #endregion

    #region IResourceSoldier

    public PlayerSoldier GetDraggingSoldier()
    {
        return draggingSoldier;
    }

    public void StartDragSoldier(int index, PlayerSoldier pSoldier)
    {
        // Recording the slot index makes a later drop on another slot a swap instead of a new
        // placement.
        draggingResIndex = index;
        draggingSoldier = pSoldier;

        UpdateCursor();
    }

    /// <summary>
    /// This handles a drop on a slot. Slot to slot swaps the two, or moves the soldier when the
    /// target slot is empty. Card to slot rejects locked soldiers, and when the slot is occupied it
    /// untags the replaced card. When the slot is empty it applies the level cap. In every accepted
    /// case the dragged card is tagged as used.
    /// </summary>
    public void DropDraggingSoldier(int index)
    {
        if (draggingSoldier == null)
        {
            return;
        }

        // slotSoldier is the soldier already in the target slot, or null when the slot is empty.
        PlayerSoldier slotSoldier = resouceSoldiers[index].GetSoldier();

        if (draggingResIndex >= 0)
        {
            //swap resource soldiers
            resouceSoldiers[draggingResIndex].UpdateSoldier(slotSoldier);
            // If slotSoldier is null the source slot becomes empty, which turns the swap into a
            // move.
            resouceSoldiers[index].UpdateSoldier(draggingSoldier);
        }
        else
        {
            //锁定
            if (draggingSoldier.locked == 1)
            {
                UIMessageBox.ShowMessageBox("该角色处于不可贩售状态，不可合成！请解除无法贩售状态后重试！");
                InitDragSoldierData();
                UISpriteCursor.Clear();
                return;
            }
            if (slotSoldier != null)
            {
                SoldierCard usedCard = FindSoldierCard(slotSoldier);
                usedCard.SetUseTag(false);
            }
            else
            {
                // The cap check runs only when the slot is empty, so replacing an occupied slot
                // skips it.
                if (sourceSoldierData.lv >= sourceSoldierData.maxLv)
                {
                    //基础数据相等可以吞噬
                    string tips = null;
                    // At max level with evolve below 4, only a soldier with the same base id is
                    // accepted. For example lv 50 of maxLv 50, evolve 2, and a different base id
                    // gives a message and no drop. With evolve 4 or more, every drop onto an empty
                    // slot is refused.
                    if (sourceSoldierData.evolve < 4)
                    {
                        if (sourceSoldierData.GetBaseData().Id != draggingSoldier.GetBaseData().Id)
                        {
                            tips = "该角色已经达到等级上限，需要突破！";
                        }
                    }
                    else
                    {
                        tips = "该角色已经达到等级上限，无法继续突破和升级！"; 
                    }
                    
                    if (tips != null)
                    {
                        UIMessageBox.ShowMessageBox(tips);
                        InitDragSoldierData();
                        UISpriteCursor.Clear();
                        return;
                    }
                }
            }

            SoldierCard sc = FindSoldierCard(draggingSoldier);
            sc.SetUseTag(true);

            resouceSoldiers[index].UpdateSoldier(draggingSoldier);
        }

        UpdateResultInfo();

        InitDragSoldierData();

        UISpriteCursor.Clear();
        // During a guide step (currentId not 0), a Drop_Item event is sent after each successful
        // slot drop.
        if (GuideHelpManager.GetInstance().currentId != 0)
        {
            EventDispatcher.GetInstance().DispatchEvent(new EventCustom(EventDefine.Drop_Item));
        }
    }

    public void CancelDragSoldier()
    {
        InitDragSoldierData();

        UISpriteCursor.Clear();
    }

    #endregion

    void Awake()
    {
        // Registered in Awake and removed in OnDestroy with the same route string; both strings
        // must stay equal.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.addSoldierExp", OnNetSoliderCompound);

        Init();
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.addSoldierExp", OnNetSoliderCompound);
    }

    void Start()
    {
        InitCompoundInfo();

        RefreshSoldierCards();
    }

    void Update()
    {
        // The button state is polled every frame, so code only needs to set or clear
        // compoundResult.
        UpdateUpgradeButtonState(compoundResult != null);
    }

    public void OnReturnButtonClick()
    {
        Close();
    }

    public void OnUpgradeButtonClick()
    {
        OnUpgradeClick();
    }

    private void OnUpgradeClick()
    {
        if (compoundResult == null)
        {
            return;
        }
        // Gold is checked before locks, so a player short of gold sees only the gold message.
        int gold = ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold;
        if(compoundResult.cost > gold)
        {
            UIMessageBox.ShowMessageBox("抱歉，您的金币不足！");
            return;
        }
        
        bool isLocked = false;
        List<int> ids = new List<int>();
        for (int i = 0; i < resouceSoldiers.Count; i++)
        {
            PlayerSoldier soldier = resouceSoldiers[i].GetSoldier();
            if (soldier != null)
            {
                // One locked resource cancels the whole request. The ids gathered before it are
                // discarded because of the break.
                if (soldier.locked == 1)
                {
                    isLocked = true;
                    break;
                }
                else
                {
                    ids.Add(soldier.id);
                }
            }
        }
        if(isLocked)
        {
            UIMessageBox.ShowMessageBox("被吞噬的角色中有无法贩售的角色，不可合成！请解除无法贩售状态后重试！");
        }
        else
        {
            RequestCompound(ids);
        }
    }

    #region

    public void OnResortSoldierCards(SoldierSortBase sortBase, SortMode sortMode)
    {
        // The choice is stored so that Init's comparison setup and later sorts use the same mode.
        this.sortBase = sortBase;
        this.sortMode = sortMode;

        soldierCardsGrid.onCustomSort = SoldierCardSort.GetSortComparison(sortBase, sortMode);
        soldierCardsGrid.Reposition();
    }

    #endregion

    #region Functions

    private void Init()
    {

        // The stored mode picks which pair of nodes is shown and is copied into PlayerDataManager.
        // UpdateSoldierCards builds cards only in Upgrade mode.
        int upgradeState = SceneShardData.GetInstance().GetInt("UpgradeIsNot");
        if (upgradeState == (int)UpgradeState.Upgrade)
        {
            PlayerDataManager.GetInstance().UpgradeIsNot.SetValue(UpgradeState.Upgrade);
            m_Upgrade.SetActive(true);
            m_UpgradeLeft.SetActive(true);
        }
        else if(upgradeState == (int)UpgradeState.ShengJie)
        {
            PlayerDataManager.GetInstance().UpgradeIsNot.SetValue(UpgradeState.ShengJie);
            m_ShengJie.SetActive(true);
            m_ShengJieLeft.SetActive(true);
        }


        int pSoldierId = SceneShardData.GetInstance().GetInt("SoldierId");
        sourceSoldierData = ManagerHelper.GetGameDataManager().GetPlayerSoldier(pSoldierId);
        // A missing target only logs a warning; execution continues with a null target.
        if (sourceSoldierData == null)
        {
            Debug.LogWarning("Can not found source soldier data!");
        }


        for (int i = 0; i < resouceSoldiers.Count; i++)
        {
            // Each slot gets this controller so its drag events come back to the IResourceSoldier
            // methods.
            resouceSoldiers[i].SetInterface(this);
        }

        for (int i = 0; i < sortBtnsNode.transform.childCount; i++)
        {
            // Every child of sortBtnsNode must carry a SoldierSortButton, or GetComponent returns
            // null here.
            sortBtnsNode.transform.GetChild(i).GetComponent<SoldierSortButton>().soldierSortCallback = OnResortSoldierCards;
        }

        soldierCardsGrid.sorting = UIGrid.Sorting.Custom;
        soldierCardsGrid.onCustomSort = SoldierCardSort.GetSortComparison(sortBase, sortMode);
    }

    private void Close()
    {
        // Closing this screen is done only by sending the scene version request; nothing is torn
        // down here.
        NetManager.VersionReq.SendRequestVersionWithScene();
    }

    private void UpdateOriginalInfo()
    {
        originalLevel.text = "Lv" + sourceSoldierData.lv.ToString() ;

        int maxExp = SoldierCaculate.GetMaxExp(sourceSoldierData.lv);
        // Integer math truncates the percentage. For example, curExp 30 and maxExp 120 give
        // 3000/120 = 25, shown as "25%".
        originalExp.text = (sourceSoldierData.curExp * 100 / maxExp).ToString() + "%";
    }

    private void InitResultInfo()
    {
        newLevel.text = "Lv?";
        newExp.text = "?";
        costLabel.text = "---";
    }

    private void UpdateResultInfo()
    {
        // The calculation runs even with no resources, and its result is then thrown away in the
        // else branch.
        List<PlayerSoldier> resSoldiers = GetResourceSoldiersData();
        
        // With no resources there is no result, so the button disables.
        compoundResult = SoldierCaculate.CompoundSoldier(sourceSoldierData, resSoldiers);

        if (resSoldiers.Count > 0)
        {
            newLevel.text = "Lv" + compoundResult.result.lv.ToString();

            int maxExp = SoldierCaculate.GetMaxExp(compoundResult.result.lv);
            newExp.text = (compoundResult.result.curExp * 100 / maxExp).ToString() + "%";

            costLabel.text = compoundResult.cost.ToString();
        }
        else
        {
            compoundResult = null;
            InitResultInfo();
        }
    }

    /// <summary>
    /// This shows the target and empties every slot without touching card tags. Callers either
    /// rebuild the cards (UpgradeSoldier, Start) or delete the used ones (CompoundSettle).
    /// </summary>
    private void InitCompoundInfo()
    {
        sourceSoldier.UpdateSoldier(sourceSoldierData);

        for (int i = 0; i < resouceSoldiers.Count; i++)
        {
            resouceSoldiers[i].UpdateSoldier(null);
        }

        UpdateOriginalInfo();

        InitResultInfo();
    }

    private void UpdateUpgradeButtonState(bool state)
    {
        (upgradeButton.GetComponent<BoxCollider>()).enabled = state;

        if (state)
        {
            upgradeButton.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            upgradeButton.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    private void RefreshSoldierCards()
    {
        // A coroutine is used so the grid is repositioned a frame later, after the deferred
        // Destroy calls have removed the old cards.
        StartCoroutine(UpdateSoldierCards());
    }

    List<SoldierCard> soldierCardlist = null;
    private IEnumerator UpdateSoldierCards()
    {
        // Cards left out are marked soldiers, the target itself (matched by keyId) and gold-type
        // soldiers. Outside Upgrade mode no cards are made and the empty box shows.
        soldierCardlist = new List<SoldierCard>();
        for (int i = 0; i < soldierCardsGrid.transform.childCount; i++)
        {
            Destroy(soldierCardsGrid.transform.GetChild(i).gameObject);
        }

        List<PlayerSoldier> allSoldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers();
        int iTotal = 0;
        if(PlayerDataManager.GetInstance().UpgradeIsNot.Value == UpgradeState.Upgrade)
        {
            for (int i = 0; i < allSoldiers.Count; i++)
            {
                if (allSoldiers[i].mark != 0) //是否标记的角色不进行合成
                {
                    continue;
                }
                if (allSoldiers[i].keyId == sourceSoldierData.keyId)
                {
                    continue;
                }

                if(allSoldiers[i].GetModelData().Type == (int)BaseType.Gold)
                {
                    continue;
                }

                iTotal = iTotal + 1;

                SoldierCard card = SoldierCard.Create(soldierCardsGrid.gameObject, allSoldiers[i]);
                card.SetInterface(this);

                soldierCardlist.Add(card);
            }    
        }
        
        if(iTotal == 0) //士兵数 == 0
        {
            boxSoldierEmpty.SetActive(true);
            
        }
        else
        {
            boxSoldierEmpty.SetActive(false);

        }
        // Destroy is deferred, so Reposition before this point would still lay out the old
        // children.
        yield return new WaitForEndOfFrame();

        soldierCardsGrid.Reposition();
    }

    private void UpdateCursor()
    {
        UISpriteCursor.Set(PublicTools.GetSoldierHeadAllName(draggingSoldier.GetModelData().Skl,draggingSoldier.GetModelData().Grade));
    }

    private void ShowCompoundEffect()
    {
        // The effect is parented to this object's parent. Its completion callback is what leads on
        // to the result view and the settlement.
        SoldierCompoundEffect effect = SoldierCompoundEffect.ShowSoldierCompoundEffect(transform.parent.gameObject, sourceSoldierData, GetResourceSoldiersData());
        effect.completeCallback = ShowCompoundResult;
    }

    /// <summary>
    /// Settlement order: gold is deducted, the target takes the result values, and resources are
    /// removed from game data and the card list. Then compoundResult is cleared, the slots are
    /// emptied and the cards destroyed. Because compoundResult is nulled here, ShowCompoundResult
    /// must read it first.
    /// </summary>
    private void CompoundSettle()
    {
        PlayerDataManager.GetInstance().AddPlayerGold( - compoundResult.cost);

        sourceSoldierData.Reset(compoundResult.result);

        List<PlayerSoldier> resSoldiers = GetResourceSoldiersData();
        List<int> resSoldiersID = new List<int>();
        for (int i = 0; i < resSoldiers.Count; i++)
        { 
            ManagerHelper.GetGameDataManager().RemovePlayerSoldier(resSoldiers[i].id);
            resSoldiersID.Add(resSoldiers[i].id);
            for (int j = 0; j < soldierCardlist.Count; j++)
            {
                if (soldierCardlist[j].GetSoldier().id == resSoldiers[i].id)
                {
                    soldierCardlist.Remove(soldierCardlist[j]);
                }
            }
            
        }
        compoundResult = null;

        InitCompoundInfo();

        DeleteSoldCards(resSoldiersID);
    }

    private void ShowCompoundResult()
    {
        // The view is created before settlement because CompoundSettle sets compoundResult to
        // null.
        CompoundResultView resultView = CompoundResultView.ShowCompoundResult(transform.parent.gameObject, sourceSoldierData, compoundResult.result);
        
        CompoundSettle();
    }

    private SoldierCard FindSoldierCard(PlayerSoldier pSoldier)
    {
        // This is a linear search by id over the grid's children and returns null when no card
        // matches. Every child must carry a SoldierCard.
        SoldierCard retSC = null;
        for (int i = 0; i < soldierCardsGrid.transform.childCount; i++)
        {
            SoldierCard sc = soldierCardsGrid.transform.GetChild(i).GetComponent<SoldierCard>();
            if (sc.GetSoldier().id == pSoldier.id)
            {
                retSC = sc;
                break;
            }
        }

        return retSC;
    }

    private void DeleteSoldCards(List<int> soldiersID)
    {
        // Objects are gathered first and destroyed afterwards, because DestroyImmediate inside the
        // loop would shift child indices and skip cards.
        List<GameObject> deleteCardsObject = new List<GameObject>();
        for (int i = 0; i < soldierCardsGrid.transform.childCount; i++)
        {
            SoldierCard card = soldierCardsGrid.transform.GetChild(i).GetComponent<SoldierCard>();
            PlayerSoldier soldier = card.GetSoldier();
            if (soldier != null)
            {
                if (soldiersID.Contains(soldier.id))
                {
                    soldierCardlist.Remove(card);
                    deleteCardsObject.Add(card.gameObject);
                }
            }
        }

        for (int i = 0; i < deleteCardsObject.Count; i++)
        {
            DestroyImmediate(deleteCardsObject[i]);
        }

        soldierCardsGrid.Reposition();

        // DestroyImmediate has already removed the children, so the count here is the real
        // remaining count.
        if (soldierCardsGrid.transform.childCount == 0)
        {
            boxSoldierEmpty.SetActive(true);
        }
        else
        {
            boxSoldierEmpty.SetActive(false);
        }
    }

    private void InitDragSoldierData()
    {
        draggingResIndex = -1;
        draggingSoldier = null;
    }

    private List<PlayerSoldier> GetResourceSoldiersData()
    {
        // Only filled slots are returned, in slot order, so empty gaps are dropped.
        List<PlayerSoldier> ret = new List<PlayerSoldier>();

        for (int i = 0; i < resouceSoldiers.Count; i++)
        {
            PlayerSoldier soldier = resouceSoldiers[i].GetSoldier();
            if (soldier != null)
            {
                ret.Add(soldier);
            }
        }

        return ret;
    }

    #endregion

    #region Request & Net Event Handler

    private void RequestCompound(List<int> resSoldiersID)
    {
        // The outcome arrives asynchronously through OnNetSoliderCompound, not as a return value.
        NetManager.SoldierDataReq.SendRequestCompoundSoldier(sourceSoldierData.id, resSoldiersID);
    }

    private void OnNetSoliderCompound(EventCustom ev)
    {
        // -1 means success; any other code shows an error box and skips the effect.
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }

        ShowCompoundEffect();

        scrollView.ResetPosition();

    }

    #endregion

    public void AddAKeyFuc()
    {
        // Unlike a manual drop, this refuses at max level even below evolve 4 when the base ids
        // match.
        if (sourceSoldierData.lv >= sourceSoldierData.maxLv)
        {
            //基础数据相等可以吞噬
            string tips = null;
            if (sourceSoldierData.evolve < 4)
            {
                tips = "该角色已经达到等级上限，需要突破！";
            }
            else
            {
                tips = "该角色已经达到等级上限，无法继续突破和升级！";
            }

            if (tips != null)
            {
                UIMessageBox.ShowMessageBox(tips);
                return;
            }
        }
        int iResourceNum = 0;
        for (int i = 0; i < resouceSoldiers.Count; i++)
        {
            if (resouceSoldiers[i].GetSoldier() != null)
            {
                iResourceNum++;
            }
        }

        // Cards are filled by lowest star first. The sort reorders soldierCardlist only, not the
        // grid.
        soldierCardlist.Sort((x, y) => x.GetSoldier().star - y.GetSoldier().star);
        // The total fill is capped at 3. For example, with 1 slot filled, at most 2 unused,
        // unlocked cards are added, each into the first empty slot.
        int iResourceMaxNum = 3 - iResourceNum;
        if (iResourceMaxNum > 0)
        {
            int iDragNum = 0;
            for (int i = 0; i < soldierCardlist.Count; i++)
            {
                if (iDragNum < iResourceMaxNum && !soldierCardlist[i].IsUsed() && soldierCardlist[i].GetSoldier().locked == 0)
                {
                    SoldierCard sc = soldierCardlist[i];
                    for (int j = 0; j < resouceSoldiers.Count; j++)
                    {
                        if (resouceSoldiers[j].GetSoldier() == null)
                        {
                            resouceSoldiers[j].UpdateSoldier(sc.GetSoldier());
                            break;
                        }
                    }

                    sc.SetUseTag(true);

                    // The result is recomputed after each card, so the button state follows every
                    // addition.
                    UpdateResultInfo();
                    InitDragSoldierData();
                    iDragNum++;

                }
            }
        }
    }

}
