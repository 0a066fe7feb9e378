/*
 * Waits for the reply to a limited-time shop purchase. On success it reads
 * PlayerDataManager.CardShopData and opens the "CardShop"/"CardShopResult" control, unless any
 * item in that list has Type 13, in which case nothing is opened. Any error code is shown in a
 * message box instead.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CardShopController : MonoBehaviour
{

	// Use this for initialization
	void Awake () 
	{
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.buyLimitTimeShop", OnNetCardShopResult);
	}
    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.buyLimitTimeShop", OnNetCardShopResult);
    }

    void OnNetCardShopResult(EventCustom ev)
    {
        // An ErrCode of -1 means success; any other value only shows an error box.
        int _errCode = ev.GetInt("ErrCode");
        if (_errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(_errCode);
            return;
        }
        List<CommonItem> _items = PlayerDataManager.GetInstance().CardShopData.Value;
        for (int i = 0; i < _items.Count; i++)
        {
            // A single item of Type 13 is enough to stop the result control from opening.
            if (_items[i].Type == 13)
            {
                return;
            }
        }
        ShowCompoundResult();
    }

    void ShowCompoundEffect()
    {

    }

    void ShowCompoundResult()
    {
       ManagerHelper.GetControlManager().CreateCtrl(new object[] { "CardShop", "CardShopResult" });
       
    }
}
