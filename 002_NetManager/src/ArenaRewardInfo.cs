using UnityEngine;

/// <summary>
/// A row of the arena rank rewards: m_Button claims it; once the claim is answered ArenaController
/// swaps it for m_ButtonRec (received), on the row kept as its m_RewardTemp.
/// </summary>
public class ArenaRewardInfo : MonoBehaviour
{
    public GameObject m_Button;
    public GameObject m_ButtonRec;
    private ArenaRewardData m_Data;

    void Awake()
    {
        UIEventListener.Get(m_Button).onClick = OnClickGet;
    }

    public void setEveryInfo(ArenaRewardData data)
    {
        m_Data = data;
        m_Button.SetActive(true);
        m_ButtonRec.SetActive(false);
    }

    void OnClickGet(GameObject obj)
    {
        ArenaController.instance.m_RewardTemp = this;
        NetManager.PVPDataReq.SendRequestPvpRecReward(m_Data.Id);
    }
}
