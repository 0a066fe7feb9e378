/*
 * Drives a popup that shows one soldier's stars, portrait, experience, stats and evolve state, and
 * handles its lock, sell, upgrade and evolve buttons. UpdateSoldier stores the soldier and an
 * optional ISoldierInfoView callback, then fills every widget. Lock and sell are two-step: a
 * confirmation sends a network request, and the matching listener registered in Awake applies the
 * result and notifies the callback. The sell price and sold IDs are stored before the request, so
 * the sell response can credit gold and remove soldiers. OnDestroy removes the listeners that
 * Awake added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoldierInfoView : MonoBehaviour
{
    public UIGrid starGrid;
    public UISprite starTag;

    public UILabel prefix;
    public UILabel roleName;
    public UISprite roleImage;
    public UILabel description;

    public UILabel levelLabel;
    public UILabel maxLevelLabel;
    public UILabel expLabel;
    public UIProgressBar expBar;
    public UILabel foodLabel;

    public UILabel typeLabel;
    public UILabel atkLabel;
    public UILabel hpLabel;
    public UILabel atksLabel;
    public UILabel wsLabel;

    public UISprite hStarTag;
    public UILabel hStarLabel;

    public UITexture skillIcon;
    public UILabel skillName;

    public UISprite lockTag;
    public UIGrid buttonGrid;
    public UIButton evolveButton;
    public UIButton upGradeButton;
    public UIButton sellButton;

    /// <summary>
    /// Optional owner callback. Every use is null-checked, so the view works without it.
    /// </summary>
    private ISoldierInfoView iSoldierInfoView;

    private PlayerSoldier soldier;
    private SoldierBase baseData;
    private SoldierModel model;

    /// <summary>
    /// Held between ReqSellSoldier and OnNetSoldierSell, because the response event does not carry
    /// the price or the IDs.
    /// </summary>
    private int priceTemp = 0;
    private List<int> sellSoldierIDTemp = new List<int>();

    void Awake()
    {
        // These net listeners must stay paired with the removals in OnDestroy, or a destroyed view
        // would still receive responses.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.lockSoldier", OnNetSoldierLock);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.sellSoldier", OnNetSoldierSell);

        lockTag.GetComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(OnLockTagClick);
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.lockSoldier", OnNetSoldierLock);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.sellSoldier", OnNetSoldierSell);
    }

    /// <summary>
    /// 显示帮助
    /// </summary>
    /// <param name="pSoldier"></param>
    /// <param name="soldierBase"></param>
    /// <param name="content"></param>
    public void ShowSoldierLvHelpInfo(PlayerSoldier pSoldier, SoldierBase soldierBase, string content)
    {
        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("SoldierLvHelp");
        GameObject obj = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        obj.GetComponent<SoldierLvHelp>().Show(pSoldier, soldierBase, content);
    }

    /// <summary>
    /// 显示帮助
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    public void ShowSoldierStarHelpInfo(SoldierBase soldierBase, string title, string content)
    {
        GameObject prefab = ManagerHelper.GetResManager().GetSharedGameObject("SoldierStarHelp");
        GameObject obj = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        obj.GetComponent<SoldierStarHelp>().Show(soldierBase, title, content);
    }

    /// <summary>
    /// Entry point for showing a soldier. The soldier must be set before UpdateSoldierInfo reads
    /// it.
    /// </summary>
    public void UpdateSoldier(PlayerSoldier pSoldier, ISoldierInfoView iSoldierInfoView)
    {
        soldier = pSoldier;
        this.iSoldierInfoView = iSoldierInfoView;
        UpdateSoldierInfo();
    }

    /// <summary>
    /// Replaces only the callback, without refreshing the display.
    /// </summary>
    public void SetInterface(ISoldierInfoView iSoldierInfoView)
    {
        this.iSoldierInfoView = iSoldierInfoView;
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="sell"></param>
    /// <param name="upgrade"></param>
    public void SetButtonsState(bool sell, bool upgrade, bool evolve)
    {
        // evolve toggles the evolve button and lock tag together. The grid is repositioned
        // after the toggles so the layout follows the new visibility.
        evolveButton.gameObject.SetActive(evolve);
        lockTag.gameObject.SetActive(evolve);
        sellButton.gameObject.SetActive(sell);
        upGradeButton.gameObject.SetActive(upgrade);

        buttonGrid.Reposition();
    }

    /// <summary>
    /// lock按钮点击
    /// </summary>
    /// <param name="go"></param>
    public void OnLockTagClick(GameObject go)
    {
        // locked == 1 means the soldier is locked, so the prompt offers to unlock it. Any other
        // value offers to lock it.
        string promptInfo = null;
        if (soldier.locked == 1)
        {
            promptInfo = "要将该角色变为可以贩售状态吗？";
        }
        else
        {
            promptInfo = "要将该角色变为不可贩售状态吗？";
        }

        // The request is sent only when the box returns true. The displayed state changes later,
        // in OnNetSoldierLock.
        UIMessageBox.ShowMessageBox(promptInfo, (bool result, string text) =>
        {
            if (result)
            {
				ReqUpdateLockState();
            }
        });
    }

    public void OnCloseButtonClick()
    {
        Close();
    }

    /// <summary>
    /// 进化按钮点击
    /// </summary>
    public void OnEvolveButtonClick()
    {
        // The soldier ID comes from shared scene data rather than the soldier field, so the two
        // can differ if the shared value is stale.
        int id = SceneShardData.GetInstance().GetInt("SoldierId");
        SoldierEvolveController.m_waitingEvolveSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(id);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.SoldierEvolve);
        // The popup is destroyed after the scene change is started.
        DestroyObject(gameObject);
    }

    /// <summary>
    /// 贩售按钮点击
    /// </summary>
    public void OnSellButtonClick()
    {
        // A nonzero mark blocks the sale before the lock check runs.
        if (soldier.mark != 0)
        {
            UIMessageBox.ShowMessageBox("请先将伙伴下阵！");
            return;
        }

        if (soldier.locked == 1)
        {
            UIMessageBox.ShowMessageBox("当前角色处于不可贩售状态！");
            return;
        }

        ShowSellTip();
    }

    /// <summary>
    /// 升级按钮点击
    /// </summary>
    public void OnUpgradeButtonClick()
    {
        // The upgrade mode is stored before the callback runs, so the callback can read which mode
        // was chosen. OnShengJieButtonClick differs only in the value it stores.
        PlayerDataManager.GetInstance().UpgradeIsNot.SetValue(UpgradeState.Upgrade);
        if (iSoldierInfoView != null)
        {
            iSoldierInfoView.UpgradeSoldier(soldier);
        }
        Close();
    }

    public void OnShengJieButtonClick()
    {
        PlayerDataManager.GetInstance().UpgradeIsNot.SetValue(UpgradeState.ShengJie);
        if (iSoldierInfoView != null)
        {
            iSoldierInfoView.UpgradeSoldier(soldier);
        }
        Close();
    }

    private void Close()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// 显示当前角色的信息
    /// </summary>
    private void UpdateSoldierInfo()
    {
        // With no soldier, every widget keeps its previous content.
        if (soldier == null)
        {
            Debug.Log("Solier is null!");
            return;
        }

        // Above 5 evolves, one star sprite replaces the grid. Its suffix is evolve minus 4, so
        // evolve 7 selects "Public_stars_03".
        if (soldier.evolve > 5)
        {
            starGrid.gameObject.SetActive(false);
            starTag.gameObject.SetActive(true);

            starTag.spriteName = "Public_stars_0" + (soldier.evolve - 4);
        }
        else
        {
            // star
            starGrid.gameObject.SetActive(true);
            starTag.gameObject.SetActive(false);
            for (int i = 0; i < starGrid.transform.childCount; ++i)
            {
                // Shows the first evolve stars. For example, evolve 3 activates children 0 to 2,
                // and the rest are hidden before Reposition.
                starGrid.transform.GetChild(i).gameObject.SetActive(i < soldier.evolve);
            }
            starGrid.Reposition();
        }

        baseData = soldier.GetBaseData();
        model = SQLiteDataManager.GetInstance().GetSoldierModelData(baseData.ModelId);

        prefix.text = baseData.Prefix;
        roleName.text = baseData.Name;
        roleImage.spriteName = PublicTools.GetSoldierHeadAllName(baseData.GetModelData().Skl, baseData.GetModelData().Grade);
        roleImage.MakePixelPerfect();
        description.text = model.Desc;

        // exp
        levelLabel.text = soldier.lv.ToString();
        maxLevelLabel.text = "/" + soldier.maxLv.ToString();
        int maxExp = SoldierCaculate.GetMaxExp(soldier.lv);
		// The integer division truncates to whole percent. With curExp 37 and maxExp 120, 3700 /
		// 120 gives 30, so the bar shows 0.3. A maxExp of 0 would throw DivideByZeroException.
		float expValue = (float)(soldier.curExp * 100 / maxExp) / 100;
        expBar.value = expValue;
        // Seven digits, as Unity's runtime prints a float (0.3f * 100f shows "30").
        expLabel.text = (expValue * 100f).ToString("G7") + "%";
        foodLabel.text = soldier.Food.ToString();

        // base
        typeLabel.text = PublicTools.GetSoldierTypeDescription(model.Type);
        atkLabel.text = soldier.Atk.ToString();
        hpLabel.text = soldier.HP.ToString();
        atksLabel.text = PublicTools.GetSoldierAtkSpeedDescription(model.AtkS);
        wsLabel.text = PublicTools.GetSoldierWalkSpeedDescription(model.WS);

        // other
        hStarLabel.text = baseData.MaxStar == -1 ? "?" : baseData.MaxStar.ToString();

        UpdateLockState();
        SetSoldierEvolveState();
    }

    private void SetSoldierEvolveState()
    {
        SoldierBase baseData = soldier.GetBaseData();
        // The max check comes first. So a soldier whose star is -1 while MaxStar is -1 shows
        // EvolveMax, not EvolveReady.
        if (soldier.star == baseData.MaxStar)
        {
            //  进化界面Max
            evolveButton.transform.FindChild("Normal").gameObject.SetActive(false);
            evolveButton.transform.FindChild("EvolveReady").gameObject.SetActive(false);
            evolveButton.transform.FindChild("EvolveMax").gameObject.SetActive(true);
        }
        else if (baseData.MaxStar == -1)
        {
            // 进化界面显示就绪
            evolveButton.transform.FindChild("Normal").gameObject.SetActive(false);
            evolveButton.transform.FindChild("EvolveReady").gameObject.SetActive(true);
            evolveButton.transform.FindChild("EvolveMax").gameObject.SetActive(false);
        }
        else
        {
            //进化界面显示正常
            evolveButton.transform.FindChild("Normal").gameObject.SetActive(true);
            evolveButton.transform.FindChild("EvolveReady").gameObject.SetActive(false);
            evolveButton.transform.FindChild("EvolveMax").gameObject.SetActive(false);
        }
    }

    private void ShowSellTip()
    {
        // The price is computed once, and the closure sends the same value that the tip displayed.
        int price = SoldierCaculate.CaculatePrice(soldier.lv, soldier.star);

        SoldierSellTip.Create("要贩售当前选择的角色吗？", price, (bool result) =>
        {
            if (result)
            {
                ReqSellSoldier(price);
            }
        });
    }

    /// <summary>
    /// 更新Lock按钮状态
    /// </summary>
    private void UpdateLockState()
    {
        if (soldier.locked == 1)
        {
            lockTag.spriteName = "Barrack_lock_03";
        }
        else
        {
            lockTag.spriteName = "Barrack_lock_04";
        }
    }

    /// <summary>
    /// 请求更新lock按钮状态
    /// </summary>
    private void ReqUpdateLockState()
    {
        // Only sends the request. The reply arrives through OnNetSoldierLock.
        NetManager.SoldierDataReq.SendRequestUpdateLockState(soldier.id);
    }

    /// <summary>
    /// 加锁返回回调
    /// </summary>
    /// <param name="ev"></param>
    private void OnNetSoldierLock(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        // ErrCode -1 means success. Any other value is shown as an error code.
        if (errCode != -1)
        {
            // 提示加锁失败
            UIMessageBox.ShowErrorCodeBox(errCode);
        }
        else
        {
            // SoldierDataReq.OnResponseUpdateLockState has already flipped soldier.locked; the
            // sprite shows the new state.
            UpdateLockState();

            if (iSoldierInfoView != null)
            {
                iSoldierInfoView.ChangeSoldierLockState(soldier);
            }
        }
    }

    /// <summary>
    /// 贩售返回回调
    /// </summary>
    /// <param name="ev"></param>
    private void OnNetSoldierSell(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        if (errCode != -1)
        {
            // 提示贩售失败
            UIMessageBox.ShowErrorCodeBox(errCode);
        }
        else
        {
            // 更新玩家金币数量
            PlayerDataManager.GetInstance().AddPlayerGold(priceTemp);

            // 移除士兵数据
            for (int i = 0; i < sellSoldierIDTemp.Count; i++)
            {
                PlayerDataManager.GetInstance().RemoveSoldier(sellSoldierIDTemp[i]);
            }

            if (iSoldierInfoView != null)
            {
                // The callback is notified before Close destroys this view. The success message
                // box is created after that.
                iSoldierInfoView.SellSoldier(soldier);
            }

            Close();

            // 提示成功
            UIMessageBox.ShowMessageBox("贩售成功！");
        }
    }

    /// <summary>
    /// 请求贩售角色
    /// </summary>
    /// <param name="price"></param>
    private void ReqSellSoldier(int price)
    {
        // Always a one-element list holding this soldier. It is stored in sellSoldierIDTemp so the
        // response handler can remove the same IDs.
        List<int> allSells = new List<int>();
        allSells.Add(soldier.id);

        sellSoldierIDTemp = allSells;
        priceTemp = price;

        NetManager.SoldierDataReq.SendRequestSellSoldiers(allSells);
    }
}
