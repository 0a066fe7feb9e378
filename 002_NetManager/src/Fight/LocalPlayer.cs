using System.Collections.Generic;

namespace Fight
{
    /// <summary>
    /// The player's side of the running fight, made from FightData.LocalPlayer when a fight is
    /// entered: food, which team the barracks send (A or B), the soldiers sent onto the field, the
    /// tower skill and the auto-battle switch (its behaviour tree taps the barracks).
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

        /// <summary>Sends a soldier onto the field on the given track: it enters the lane at the left wall.</summary>
        public void CreateSoldier(BattleSoldier soldier, TrackLine line)
        {
            m_FieldList.Add(soldier);
            RoleManager.Instance.CreateRole(Camp.Friend, soldier);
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

        /// <summary>Auto battle: while it is on, each barrack sends its soldier as soon as there is food for it.</summary>
        public void UpdateBehaviorTree()
        {
            if (!m_BehaviorTreeEnable)
            {
                return;
            }
            foreach (ProduceSoldierFrame barrack in BattleUIController.Instance.m_BarrackList)
            {
                if (barrack.gameObject.activeSelf && barrack.IsCanBornSoldier())
                {
                    barrack.AddSolider();
                }
            }
        }

        /// <summary>The food upgrade: a full store of food raises the cap by the starting cap.</summary>
        public void ReadyUpgradeFood()
        {
            if (Food >= MaxFood)
            {
                Food -= MaxFood;
                MaxFood += START_MAX_FOOD;
            }
        }

        /// <summary>A prop skill brought into the fight is played once, and kept for the settle.</summary>
        public void UsePropSkill(int skillId)
        {
            SkillManager.Instance.PlaySkill(Camp.Friend, skillId);
            FightData.GetInstance().UseSkillList.Add(skillId);
        }
    }
}
