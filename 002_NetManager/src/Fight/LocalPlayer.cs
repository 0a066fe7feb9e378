using System.Collections.Generic;

namespace Fight
{
    /// <summary>
    /// The player's side of the running fight, made from FightData.LocalPlayer when a fight is
    /// entered: food, which team the barracks send (A or B), the soldiers sent onto the field, the
    /// tower skill and the auto-battle switch.
    /// </summary>
    public class LocalPlayer
    {
        private const int START_MAX_FOOD = 10;
        private static LocalPlayer m_Instance = null;

        public static LocalPlayer Instance
        {
            get { return m_Instance; }
        }

        public float Food = 0.0f;
        public int MaxFood = START_MAX_FOOD;
        public bool UseATeam = true;
        public TowerSkill TowerSkill = new TowerSkill();
        /// <summary>The team soldiers: team A at 0 to 4, team B at 5 to 9, null for an empty slot.</summary>
        public List<BattleSoldier> m_SoldierList = new List<BattleSoldier>();
        /// <summary>The soldiers sent onto the field, in order.</summary>
        public List<BattleSoldier> m_FieldList = new List<BattleSoldier>();
        public bool m_BehaviorTreeEnable = false;
        private LocalPlayerData m_Data;

        public static void Create(LocalPlayerData data)
        {
            m_Instance = new LocalPlayer();
            m_Instance.m_Data = data;
            for (int i = 0; i < 10; ++i)
            {
                m_Instance.m_SoldierList.Add(null);
                m_Instance.GetBattleSoldier(i);
            }
        }

        /// <summary>
        /// The soldier of team slot index, kept in step with the team lists (Lua may change them
        /// during the fight).
        /// </summary>
        public BattleSoldier GetBattleSoldier(int index)
        {
            List<PlayerSoldier> team = index < 5 ? m_Data.TeamAList : m_Data.TeamBList;
            int slot = index < 5 ? index : index - 5;
            PlayerSoldier soldier = slot < team.Count ? team[slot] : null;
            if (soldier == null)
            {
                m_SoldierList[index] = null;
            }
            else if (m_SoldierList[index] == null || m_SoldierList[index].Soldier != soldier)
            {
                m_SoldierList[index] = new BattleSoldier(soldier);
            }
            return m_SoldierList[index];
        }

        /// <summary>Sends a soldier onto the field on the given track.</summary>
        public void CreateSoldier(BattleSoldier soldier, TrackLine line)
        {
            m_FieldList.Add(soldier);
            EventHelper.SendEventRoleEnter(soldier.BaseData.Id);
        }

        public void SetBehaviorTreeEnable(bool enable)
        {
            m_BehaviorTreeEnable = enable;
        }

        public void ClearTowerSkillCD()
        {
            TowerSkill.ClearCD();
        }

        /// <summary>Fills the food up, so a food upgrade can be paid at once (the guide does this).</summary>
        public void ReadyUpgradeFood()
        {
            Food = MaxFood;
        }
    }
}
