/*
 * Builds the sale confirm box from the SellTipView prefab under the shared public object, fills in
 * the question and price, and keeps the callback; confirm reports true and cancel reports false,
 * then the box destroys itself.
 */
using UnityEngine;
using System;

/// <summary>The confirm box of a soldier sale: the question and the price; the answer goes to the callback.</summary>
public class SoldierSellTip : MonoBehaviour
{
    public UILabel contentLabel;
    public UILabel priceLabel;
    private Action<bool> m_EventCallback;

    public static SoldierSellTip Create(string content, int price, Action<bool> eventCallback)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("SellTipView");
        GameObject obj = PublicTools.NewGameObject(prefab, Vector3.zero, PublicGameObject.publicGameObj);
        SoldierSellTip tip = obj.GetComponent<SoldierSellTip>();
        tip.contentLabel.text = content;
        tip.priceLabel.text = price.ToString();
        // May be null; the buttons then only close the box without reporting an answer.
        tip.m_EventCallback = eventCallback;
        return tip;
    }

    public void OnConfirmButtonClick()
    {
        if (m_EventCallback != null)
        {
            m_EventCallback(true);
        }
        // The box is removed after the answer in both handlers, so each shown box closes on its
        // first choice.
        Destroy(gameObject);
    }

    public void OnCancelButtonClick()
    {
        if (m_EventCallback != null)
        {
            m_EventCallback(false);
        }
        Destroy(gameObject);
    }
}
