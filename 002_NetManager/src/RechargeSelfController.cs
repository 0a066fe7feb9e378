/*
 * Shows the recharge offer for the player's current recharge record. Awake reads the network
 * recharge data, loads its ReChargeDB row and reward rows by RecId and subscribes to SDK purchase
 * success. Start picks the first-charge or discount layout and fills in the prices and multiplier
 * digits. The charge button dispatches an SDK_BUY event with the current price. On success it
 * hides the lobby recharge entry, destroys this panel and reports the shop recharge response.
 * While the discount layout is active, the countdown text is copied each frame from
 * RechargeShowController.Instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class RechargeSelfController : MonoBehaviour {

	public NetReChargeData m_NetCharge;
	public ReChargeDB m_ReCharge;
	public List<ReChargeRewardDB> m_Reward;

	public GameObject m_FristObj;
	public GameObject m_DisObj;

	public UILabel m_LeftLabel;
	public UILabel m_RightLabel;
	public UILabel m_TimeLabel;


	public GameObject m_percentObj;
	public Transform m_tranNode;
	public RechargeScrollWarpController m_rechargeScrollWrap;
    private EventListener _listener;

	void Awake()
	{
		m_NetCharge = PlayerDataManager.GetInstance().ReChargeData.Value;
        
		m_ReCharge = SQLiteDataManager.GetInstance().GetReChargeData(m_NetCharge.RecId);


		m_Reward = SQLiteDataManager.GetInstance().GetReChargeRewardData(m_NetCharge.RecId);
        // Paired with the unregister call in OnDestroy, which runs when CloseRecharge destroys the
        // panel.
        _listener = EventDispatcher.GetInstance().RegisterCustomEventListener(EventDefine.SDK_BUY_SUCCESS, OnSDKBuySuccessHandler);
	}

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterCustomEventListener(_listener);
    }

	// Use this for initialization
	void Start () {

		//直购类型 1首次充值 2：折扣
		if(m_ReCharge.Type == 1)
		{
			m_FristObj.SetActive(true);
			m_DisObj.SetActive(false);
		}
		else
		{
			m_DisObj.SetActive(true);
			m_FristObj.SetActive(false);
		}


		m_LeftLabel.text = "" + m_ReCharge.OrigPrice;
		m_RightLabel.text = "" + m_ReCharge.CurrPrice;

		NumDealWith(m_ReCharge.Multiple);


    }

	/// <summary>
	/// Each digit of num sets one child sprite of m_tranNode to "Fund_shuzi_" plus that digit, for
	/// a layout of four digits. The percent sign moves left 50 per missing digit; e.g. 25 fills two
	/// children and shifts it 100 left. Children past the digit count keep whatever state they had.
	/// </summary>
	private void NumDealWith(int num)
	{
		string str = num.ToString();

		int maxNum = 4;
		for(int i = 0 ;i < str.Length; i ++)
		{
			m_tranNode.GetChild(i).GetComponent<UISprite>().spriteName = "Fund_shuzi_" + str[i];
			m_tranNode.GetChild(i).gameObject.SetActive(true);
		}

		m_percentObj.transform.localPosition -= new Vector3((maxNum - str.Length) * 50, 0, 0);


	}

	private void Update(){

		if(m_DisObj.activeSelf)
		{
			// Reads the countdown text kept by RechargeShowController, so that controller's
			// Instance must already exist.
			m_TimeLabel.text = RechargeShowController.Instance.m_text.text;
		}
    }

	public void CloseRecharge(){
        
		Destroy(this.gameObject);
	}

    public void OnClickChargeButton()
    {
        EventCustom evSDKBuy = new EventCustom(EventDefine.SDK_BUY);
        evSDKBuy.SetInt("type", (int)BLA_BUY_TYPE.RECHARGE);
        evSDKBuy.SetInt("price", m_ReCharge.CurrPrice);
        EventDispatcher.GetInstance().DispatchEvent(evSDKBuy);
    }
    private void OnSDKBuySuccessHandler(EventCustom ev)
    {
        LobbyController.instince.m_ReCharge.SetActive(false);
        CloseRecharge();
        EventHelper.OnRespone("connector.shopHandler.recharge", -1);
    }

}
