/*
 * Caches the player's state as the server reports it: player info, owned equipment, items and
 * soldiers, shop stock, mail, lottery, roulette, copies and track PVP data. Most members simply
 * get, set, add or remove entries in these caches. Soldier removal and evolution also update
 * equipment owners and team slots, so the caches stay consistent with each other. The shop setters
 * rebuild their goods lists and copy the pricing fields into a summary object that shares the same
 * goods list. The remaining methods forward to other managers for guides, features, battles,
 * server time and friend checks.
 */
using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using System;
using UnityEngine;
using SimpleJson;

//客户端数据缓存控制
namespace LuaFramework.Manager
{
    public class GameDataManager : View
    {
        /// <summary>
        /// Null until SetPlayerInfo is called. EvolvePlayerSoldier, GetOpponentData and
        /// GetCardShopTimeC all read it.
        /// </summary>
        private PlayerInfo m_PlayerInfo;
        private List<EquipmentData> EquipmentList = new List<EquipmentData>();
        private List<ItemData> ItemList = new List<ItemData>();
        private List<PlayerSoldier> m_PlayerSoldierList = new List<PlayerSoldier>();
        private List<ArenaShopData> m_ArenaShopList = new List<ArenaShopData>();
        /// <summary>
        /// Summary of the arena shop whose goods field points at m_ArenaShopList itself. Clearing
        /// or refilling that list therefore changes the summary too.
        /// </summary>
        private ArenaShopDataRealy m_ArenaShopData = new ArenaShopDataRealy();
        private List<CardShopData> m_CardShopList = new List<CardShopData>();
        private CardShopDataRealy m_CardShopData = new CardShopDataRealy();
        private LotteryTimeData m_LotteryData;
        private RouletteData m_RouletteData;
        private List<MailData> m_MailDataList = new List<MailData>();
        private ArenaItemBuy arenaItemData;
        private CardItemBuy CardItemData;
        private GoldCopiesData m_GoldCopiesData;
        /// <summary>
        /// Public and null until SetSpecialCopiesList assigns it. GetSpecialCopiesData assumes it
        /// has been set.
        /// </summary>
        public List<SpecialInfoData> m_SpecialCopiesList;
        private TrackPVPBattleData m_TrackPVPBattleData;
        public GameDataManager()
        {

        }

        public PlayerInfo GetPlayerInfo()
        {
            return m_PlayerInfo;
        }
        public void SetPlayerInfo(PlayerInfo playerInfo)
        {
            m_PlayerInfo = playerInfo;
        }

        public List<EquipmentData> GetEquipmentList()
        {
            return EquipmentList;
        }
        public EquipmentData GetEquipmentData(int id)
        {
            return EquipmentList.Find(data => data.Id == id);
        }
        /// <summary>
        /// An index at or past the end returns null instead of throwing.
        /// </summary>
        public EquipmentData GetEquipmentDataByIndex(int index)
        {
            if (index < EquipmentList.Count)
            {
                return EquipmentList[index];
            }
            return null;
        }
        public void AddEquipmentData(EquipmentData data)
        {
            EquipmentList.Add(data);
        }
        public void RemoveEquipmentData(EquipmentData data)
        {
            EquipmentList.Remove(data);
        }
        public void RemoveEquipmentData(int id)
        {
            for (int i = 0; i < EquipmentList.Count; i++)
            {
                if (EquipmentList[i].Id == id)
                {
                    EquipmentList.RemoveAt(i);
                }
            }
        }
        public void ClearEquipmentData()
        {
            EquipmentList.Clear();
        }

        public List<ItemData> GetItemList()
        {
            return ItemList;
        }
        public ItemData GetItemData(int id)
        {
            return ItemList.Find(data => data.Id == id);
        }
        public ItemData GetItemDataByKeyId(int keyId)
        {
            return ItemList.Find(data => data.ItemId == keyId);
        }
        public void AddItemData(ItemData data)
        {
            ItemList.Add(data);
        }
        public void RemoveItemData(ItemData data)
        {
            ItemList.Remove(data);
        }
        public void RemoveItemData(int id)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                if (ItemList[i].Id == id)
                {
                    ItemList.RemoveAt(i);
                }
            }
        }
        public void ClearItemData()
        {
            ItemList.Clear();
        }

        public List<PlayerSoldier> GetPlayerSoldierList()
        {
            return m_PlayerSoldierList;
        }
        public PlayerSoldier GetPlayerSoldier(int id)
        {
            return m_PlayerSoldierList.Find(data => data.id == id);
        }
        public void AddPlayerSoldier(PlayerSoldier data)
        {
            m_PlayerSoldierList.Add(data);
        }
        /// <summary>
        /// Besides dropping the soldier, every equipment entry owned by it gets SoldierId -1. The
        /// equipment stays in the cache but no longer points at a soldier that is gone.
        /// </summary>
        public void RemovePlayerSoldier(PlayerSoldier data)
        {
            m_PlayerSoldierList.Remove(data);
            for (int i = 0; i < EquipmentList.Count; i++)
            {
                if (EquipmentList[i].SoldierId == data.id)
                {
                    EquipmentList[i].SoldierId = -1;
                }
            }
        }
        /// <summary>
        /// Finds the first soldier with this id and goes through the object overload, so its
        /// equipment is released the same way.
        /// </summary>
        public void RemovePlayerSoldier(int id)
        {
            for (int i = 0; i < m_PlayerSoldierList.Count; i++)
            {
                if (m_PlayerSoldierList[i].id == id)
                {
                    RemovePlayerSoldier(m_PlayerSoldierList[i]);
                    break;
                }
            }
        }
        /// <summary>
        /// 武将进化 数值刷新
        /// </summary>
        public void EvolveRefreshValue(int backId, PlayerSoldier soldier)
        {
            for (int i = 0; i < m_PlayerSoldierList.Count; i++)
            {
                if (m_PlayerSoldierList[i].id == backId)
                {
                    m_PlayerSoldierList[i] = soldier;
                    return;
                }
            }
        }

        /// <summary>
        /// Replaces oldData with newSoldier everywhere the cache refers to it. The new soldier is
        /// added first.
        /// </summary>
        public void EvolvePlayerSoldier(PlayerSoldier newSoldier, PlayerSoldier oldData)
        {
            AddPlayerSoldier(newSoldier);
            for (int i = 0; i < m_PlayerSoldierList.Count; i++)
            {
                if (m_PlayerSoldierList[i].id == oldData.id)
                {
                    //武将装备数据刷新
                    for (int j = 0; j < EquipmentList.Count; j++)
                    {
                        if (EquipmentList[j].SoldierId == oldData.id)
                        {
                            EquipmentList[j].SoldierId = newSoldier.id;
                        }
                    }
                    RemovePlayerSoldier(oldData);
                    break;
                }
            }
            // Only the first slot holding the old id in each team is rewritten, since IndexOf
            // returns the first match.
            if (m_PlayerInfo.ATeamList.Contains(oldData.id))
            {
                m_PlayerInfo.ATeamList[m_PlayerInfo.ATeamList.IndexOf(oldData.id)] = newSoldier.id;
            }
            if (m_PlayerInfo.BTeamList.Contains(oldData.id))
            {
                m_PlayerInfo.BTeamList[m_PlayerInfo.BTeamList.IndexOf(oldData.id)] = newSoldier.id;
            }
        }
        public void ClearPlayerSoldier()
        {
            m_PlayerSoldierList.Clear();
        }

        public LotteryTimeData GetLotteryTimeData()
        {
            return m_LotteryData;
        }
        public void SetLotteryTimeData(LotteryTimeData lotteryData)
        {
            m_LotteryData = lotteryData;
        }
        public RouletteData GetRouletteData()
        {
            return m_RouletteData;
        }
        public void SetRouletteData(RouletteData data)
        {
            m_RouletteData = data;
        }

        public List<ArenaShopData> GetArenaShopList()
        {
            return m_ArenaShopList;
        }
        // 设置竞技场商店数据
        public void SetArenaShop(NetArenaShopDataNew data)
        {
            ClearArenaShop();
            for (int i = 0; i < data.goods.Count; i++)
            {
                m_ArenaShopList.Add(ArenaShopData.Create(data.goods[i]));
            }
            m_ArenaShopData.goods = m_ArenaShopList;
            m_ArenaShopData.cost = data.cost;
            m_ArenaShopData.costType = data.costType;
            m_ArenaShopData.nextCost = data.nextCost;
            m_ArenaShopData.nextCostType = data.nextCostType;
            m_ArenaShopData.countdown = data.countdown;
        }
        public ArenaShopDataRealy GetArenaShopLocal()
        {
            return m_ArenaShopData;
        }
        public ArenaShopData GetArenaShop(int id)
        {
            return m_ArenaShopList.Find(data => data.Id == id);
        }
        public void ClearArenaShop()
        {
            m_ArenaShopList.Clear();
        }
        public ArenaItemBuy GetArenaItemData()
        {
            return arenaItemData;
        }
        public void SetArenaItemData(ArenaItemBuy netArenaData)
        {
            arenaItemData = netArenaData;
        }

        public List<CardShopData> GetCardShopList()
        {
            return m_CardShopList;
        }
        /// <summary>
        /// Sets State to 1 on the first goods entry with this id and stops. Ids with no match leave
        /// the list unchanged.
        /// </summary>
        public void ChangeCardShopList(int id)
        {
            for (int i = 0; i < m_CardShopList.Count; i++)
            {
                if (m_CardShopList[i].Id == id)
                {
                    m_CardShopList[i].State = 1;
                    return;
                }
            }
        }
        // 设置迪迦商店数据
        public void SetCardShop(NetCardShopDataNew data)
        {
            ClearCardShop();
            for (int i = 0; i < data.Goods.Count; i++)
            {
                m_CardShopList.Add(CardShopData.Create(data.Goods[i]));
            }
            m_CardShopData.goods = m_CardShopList;
            m_CardShopData.cost = data.Cost;
            m_CardShopData.costType = data.CostType;
            m_CardShopData.nextCost = data.NextCost;
            m_CardShopData.nextCostType = data.NextCostType;
            m_CardShopData.countdown = data.Countdown;
            m_CardShopData.diamond = data.Diamond;
            m_CardShopData.gold = data.Gold;
        }
        public CardShopDataRealy GetCardShopLocal()
        {
            return m_CardShopData;
        }
        public CardShopData GetCardShop(int id)
        {
            return m_CardShopList.Find(data => data.Id == id);
        }
        public void ClearCardShop()
        {
            m_CardShopList.Clear();
        }
        public CardItemBuy GetCardItemData()
        {
            return CardItemData;
        }
        public void SetCardItemData(CardItemBuy netCardData)
        {
            CardItemData = netCardData;
        }

        public List<MailData> GetMailDataList()
        {
            return m_MailDataList;
        }
        public MailData GetMailData(int id)
        {
            return m_MailDataList.Find(data => data.Id == id);
        }
        public void AddMailData(MailData data)
        {
            m_MailDataList.Add(data);
        }
        public void RemoveMailData(MailData data)
        {
            m_MailDataList.Remove(data);
        }
        public void RemoveMailData(int id)
        {
            for (int i = 0; i < m_MailDataList.Count; i++)
            {
                if (m_MailDataList[i].Id == id)
                {
                    m_MailDataList.RemoveAt(i);
                }
            }
        }
        public void ClearMailData()
        {
            m_MailDataList.Clear();
        }

        public GoldCopiesData GetGoldCopiesData()
        {
            return m_GoldCopiesData;
        }
        public void SetGoldCopiesData(GoldCopiesData data)
        {
            m_GoldCopiesData = data;
        }
        public List<SpecialInfoData> GetSpecialCopiesList()
        {
            return m_SpecialCopiesList;
        }
        public void SetSpecialCopiesList(List<SpecialInfoData> data)
        {
            m_SpecialCopiesList = data;
        }
        /// <summary>
        /// Searches the entry list of each special-copies group in order and returns the first
        /// entry whose copiesId matches. Returns null when none does.
        /// </summary>
        public SpecialCopiesData GetSpecialCopiesData(int copiesId)
        {
            List<SpecialCopiesData> listData = null;
            for (int i = 0; i < m_SpecialCopiesList.Count; i++)
            {
                listData = m_SpecialCopiesList[i].entry;
                for (int k = 0; k < listData.Count; k++)
                {
                    if (listData[k].copiesId == copiesId)
                        return listData[k];
                }
            }
            return null;
        }
        public TrackPVPBattleData GetTrackPVPBattleData()
        {
            return m_TrackPVPBattleData;
        }
        public void SetTrackPVPBattleData(TrackPVPBattleData data)
        {
            m_TrackPVPBattleData = data;
        }
        /// <summary>
        /// Needs both SetTrackPVPBattleData and SetPlayerInfo to have run. Returns the first player
        /// whose Id differs from the local player's Id, or null if every player shares it.
        /// </summary>
        public TrackPVPPlayerData GetOpponentData()
        {
            List<TrackPVPPlayerData> players = m_TrackPVPBattleData.Players;
            for (int i = 0; i < players.Count; i++)
            {

                if (players[i].Id != m_PlayerInfo.Id)
                {
                    return players[i];
                }
            }
            return null;
        }

        public void SetMeetCondition(int featureName, bool value)
        {
            // The int is cast straight to the Feature enum, so callers pass the enum's numeric
            // value.
            FeatureManager.GetInstance().SetMeetCondition((global::Feature)featureName, value);
        }

        public List<int> GetCurrentGuide()
        {
            return GuideHelpManager.GetInstance().GetGuideDate();
        }

        public int GetCurrentBattleId()
        {
            return PlayerDataManager.GetInstance().GetBattleStageID();
        }

        /// <summary>
        /// The stage is stored in PlayerDataManager first. SetBattle must run before the cast,
        /// because the cast relies on CurrentBattle then being the normal fight. Only after that is
        /// the fight's LevelID set and the fight reset for the stage.
        /// </summary>
        public void SetNormalBattle(int stage)
        {
            PlayerDataManager.GetInstance().SetBattleStageID(stage);
            FightDataManager.Instance().SetBattle(NormalFight.Name);
            NormalFight normalFight = (NormalFight)FightDataManager.Instance().CurrentBattle;
            normalFight.LevelID = stage;
            normalFight.Reset(stage);
        }

        public string GetRandomName()
        {
            return SQLiteDataManager.GetInstance().GetGiveNameResult();
        }

        public void StartGuide(int guideId)
        {
            GuideHelpManager.GetInstance().StartGuide(guideId);
        }

        public void FinishGuide()
        {
            GuideHelpManager.GetInstance().FinishGuide();
        }

        public int GetGuideDupNow()
        {
            return GuideHelpManager.GetInstance().GetGuideDupNow();
        }

        /// <summary>
        /// Returns an empty string once the countdown is negative. Zero still gets formatted.
        /// </summary>
        public string GetCardShopTime()
        {
            string time = string.Empty;
            int leftTime = GetCardShopTimeC();
            if (leftTime >= 0)
            {
                time = PublicTools.GetTimeStr(leftTime);
            }
            return time;
        }

        /// <summary>
        /// Seconds left until the card shop refreshes. The server time is cut to int before
        /// subtracting. For example, ShopCountdown 1000 with server time 940 gives 60, and a result
        /// below 0 means the refresh time has passed.
        /// </summary>
        public int GetCardShopTimeC()
        {
            int timeNow = (int)PlayerDataManager.GetInstance().GetServerCurrentTime();
            int shopTimeEnd = GetPlayerInfo().ShopCountdown;
            return shopTimeEnd - timeNow;
        }

        public bool IsFriend(int playerId)
        {
            return PlayerDataManager.GetInstance().IsFriend(playerId);
        }

        public long GetServerCurrentTime()
        {
            return PlayerDataManager.GetInstance().GetServerCurrentTime();
        }
    }
}
