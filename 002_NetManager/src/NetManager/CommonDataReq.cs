/*
 * Fetches the player's soldiers, copies data, treasures, guide progress, friends, friend
 * applications and technology, and buys extra entries for a special copy. Each Send method posts
 * the GUID, plus a copies id for the purchase, to a route. The matching handler parses a typed
 * reply, stores it in PlayerDataManager or GameDataManager on success, and reports the route and
 * errcode through EventHelper.OnRespone. The purchase handler alone treats errcode -1 as success
 * and dispatches REFRESH_MONEY.
 */
using SimpleJson;
using System.Collections.Generic;

namespace NetManager
{
    public class CommonDataReq
    {
        private const string KEY_GUID = "GUID";
        private const string KEY_COPIESID = "COPIESID";
        public static void SendRequestPlayerSoldiers()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.sendPlayerSoldier", json);
        }
        public static void OnResponePlayerSoldiers(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<List<NetPlayerSoldier>>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                PlayerSoldier playerSoldier = null;
                // The soldier list is cleared first, so the reply replaces the old soldiers
                // instead of adding to them; entries for which PlayerSoldier.Create returns null
                // are skipped.
                ManagerHelper.GetGameDataManager().ClearPlayerSoldier();
                for (int i = 0; i < res.data.Count; i++)
                {
                    playerSoldier = PlayerSoldier.Create(res.data[i]);
                    if (playerSoldier == null)
                    {
                        continue;
                    }
                    ManagerHelper.GetGameDataManager().AddPlayerSoldier(playerSoldier);
                }
                // Publishes the rebuilt list, then recalculates the team addition, which must come
                // after the soldiers are set.
                PlayerDataManager.GetInstance().SetPlayerSoldiers(ManagerHelper.GetGameDataManager().GetPlayerSoldierList());
                ManagerHelper.GetGameDataManager().GetPlayerInfo().CalculateTeamAddition();
            }

            EventHelper.OnRespone("connector.soldierHandler.sendPlayerSoldier", res.errcode);
        }

        public static void SendRequestPlayerCopiesData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getCopiesData", json);
        }
        public static void OnResponePlayerCopiesData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetPlayerCopiesData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // The reply's chapter, specialInfo and star are copied into a PlayerCopiesData;
                // star is also published as the normal copies list, and specialInfo is passed to
                // the special copies list.
                PlayerCopiesData data = new PlayerCopiesData();
                data.chapter = res.data.chapter;
                data.specialInfo = res.data.specialInfo;
                data.star = res.data.star;
                PlayerDataManager.GetInstance().SetPlayerCopiesData(data);
                PlayerDataManager.GetInstance().NormalCopiesDataList.SetValue(data.star);
                ManagerHelper.GetGameDataManager().SetSpecialCopiesList(data.specialInfo);
            }

            EventHelper.OnRespone("connector.battleHandler.getCopiesData", res.errcode);
        }

        public static void SendRequestGetTreasureData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.itemHandler.sendPlayerTreasure", json);
        }
        public static void OnResponeGetTreasureData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<List<TreasureIntData>>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                PlayerDataManager.GetInstance().SetTreasures(res.data);
            }

            EventHelper.OnRespone("connector.itemHandler.sendPlayerTreasure", res.errcode);
        }

        public static void SendRequestGetGuideData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.playerHandler.sendGuide", json);
        }
        public static void OnResponeGetGuideData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<List<int>>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // The guide reply is a plain list of ints passed unchanged to SetGuideDate.
                GuideHelpManager.GetInstance().SetGuideDate(res.data);
            }

            EventHelper.OnRespone("connector.playerHandler.sendGuide", res.errcode);
        }

        public static void SendRequestGetFriendInfoData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.getFriendData", json);
        }
        public static void OnResponeGetFriendInfoData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<List<NetFriendData>>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // Each NetFriendData is wrapped in a Friend; an empty reply stores an empty friend
                // list.
                List<Friend> friends = new List<Friend>();
                for (int i = 0; i < res.data.Count; i++)
                {
                    friends.Add(new Friend(res.data[i]));
                }
                PlayerDataManager.GetInstance().SetFriendDate(friends);
            }

            EventHelper.OnRespone("connector.friendHandler.getFriendData", res.errcode);
        }

        public static void SendRequestGetApplyFriendData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.sendApplyData", json);
        }
        public static void OnResponeGetApplyFriendData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<List<NetFriendApply>>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // Each NetFriendApply is wrapped in a FriendApply; an empty reply stores an empty
                // list.
                List<FriendApply> friends = new List<FriendApply>();
                for (int i = 0; i < res.data.Count; i++)
                {
                    friends.Add(new FriendApply(res.data[i]));
                }
                PlayerDataManager.GetInstance().SetFriendApplyDate(friends);
            }

            EventHelper.OnRespone("connector.friendHandler.sendApplyData", res.errcode);
        }

        public static void SendReqeustGetTechnologyData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.upgradeHandler.getTechnologyData", json);
        }
        public static void OnResponeGetTechnologyData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetTechnology>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // The technology reply is stored as received, without conversion.
                PlayerDataManager.GetInstance().SetPlayerTechnology(res.data);
            }

            EventHelper.OnRespone("connector.upgradeHandler.getTechnologyData", res.errcode);
        }

        public static void SendRequestBuySpecialTimes(int copiesId)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_COPIESID] = copiesId;
            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.buyEntrySpecialCopies", json);
        }
        public static void OnResponeBuySpecialTimes(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetBuySpecialTimes>(ev.eventValue);
            // Success for this route is errcode -1.
            if (res.errcode == -1)
            {
                NetBuySpecialTimes data = res.data;
                PlayerInfo pd = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                SpecialCopiesData specialCopiesData = ManagerHelper.GetGameDataManager().GetSpecialCopiesData(data.CopiesId);
                // Diamonds and entry counts change only when the copies id is found locally;
                // otherwise nothing changes, but REFRESH_MONEY is still dispatched.
                if (specialCopiesData != null)
                {
                    pd.Diamond = data.Diamond;
                    specialCopiesData.hasEnt = data.HasEnt;
                    specialCopiesData.buyCount = data.BuyCount;
                }

                // Tells money displays to refresh after a successful purchase.
                EventDispatcher.GetInstance().DispatchEvent(new EventCustom(EventDefine.REFRESH_MONEY));
            }

            EventHelper.OnRespone("connector.battleHandler.buyEntrySpecialCopies", res.errcode);
        }
    }
}
