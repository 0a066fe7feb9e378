using UnityEngine;

/// <summary>A row of the arena fight records: when it was fought, and the revenge button.</summary>
public class ArenaRecordInfo : MonoBehaviour
{
    public UILabel m_TimeLabel;
    public GameObject m_RevengeButton;
    private ArenaRecordData m_Data;

    void Awake()
    {
        UIEventListener.Get(m_RevengeButton).onClick = OnClickRevenge;
    }

    public void setEveryInfo(ArenaRecordData data)
    {
        m_Data = data;
        m_TimeLabel.text = LuaFramework.LuaHelper.DateToString(data.Time);
    }

    void OnClickRevenge(GameObject obj)
    {
        NetManager.PVPDataReq.SendRequestPvpRevenge(m_Data.Id);
    }
}
