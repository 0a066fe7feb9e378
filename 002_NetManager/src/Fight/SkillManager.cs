using UnityEngine;

namespace Fight
{
    /// <summary>Plays skills for a side of the fight.</summary>
    public class SkillManager
    {
        private static SkillManager m_Instance = null;

        public static SkillManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new SkillManager();
                }
                return m_Instance;
            }
        }

        public void PlaySkill(Camp camp, int skillId)
        {
            Debug.Log("PlaySkill " + camp + " " + skillId);
        }
    }
}
