using UnityEngine;

namespace Fight
{
    /// <summary>
    /// The player's active tower skill: it plays skill SKILL_ID of the skill table, then cools
    /// down for that skill's CD (clearing the CD makes it ready again). Each use counts towards
    /// FightData.SkillUseNum.
    /// </summary>
    public class TowerSkill
    {
        public const int SKILL_ID = 101;
        private float m_ReadyTime = 0.0f;

        public bool CanUseSkill
        {
            get { return Time.time >= m_ReadyTime; }
        }

        public void UseSkill()
        {
            PropSkill skill = SkillManager.Instance.PlaySkill(Camp.Friend, SKILL_ID);
            m_ReadyTime = Time.time + (float)skill.CD;
            FightData.GetInstance().SkillUseNum++;
        }

        public void ClearCD()
        {
            m_ReadyTime = 0.0f;
        }
    }
}
