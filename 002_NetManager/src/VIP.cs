/*
 * Shows the VIP panel: a buy view when no VIP time remains, otherwise the remaining time. Buying
 * checks for 200 diamonds locally and sends the request. A successful buyVIP reply deducts the
 * same 200 locally, redraws the panel and dispatches REFRESH_MONEY.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VIP : MonoBehaviour {

    /// <summary>
    /// Needs at least two entries: index 0 is the buy view, and index 1 is the active view with an
    /// ActivityDesc label.
    /// </summary>
    public List<Transform> m_transforms;

    void Awake()
    {
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.buyVIP", OnNetBuyVIP);        
    }

    void OnEnable()
    {
        SetVIPState(PlayerDataManager.GetInstance().getVipOverplus());
    }

    void ReqBuyVIP()
    {
        int ownedDiamond = ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond;
        int vipPrice = 200;
        if (ownedDiamond >= vipPrice)
        {
            NetManager.ActivityDataReq.SendRequestBuyVIP();
        }
        else
        {
            UIMessageBox.ShowInfoBox("@warn_money_diamonds");
        }
    }


    void OnNetBuyVIP(EventCustom ec)
    {
        Int32 errorCode = ec.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
      
        int lastTime = PlayerDataManager.GetInstance().getVipOverplus();
        // The client deducts the price itself, so this amount must stay equal to vipPrice in
        // ReqBuyVIP.
        PlayerDataManager.GetInstance().AddPlayerDiamond(-200);
        SetVIPState(lastTime);
        UIMessageBox.ShowInfoBox("@Activity_VIP_buy_success");
        EventCustom e = new EventCustom(EventDefine.REFRESH_MONEY);
        EventDispatcher.GetInstance().DispatchEvent(e);

    }

    void SetVIPState(int remainTime)
    {
        string timeRemain = CalcRemainTime(remainTime);
        UnityEngine.Debug.Log("SetVIPState: " + remainTime);
        // Zero or negative time shows the buy view.
        if (remainTime > 0)
        {
            m_transforms[0].gameObject.SetActive(false);
            m_transforms[1].gameObject.SetActive(true);
            m_transforms[1].FindChild("ActivityDesc").GetComponent<UILabel>().text = Localization.Format("Activity_VIP_left_info", timeRemain);
        }
        else
        {
            m_transforms[0].gameObject.SetActive(true);
            m_transforms[1].gameObject.SetActive(false);
        }
    }


    string CalcRemainTime(int sec)
    {
        string ret = string.Empty;
        int oneDay = 24 * 3600;
        // A day or more shows whole days only, so 90000 seconds gives 1. Less splits into hours,
        // minutes and seconds, so 3725 gives 1, 2 and 5.
        if (sec >= oneDay)
        {
            ret = Localization.Format("time_format1", sec / oneDay);
        }
        else
        {

            int h = sec / 3600;
            int m = (sec - h * 3600) / 60;
            int s = (sec - h * 3600 - m * 60);
            ret = Localization.Format("time_format2", h, m, s);
        }
        return ret;
    }


    public void OnBuyButtonClick()
    {
        ReqBuyVIP();
    }

    /// <summary>
    /// Sends the same purchase request as the buy button.
    /// </summary>
    public void OnRechargeButtonClick()
    {
        ReqBuyVIP();
    }

    public void OnCloseButtonClick()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.buyVIP", OnNetBuyVIP);
    }
}
