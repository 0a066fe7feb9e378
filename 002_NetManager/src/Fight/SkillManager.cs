using System.Collections.Generic;
using UnityEngine;

namespace Fight
{
    /// <summary>Plays skills of the skill table (PropSkill) for a side of the fight.</summary>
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

        /// <summary>
        /// A skill of Type 4 mends the camp's wall by its Harm, one of Type 3 raises the Atk of the
        /// camp's soldiers by it, any other strikes each soldier of the other side with it.
        /// </summary>
        public PropSkill PlaySkill(Camp camp, int skillId)
        {
            PropSkill skill = ManagerHelper.GetDBDataManager().GetPropSkillData(skillId);
            foreach (Role role in new List<Role>(RoleManager.Instance.m_RoleList))
            {
                if (skill.Type == 4 && role.m_Camp == camp && role.m_RoleType == RoleType.CityWall)
                {
                    role.HP = Mathf.Min(role.HP + (float)skill.Harm, role.MaxHP);
                }
                else if (skill.Type == 3 && role.m_Camp == camp && role.m_RoleType == RoleType.Role)
                {
                    role.Atk += (float)skill.Harm;
                }
                else if (skill.Type != 3 && skill.Type != 4 && role.m_Camp != camp && role.m_RoleType == RoleType.Role)
                {
                    RoleManager.Instance.Hurt(role, (float)skill.Harm);
                }
            }
            return skill;
        }
    }
}
