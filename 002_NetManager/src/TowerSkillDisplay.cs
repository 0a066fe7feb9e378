using UnityEngine;
using Fight;

/// <summary>The tower skill button of the fight HUD: its mask shows while the skill cools down.</summary>
public class TowerSkillDisplay : MonoBehaviour
{
    public GameObject m_CDMask;

    void Update()
    {
        m_CDMask.SetActive(!LocalPlayer.Instance.TowerSkill.CanUseSkill);
    }
}
