/*
 * Runs the countdown for the discount recharge offer. Awake listens for Activity events and
 * publishes this object as the static Instance. SetData switches to the discount layout when the
 * type is 2 and records the offer end time and the current server time. Update recomputes the text
 * whenever the server time changes. The first time the end has passed, it sends the "Recharge"
 * activity, and an Activity event named "Recharge" hides this object.
 */
using UnityEngine;


public class RechargeShowController : MonoBehaviour {

	public GameObject m_FristCharge;
	public GameObject m_DisCount;
	public UILabel m_text;

    public static RechargeShowController Instance = null;

	private long m_currentTime;
	private long currentTime;
	private bool isNotShowTime;
	private bool isNotFirst;

    private EventListener m_Listener;

	void OnDestroy()
    {
        EventDispatcher.GetInstance().RemoveEventListener(m_Listener);
    }

    void Awake()
    {
        m_Listener = EventDispatcher.GetInstance().RegisterCustomEventListener(EventDefine.Activity, OnRechargeEvent);
        Instance = this;
    }

	public void SetData(ReChargeDB rd)
	{
		//直购类型 1首次充值 2：折扣
		if(rd.Type == 2)
		{
			m_FristCharge.SetActive(false);
			m_DisCount.SetActive(true);

			// Update runs the countdown only once this flag is true, which SetData sets only for
			// type 2.
			isNotShowTime = true;

		}

		m_currentTime = PlayerDataManager.GetInstance().ReChargeData.Value.EndTime;


		//本地服务器现在的时间线
		currentTime = PlayerDataManager.GetInstance().GetServerCurrentTime();

	}

	private void Update () {

		if(isNotShowTime == false)
		{
			return;
		}

		if(currentTime != PlayerDataManager.GetInstance().GetServerCurrentTime())
		{
			currentTime = PlayerDataManager.GetInstance().GetServerCurrentTime();
			FixTime();
		}

	}

	private void FixTime()
	{
		// Seconds left until the end time; e.g. 90061 gives 1 day, 1 hour and 1 minute, shown as
		// 25 hours and 1 minute.
		long temp = (m_currentTime - currentTime);

		//判斷当前时间 大于 传过来的时间
		if(temp < 0 && isNotFirst == false)
		{
			// isNotFirst makes the "Recharge" send happen once per instance.
			isNotFirst = true;
			DataChangeSystem.SetSendActivity("Recharge");
		}

		System.TimeSpan ts = System.TimeSpan.FromSeconds(temp);

		int toolDay = ts.Days;
		int toolHours = ts.Hours;
		int toolMinutes = ts.Minutes;

		int totalHours = toolDay * 24 + toolHours;
		m_text.text = System.Convert.ToString(totalHours) + "时" + System.Convert.ToString(toolMinutes) + "分";
	}


    private void OnRechargeEvent(EventCustom ev)
    {
        string eName = ev.GetString("EventName");
        if (eName == "Recharge")
        {
            this.gameObject.SetActive(false);
        }
    }

}
