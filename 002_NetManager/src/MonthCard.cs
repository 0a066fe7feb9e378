/*
 * Shows the month-card panel: a buy button when no days are left, otherwise the remaining-days
 * text. Buying dispatches SDK_BUY. Success arrives either on the buyMonthCard net route or as the
 * SDK success event, and both paths show m_remainDays. Child nodes are found under Board/Main in
 * Awake, and the state is read from PlayerInfo each time the panel is enabled.
 */
using UnityEngine;
using System;

public class MonthCard : MonoBehaviour {

    /// <summary>
    /// Fixed count shown after a purchase; nothing in this class changes it.
    /// </summary>
    private int m_remainDays = 30;

    private GameObject m_buyButton;

    private Transform m_mCardState;

    private EventListener _listener;

    void Awake()
    {
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.buyMonthCard", OnNetBuyMonthCard);
        m_buyButton = transform.FindChild("Board").FindChild("Main").FindChild("BuyButton").gameObject;
        m_mCardState = transform.FindChild("Board").FindChild("Main").FindChild("MonthCardState");

        _listener = EventDispatcher.GetInstance().RegisterCustomEventListener(EventDefine.SDK_BUY_SUCCESS,OnSDKBuySuccessHandler);

    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.buyMonthCard", OnNetBuyMonthCard);
        EventDispatcher.GetInstance().UnRegisterCustomEventListener(_listener);
    }

    void OnEnable()
    {
        ReqPlayerMonthCardData();
    }

    void ReqPlayerMonthCardData()
    {
        // Reads the days straight from PlayerInfo without sending a request. PlayerInfo must exist
        // when the panel is enabled, because it is used without a null check.
        SetMonthCardState(ManagerHelper.GetGameDataManager().GetPlayerInfo().MonthCard);
    }

    void ReqBuyMonthCard()
    {
        EventCustom e = new EventCustom(EventDefine.SDK_BUY);
        e.SetInt("type", 3);
        EventDispatcher.GetInstance().DispatchEvent(e);
    }

    void OnNetBuyMonthCard(EventCustom ec)
    {
        Int32 errorCode = ec.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        UIMessageBox.ShowInfoBox("@Activity_MonthCard_buy_success");
        SetMonthCardState(m_remainDays);
    }


    public void OnBuyButtonClick()
    {
        ReqBuyMonthCard();
    }

    void SetMonthCardState(int rDays)
    {
        // Zero shows the buy button. Any other value, negative included, shows the state node with
        // the day count.
        if (rDays == 0)
        {
            if (m_buyButton != null)
            {
                m_buyButton.SetActive(true);
            }
            if (m_mCardState != null)
            {
                m_mCardState.gameObject.SetActive(false);
            }
        }
        else
        {
            if (m_buyButton != null)
            {
                m_buyButton.SetActive(false);
            }
            if (m_mCardState != null)
            {
                m_mCardState.gameObject.SetActive(true);
                m_mCardState.FindChild("Desc").GetComponent<UILabel>().text = Localization.Format("Activity_MonthCard_left_info", rDays);
            }
        }
    }

    public void OnCloseButtonClick()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// After an SDK success, update the view and then replay the server route with -1, so
    /// OnNetBuyMonthCard also runs its success path. A hidden card (another tab bought) ignores it.
    /// </summary>
    void OnSDKBuySuccessHandler(EventCustom ev)
    {
        if (!gameObject.activeInHierarchy) return;
        SetMonthCardState(m_remainDays);
        EventHelper.OnRespone("connector.shopHandler.buyMonthCard", -1);
    }
}
