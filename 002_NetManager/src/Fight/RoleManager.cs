using System.Collections.Generic;
using UnityEngine;

namespace Fight
{
    /// <summary>
    /// The fight's lane: the two city walls (set up by TowerManager), every role standing on it,
    /// the stage's waves coming from the right, and the end of the fight when a wall falls.
    /// </summary>
    public class RoleManager
    {
        private static RoleManager m_Instance = null;

        public static RoleManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new RoleManager();
                }
                return m_Instance;
            }
        }

        public GameObject CityWallL;
        public GameObject CityWallR;
        public List<Role> m_RoleList = new List<Role>();
        public bool m_IsOver = false;
        /// <summary>The waves sent so far.</summary>
        public int m_Wave = 0;

        /// <summary>A new fight starts on an empty lane.</summary>
        public static void Reset()
        {
            m_Instance = new RoleManager();
        }

        /// <summary>Each frame of the fight (TowerManager): auto battle, and the next wave once none of the last stands.</summary>
        public void Update()
        {
            if (m_IsOver || CityWallL == null)
            {
                return;
            }
            LocalPlayer.Instance.UpdateBehaviorTree();
            if (!m_RoleList.Exists(role => role.m_Camp == Camp.Enemy && role.m_RoleType == RoleType.Role))
            {
                NextWave();
            }
        }

        /// <summary>
        /// A boss fight sends its boss once; an arena or friend fight the opponent's team, again each
        /// time it is beaten; a stage its monster waves from the entry reply, in turn (the endless
        /// mode starts them over).
        /// </summary>
        void NextWave()
        {
            FightData data = FightData.GetInstance();
            string mode = FightDataManager.Instance().CurrentBattle.InstanceName;
            if (mode == BossFight.Name)
            {
                if (m_Wave == 0)
                {
                    BossMonsterBase boss = SQLiteDataManager.GetInstance().GetBossData(PlayerDataManager.GetInstance().bossShowData.Value.bossInfo.BossId);
                    CreateRole(Camp.Enemy, boss.Name, (float)boss.HP, (float)boss.Atk, boss.WS, boss.AtkS, boss.AtkD).m_IsBoss = true;
                    m_Wave = 1;
                }
                return;
            }
            int count = data.OtherPlayer != null ? 1 : (data.Monsters == null ? 0 : data.Monsters.Count);
            bool again = mode == EndLessFight.Name || data.OtherPlayer != null;
            if (count == 0 || (m_Wave >= count && !again))
            {
                return;
            }
            if (data.OtherPlayer != null)
            {
                foreach (PlayerSoldier soldier in data.OtherPlayer.TeamAList)
                {
                    if (soldier != null)
                    {
                        CreateRole(Camp.Enemy, new BattleSoldier(soldier));
                    }
                }
            }
            else
            {
                foreach (int id in data.Monsters[m_Wave % count])
                {
                    MonsterBase monster = SQLiteDataManager.GetInstance().GetMonsterData(id);
                    SoldierModel model = monster.GetModelData();
                    CreateRole(Camp.Enemy, model.Name, (float)monster.HP, (float)monster.Atk, model.WS, model.AtkS, model.AtkD).m_IsBoss = monster.IsBoss == 1;
                }
            }
            m_Wave++;
            EventHelper.SendEventWaveRefresh(m_Wave);
        }

        public Role CreateRole(Camp camp, BattleSoldier soldier)
        {
            return CreateRole(camp, soldier.BaseData.Name, soldier.HP, soldier.Atk, soldier.MoveSpeed, soldier.Soldier.SoldierAtkSpeed, soldier.Soldier.SoldierAtkDistance);
        }

        /// <summary>A soldier or monster entering the lane at its camp's wall, named after its camp and itself.</summary>
        public Role CreateRole(Camp camp, string name, float hp, float atk, double moveSpeed, double atkSpeed, int atkDistance)
        {
            FightInfo info = FightData.GetInstance().FightInfo;
            GameObject go = new GameObject(camp + name);
            go.transform.parent = CityWallL.transform.parent;
            go.transform.localPosition = camp == Camp.Friend ? info.LeftPoint : info.RightPoint;
            Role role = go.AddComponent<Role>();
            role.Init(camp, RoleType.Role, hp, atk, moveSpeed, atkSpeed, atkDistance);
            return role;
        }

        public Role GetNearestEnemy(Role self)
        {
            Role nearest = null;
            for (int i = 0; i < m_RoleList.Count; i++)
            {
                Role role = m_RoleList[i];
                if (role.m_Camp != self.m_Camp && (nearest == null || Mathf.Abs(role.X - self.X) < Mathf.Abs(nearest.X - self.X)))
                {
                    nearest = role;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Takes harm from the role's HP. The boss fight scores the harm done to the boss; a fallen
        /// monster or opponent is reported, and scores its HP in the endless mode and gives it as
        /// gold in the gold stage; a fallen wall, or the boss, ends the fight.
        /// </summary>
        public void Hurt(Role role, float harm)
        {
            float done = Mathf.Min(harm, role.HP);
            role.HP -= done;
            FightData data = FightData.GetInstance();
            string mode = FightDataManager.Instance().CurrentBattle.InstanceName;
            if (role.m_IsBoss && mode == BossFight.Name)
            {
                EventHelper.SendEventIntegralRefresh(data.Score + (int)done);
            }
            if (role.HP > 0 || !m_RoleList.Remove(role))
            {
                return;
            }
            if (role.m_RoleType == RoleType.CityWall)
            {
                End(role.m_Camp == Camp.Enemy);
                return;
            }
            if (role.m_Camp == Camp.Enemy)
            {
                EventHelper.SendEventMonsterDead(role.m_IsBoss);
                if (mode == EndLessFight.Name)
                {
                    EventHelper.SendEventIntegralRefresh(data.Score + (int)role.MaxHP);
                }
                else if (mode == GoldFight.Name)
                {
                    data.Gold += (int)role.MaxHP;
                    EventHelper.SendEventGoldFightGoldRefresh(data.Gold);
                }
                if (role.m_IsBoss && mode == BossFight.Name)
                {
                    End(true);
                }
            }
            Object.Destroy(role.gameObject);
        }

        /// <summary>The fight is over: everything on the lane stops, and the HUD settles it.</summary>
        void End(bool leftWin)
        {
            m_IsOver = true;
            BattleUIController.Instance.SettleMement(leftWin);
        }
    }
}
