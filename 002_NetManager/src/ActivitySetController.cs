/*
 * Runs a three-tab activity window in which m_UIspriteList and m_activitySetPanel are paired by
 * index: 0 for the month card, 1 for the fund and 2 for VIP. Each button click highlights its tab
 * sprite. Only when that tab's panel is closed does the click hide the other panels and show it.
 * OnEnable always reopens tab 0. A buyFund reply with ErrCode -1 triggers a fund-data request, and
 * any other code shows an error box. CloseSelf refreshes the lobby news before hiding the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivitySetController : MonoBehaviour
{
    /// <summary>
    /// Both lists need at least three entries, since the handlers index 0 through 2 directly.
    /// </summary>
    public List<UISprite> m_UIspriteList;
    public List<GameObject> m_activitySetPanel;

    public  ActivitySetController()
    {

    }


    void Awake()
    {
        // Same name Fund listens on. Each OnDestroy removes only its own listener.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.buyFund", OnNetBuyFund);
    }

    // Use this for initialization
    void Start ()
    {
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.buyFund", OnNetBuyFund);

    }

    void OnEnable()
    {
        // Each time the window opens it resets to the month-card tab, whatever tab was open when
        // it was hidden.
        SpriteBackStateChange(m_UIspriteList[0]);
        OnMonthCardButtonClick();
    }
	
	void SpriteBackStateChange (UISprite sp)
    {
        for (int i = 0; i < m_UIspriteList.Count; i++)
        {
            // Entries are matched by hash code, so sp must be one of the list's own sprites; it
            // gets Activity_Key2 and every other sprite gets Activity_Key1.
            if (m_UIspriteList[i].GetHashCode() == sp.GetHashCode())
            {
                m_UIspriteList[i].spriteName = "Activity_Key2";
            }
            else
            {
                m_UIspriteList[i].spriteName = "Activity_Key1";
            }
        }
    }

    /// <summary>
    /// Deactivates every panel, then reactivates the one matching panel.
    /// </summary>
    void GameObjectPanelStateChange(GameObject panel )
    {
        for (int i = 0; i < m_activitySetPanel.Count; i++)
        {
            m_activitySetPanel[i].SetActive(false);
            if (m_activitySetPanel[i].GetHashCode() == panel.GetHashCode())
            {
                m_activitySetPanel[i].SetActive(true);
            }
        }
    }

    public void OnMonthCardButtonClick()
    {
        SpriteBackStateChange(m_UIspriteList[0]);
        // The check skips a repeat click on the open tab, so that panel is not switched off and on
        // again.
        if (!m_activitySetPanel[0].activeSelf)
        {
            m_activitySetPanel[1].SetActive(false);
            m_activitySetPanel[2].SetActive(false);
            GameObjectPanelStateChange(m_activitySetPanel[0]);
        }
    }

    public void OnFundButtonClick()
    {
        SpriteBackStateChange(m_UIspriteList[1]);
        if (!m_activitySetPanel[1].activeSelf)
        {
            m_activitySetPanel[0].SetActive(false);
            m_activitySetPanel[2].SetActive(false);
            GameObjectPanelStateChange(m_activitySetPanel[1]);
        }
    }

    void OnNetBuyFund(EventCustom ec)
    {
        int iResult = ec.GetInt("ErrCode");
        // Only ErrCode -1 counts as success here; any other value, including a missing code that
        // reads as 0, shows the error box.
        if (iResult != -1)
        {
            UIMessageBox.ShowErrorCodeBox(iResult);
            return;
        }

        NetManager.ActivityDataReq.SendRequestGetFundData();
    }

    void OnNetGetState(EventCustom ec)
    {
        int iResult = ec.GetInt("ErrCode");
        if (iResult != (int)eErrorCode.SUCCESS)
            return; 
    }

    public void OnVIPButtonClick()
    {
        Debug.Log("会员");
        SpriteBackStateChange(m_UIspriteList[2]);
        if (!m_activitySetPanel[2].activeSelf)
        {
            m_activitySetPanel[0].SetActive(false);
            m_activitySetPanel[1].SetActive(false);
            GameObjectPanelStateChange(m_activitySetPanel[2]);
        }
    }


    public void CloseSelf()
    {
        // News is refreshed before the window is hidden; hiding does not destroy it, so its
        // buyFund listener stays registered.
        LobbyController.instince.UpdateNews();
        gameObject.SetActive(false);
    }
      void  DisEnable()
    {
        Debug.LogError("DisEnable");
    }
}
