/*
 * Shows the cards from a shop purchase one at a time. Start calls ShowResult, which hides both
 * panels, takes the item list from PlayerDataManager.CardShopData and shows the first item. Each
 * call to DisplayLotteryResult shows the head of the list in the soldier panel and removes it.
 * While items remain the Continue button stays visible; once the list is empty, Confirm replaces
 * Continue, and pressing Confirm destroys this object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CardShopResultController : MonoBehaviour
{
    public GameObject m_ContinueButton;
    public GameObject m_ConfirmButton;

    public GameObject m_SoldierInfoPanel;
    public GameObject m_EquipInfoPanel;

    public OpenEggEffect m_OpenEggAnim;

    public UISprite m_AgainCurrencyIcon;
    public UILabel m_AgainCurencyValue;

    private LotteryBaseDB m_LotteryData;


    private bool _enabledButton;

    private List<CommonItem> m_ItemList = new List<CommonItem>();

    void Awake()
    {

    }

	// Use this for initialization
	void Start () 
	{
	    ShowResult();
	}

    void ShowResult()
    {
        //显示结果
        m_ConfirmButton.SetActive(false);
        m_SoldierInfoPanel.SetActive(false);
        m_EquipInfoPanel.SetActive(false);
        m_ItemList.Clear();
        // m_ItemList now holds the purchase results, and DisplayLotteryResult removes each item
        // from it as the item is shown.
        m_ItemList = PlayerDataManager.GetInstance().CardShopData.Value;

        DisplayLotteryResult();
        _enabledButton = true;
    }

    void DisplaySoldierInfo(CommonItem item)
    {
        m_SoldierInfoPanel.SetActive(true);
        m_SoldierInfoPanel.GetComponent<LotterySoldierInfo>().RefreshInfo(item.KeyId);
    }

    void DisplayLotteryResult()
    {
        m_SoldierInfoPanel.SetActive(false);
        m_EquipInfoPanel.SetActive(false);

        // For example, with three items the first is shown and two remain, so Continue stays
        // visible; two Continue presses later the last item is shown and the count reaches 0.
        if (m_ItemList.Count > 0)
        {
            DisplaySoldierInfo(m_ItemList[0]);
            m_ItemList.RemoveAt(0);
            m_ContinueButton.SetActive(true);
        }

        // This is checked after the removal above, so showing the last item switches straight to
        // Confirm. An empty list at start shows no item and offers Confirm at once.
        if (m_ItemList.Count <= 0)
        {
            m_ContinueButton.SetActive(false);
            m_ConfirmButton.SetActive(true);
        }
    }

    public void OnConfirmButtonClick()
    {
        // _enabledButton only becomes true after ShowResult has shown the first item, so earlier
        // clicks do nothing.
        if (!_enabledButton)
        {
            return;
        }
        Destroy(gameObject);
    }

    public void OnAgainButtonClick()
    {
        LotteryController.LotteryCheck(m_LotteryData);
    }

    public void OnContinueButtonClick()
    {
        if (!_enabledButton)
        {
            return;
        }
        DisplayLotteryResult();
    }

    public void OnJumpOverButtonClick()
    {

    }
}
