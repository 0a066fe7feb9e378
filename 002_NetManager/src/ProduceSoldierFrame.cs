using UnityEngine;
using Fight;

/// <summary>
/// A barrack button of the fight HUD: it shows the soldier of its slot (m_Index, 0 to 4) in the
/// team in use and sends that soldier out when there is food for it.
/// </summary>
public class ProduceSoldierFrame : MonoBehaviour
{
    public int m_Index;
    public UISprite m_HeadSprite;
    public UILabel m_FoodLabel;
    public BuffSystem m_ABuffSystem = new BuffSystem();
    private bool m_UseATeam = true;

    /// <summary>The slot in LocalPlayer's soldier list: team B slots come after the five of team A.</summary>
    public int GetSoldierIndex()
    {
        return m_UseATeam ? m_Index : m_Index + 5;
    }

    public void ChangePlayerSoldier(bool useATeam)
    {
        m_UseATeam = useATeam;
        BattleSoldier soldier = LocalPlayer.Instance.GetBattleSoldier(GetSoldierIndex());
        gameObject.SetActive(soldier != null);
        if (soldier != null)
        {
            SoldierModel model = soldier.Soldier.GetModelData();
            m_HeadSprite.spriteName = PublicTools.GetSoldierHeadAllName(model.Skl, model.Grade);
            m_FoodLabel.text = ((int)soldier.Food).ToString();
        }
    }

    public bool IsCanBornSoldier()
    {
        BattleSoldier soldier = LocalPlayer.Instance.GetBattleSoldier(GetSoldierIndex());
        return soldier != null && LocalPlayer.Instance.Food >= soldier.Food;
    }

    public void AddSolider()
    {
        BattleSoldier soldier = LocalPlayer.Instance.GetBattleSoldier(GetSoldierIndex());
        LocalPlayer.Instance.Food -= soldier.Food;
        LocalPlayer.Instance.CreateSoldier(soldier, TrackLine.NONE);
    }
}
