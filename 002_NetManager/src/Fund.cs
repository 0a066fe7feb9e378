/*
 * Drives the fund purchase panel and its level-reward rows. Each OnEnable loads the reward table
 * from SQLite, rebuilds one LevelReward row per entry under m_Grid, and shows the bought or
 * unbought state from the player's fund flag. Buying sends a local SDK_BUY event. The
 * SDK_BUY_SUCCESS reply flips the panel and emits a local buyFund success, which this panel and
 * any other buyFund listener then handle. A reward claim starts in a LevelReward row, which
 * records the level in fundLevel and calls RequestGetLvReward; the getFundReward reply then stamps
 * the matching row.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fund : MonoBehaviour
{
    public UIGrid m_Grid;
    public GameObject m_buyButton;
    public GameObject m_fundState;

    private List<FundReward> m_fundRewardList = null;
    /// <summary>
    /// Set in Awake to the most recently awakened Fund; LevelReward rows reach the panel through
    /// it.
    /// </summary>
    public static Fund Instance;
    public int fundLevel;
    
    /// <summary>
    /// Set by RequestGetLvReward and read when the getFundReward reply arrives. Being static, the
    /// values are shared by every Fund object, so a request made through one object is seen by the
    /// handler on another.
    /// </summary>
    private static int m_lvDiamond = 0;
    private static int m_lvPType = 0;

    /// <summary>
    /// Rows in table order, filled by CreateLvReward and searched by OnNetGetLvReward.
    /// </summary>
    List<LevelReward> listR = new List<LevelReward>();

    void Awake()
    {
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.buyFund", OnNetBuyFund);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.getFundReward", OnNetGetLvReward);
        Instance = this;
        // The custom listener is kept because it can only be removed through this object; net
        // listeners are removed by callback.
        _listener = EventDispatcher.GetInstance().RegisterCustomEventListener(EventDefine.SDK_BUY_SUCCESS, this.OnSDKBuySuccessHandler);
    }
    EventListener _listener = null;
    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.buyFund", OnNetBuyFund);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.getFundReward", OnNetGetLvReward);
        EventDispatcher.GetInstance().UnRegisterCustomEventListener(_listener);
    }

    void OnEnable()
    {
        // The table is loaded before the rows are built from it; RequestPlayerFundData only reads
        // cached player data and sends nothing.
        m_fundRewardList = SQLiteDataManager.GetInstance().GetFundRewardInfo();
        CreateLvReward();
        RequestPlayerFundData();
    }

    private void RequestPlayerFundData()
    {
        FundData _fundData = PlayerDataManager.GetInstance().fundData;
        // A flag of 1 means bought; any other value shows the buy button.
        SetFundState(_fundData.flag == 1 ? true : false);
    }

    private void OnNetPlayerFundData(EventCustom ec)
    {
        int iResult = ec.GetInt("ErrCode");
        if (iResult != (int)eErrorCode.SUCCESS)
        {
            UIMessageBox.ShowErrorCodeBox(iResult);
            return;
        }
    }


    public void RequestGetLvReward(int pType, int level)
    {
        // The amount is looked up now so the success box can show it; no matching row gives 0.
        m_lvDiamond = GetRewardByLevel(pType, level);
        m_lvPType = pType;
        NetManager.ActivityDataReq.SendRequestGetFundLvReward(pType, level);
    }

    private void OnNetGetLvReward(EventCustom ec)
    {
        int iResult = ec.GetInt("ErrCode");
        if (iResult != (int)eErrorCode.SUCCESS)
        {
            UIMessageBox.ShowErrorCodeBox(iResult);
            return;
        }

        UIMessageBox.ShowInfoBox(Localization.Format("Activity_GetLvReward", m_lvDiamond));
        m_lvDiamond = 0;

        // Stamps the row whose Level equals fundLevel, which LevelReward set before the request,
        // and whose PType is the one claimed.
        for (int i = 0; i < listR.Count; i++)
        {
            if (listR[i].m_fundReward.Level == fundLevel && listR[i].m_fundReward.PType == m_lvPType)
            {
                listR[i].m_GetButton.gameObject.SetActive(false);
                listR[i].m_GettedStamp.gameObject.SetActive(true);
                return;
            }
        }
    }

    private void RequestBuyFund()
    {
        // 不判断钻石
        int iDiamondValue = ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond;
        int iNeedValue = 100;

        // The purchase is handed off as a local SDK_BUY event with type 2 and price 100;
        // completion comes back as SDK_BUY_SUCCESS.
        EventCustom ec = new EventCustom(EventDefine.SDK_BUY);
        ec.SetInt("type", 2);
        ec.SetInt("price", iNeedValue);

        EventDispatcher.GetInstance().DispatchEvent(ec);
    }
    /// <summary>
    /// Flips the UI right away, then sends a local buyFund success. Every buyFund listener,
    /// including this panel's OnNetBuyFund, then runs. A hidden panel (another tab bought) ignores it.
    /// </summary>
    private void OnSDKBuySuccessHandler(EventCustom ev)
    {
        if (!gameObject.activeInHierarchy) return;
        SetFundState(true);
        EventHelper.OnRespone("connector.shopHandler.buyFund", (int)eErrorCode.SUCCESS);
    }

    private void OnNetBuyFund(EventCustom ec)
    {
        int iResult = ec.GetInt("ErrCode");
        if (iResult != (int)eErrorCode.SUCCESS)
        {
            UIMessageBox.ShowErrorCodeBox(iResult);
            return;
        }
        // This also runs for the local success sent by OnSDKBuySuccessHandler; SetFundState then
        // sets the same flags a second time, which changes nothing.
        UIMessageBox.ShowInfoBox("@Activity_BuyFund_success");
        SetFundState(true);
    }

    private void CreateLvReward()
    {
        listR.Clear();
        // Destroy takes effect at the end of the frame, so childCount and the child indexes stay
        // fixed during this loop, and the old rows are still present at the first Reposition.
        for (int index = 0; index < m_Grid.transform.childCount; index++)
        {
            Destroy(m_Grid.transform.GetChild(index).gameObject);
        }
        m_Grid.Reposition();

        // With a null table the grid gets no new rows.
        if (m_fundRewardList != null)
        {
            for (int index = 0;index < m_fundRewardList.Count; index++)
            {
                listR.Add(ActivityController.CreateLevelReward(m_Grid.gameObject, m_fundRewardList[index]));
            }
            m_Grid.enabled = true;
            m_Grid.Reposition();
        }
    }

    private int GetRewardByLevel(int pType, int level)
    {
        // Reloads the table and replaces m_fundRewardList; the first row matching both PType and
        // level gives its ItemNum. For example, PType 1 and level 10 matching a row with ItemNum
        // 50 returns 50.
        m_fundRewardList = SQLiteDataManager.GetInstance().GetFundRewardInfo();
        for (int index = 0; index < m_fundRewardList.Count; index++)
        {
            if (m_fundRewardList[index].PType == pType && m_fundRewardList[index].Level == level)
            {
                return m_fundRewardList[index].ItemNum;
            }
        }
        return 0;
    }

    private void SetFundState(bool isBuy)
    {
        if (isBuy)
        {
            m_buyButton.SetActive(false);
            m_fundState.SetActive(true);
        }
        else
        {
            m_buyButton.SetActive(true);
            m_fundState.SetActive(false);
        }
    }

    public void OnBuyButtonClick()
    {
        RequestBuyFund();
    }

    public void OnCloseButtonClick()
    {
        // Destroying the object runs OnDestroy, which removes this panel's three listeners.
        Destroy(gameObject);
    }
}
