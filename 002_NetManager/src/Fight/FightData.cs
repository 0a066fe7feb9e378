using System.Collections.Generic;
using UnityEngine;

namespace Fight
{
    /// <summary>
    /// The fight being entered or fought, filled from the entry reply (Init), and what the fight
    /// reports until it is settled (score and wave through the Battle events, gold, diamonds, the
    /// items used, who won).
    /// </summary>
    public class FightData
    {
        private static FightData m_Instance = null;

        public static FightData GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new FightData();
            }
            return m_Instance;
        }

        /// <summary>The copy the arena and friend fights are fought on.</summary>
        public static int GetPVPCopiesID
        {
            get { return 10001; }
        }
        public static int EndLessCopiesID = 10002;

        public FightInfo FightInfo;
        public LocalPlayerData LocalPlayer;
        /// <summary>The opponent of a PVP or friend fight, null otherwise.</summary>
        public LocalPlayerData OtherPlayer;
        public List<int> UseSkillList = new List<int>();
        /// <summary>The stage's monster waves (monster ids) from the entry reply.</summary>
        public List<List<int>> Monsters;
        public bool m_isLeftWin = false;
        public int Gold;
        public int Diamond;
        public int Score;
        public int Wave;
        /// <summary>How often the active skill was used (the boss reply carries the count so far).</summary>
        public int SkillUseNum;
        public float StartTime;

        private FightData()
        {
            EventDispatcher.GetInstance().RegisterFixedEventListener(EventDefine.Battle, OnBattleEvent);
        }

        public void Init(int copiesId, int skillUseNum, List<NetFriendSoldier> friendSoldier, PVPFightData opponent)
        {
            FightInfo = new FightInfo(copiesId);
            SkillUseNum = skillUseNum;
            UseSkillList = new List<int>();
            m_isLeftWin = false;
            Gold = 0;
            Diamond = 0;
            Score = 0;
            Wave = 0;
            StartTime = Time.time;
            Monsters = null;
            RoleManager.Reset();

            PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
            LocalPlayer = new LocalPlayerData();
            LocalPlayer.TeamAList = GetTeam(info.ATeamList);
            LocalPlayer.TeamBList = GetTeam(info.BTeamList);
            if (friendSoldier != null)
            {
                for (int i = 0; i < friendSoldier.Count; i++)
                {
                    LocalPlayer.SupportList.Add(PlayerSoldier.Create(friendSoldier[i]));
                }
            }

            OtherPlayer = null;
            if (opponent != null)
            {
                OtherPlayer = new LocalPlayerData();
                OtherPlayer.Info = opponent.enemyInfo;
                if (opponent.enemyS != null)
                {
                    for (int i = 0; i < opponent.enemyS.Count; i++)
                    {
                        OtherPlayer.TeamAList.Add(PlayerSoldier.Create(opponent.enemyS[i]));
                    }
                }
            }
            Fight.LocalPlayer.Create(LocalPlayer);
        }

        /// <summary>PVP and friend fights: the opponent is the other player.</summary>
        public void Init(int copiesId, List<NetFriendSoldier> friendSoldier, PVPFightData opponent)
        {
            Init(copiesId, 0, friendSoldier, opponent);
        }

        /// <summary>The player's team soldiers by id; -1 is an empty slot.</summary>
        private List<PlayerSoldier> GetTeam(List<int> ids)
        {
            List<PlayerSoldier> team = new List<PlayerSoldier>();
            for (int i = 0; i < ids.Count; i++)
            {
                team.Add(ids[i] == -1 ? null : ManagerHelper.GetGameDataManager().GetPlayerSoldier(ids[i]));
            }
            return team;
        }

        private void OnBattleEvent(EventCustom ev)
        {
            string eventName = ev.GetString("EventName");
            if (eventName == "Integral")
            {
                Score = ev.GetInt("Integral");
            }
            else if (eventName == "Wave")
            {
                Wave = ev.GetInt("Wave");
            }
        }
    }
}
