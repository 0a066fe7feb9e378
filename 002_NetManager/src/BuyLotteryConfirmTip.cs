/*
 * Shows a purchase confirmation for one lottery entry and reports the player's choice. Create
 * instantiates the "BuyLotteryTipView" prefab under the shared public parent and calls Init. Init
 * fills in the name, cost and currency icon and stores the callback. Either button then invokes
 * the callback with true or false and destroys the dialog.
 */
using UnityEngine;

public class BuyLotteryConfirmTip : MonoBehaviour {

	public UILabel contentLabel;
	public UILabel priceLabel;
	
	public UISprite sprite;

	System.Action<bool> m_EventCallback;
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update () {
	
	}

	public static BuyLotteryConfirmTip Create(LotteryBaseDB data, System.Action<bool> eventCallback)
	{
		GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("BuyLotteryTipView");
		Debug.Log("BuyLotteryTipView:"+prefab);
		GameObject CreateObj = PublicTools.NewGameObject (prefab, Vector3.zero,PublicGameObject.publicGameObj);
		BuyLotteryConfirmTip buyLotteryConfirmTip = CreateObj.GetComponent<BuyLotteryConfirmTip> ();
		buyLotteryConfirmTip.Init(data, eventCallback);
		return buyLotteryConfirmTip;
	}

	public void Init(LotteryBaseDB data, System.Action<bool> eventCallback) 
	{
		contentLabel.text ="确定要购买" + data.Name +"吗?";
		priceLabel.text = data.Cost.ToString ();
		sprite.spriteName = GetLotteryCost (data.CostType);
		sprite.MakePixelPerfect ();
		// The scale is set after MakePixelPerfect, so it is applied to the size that call
		// produces.
		sprite.transform.localScale = new Vector3(0.5f,0.5f,1);

		m_EventCallback = eventCallback;
	}

	public void OnConfirmButtonClick() 
	{
		// The callback is optional; when it is null the dialog simply closes.
		if (m_EventCallback!=null) 
		{
			m_EventCallback(true);
		}
		Destroy(this.gameObject);
	}

	public void OnCancelButtonClick() 
	{
		if (m_EventCallback!=null) 
		{
			m_EventCallback(false);
		}
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Cost types 4 and 3 each have their own sprite, and every other value, including 2, falls
	/// back to "MailReward_2". LotteryResultController also uses this for the "draw again" price.
	/// </summary>
	public static string GetLotteryCost(int costType) 
	{
		if (costType == 4) 
		{
			return "MailReward_4";
		}
		else if (costType == 3) 
		{
			return "MailReward_3";
		}
		else 
		{
			return "MailReward_2";
		}
	}

}
