/*
 * Loads the player's soldier collection and claims soldier max-level and group rewards. The load
 * handler replaces missing lists with empty ones and publishes both lists before calling
 * CollectionDataManager.Init(false). The two reward handlers change the lists that were loaded
 * (CollectionDataList.Value and CollectionGroupDataList.Value) in place. They also add the reply's
 * Reward to the player's diamonds. Every handler reports its route and errcode through
 * EventHelper.OnRespone.
 */
using SimpleJson;
using System.Collections.Generic;

namespace NetManager
{
    public class CollectionDataReq
    {
        private const string KEY_GUID = "GUID";
        private const string KEY_SOLDIERID = "SOLDIERID";
        private const string KEY_GROUPID = "GROUPID";

        public static void SendRequestCollectionData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.getCollectionData", json);
        }
        public static void OnResponseCollectionData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<CollectionData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // A null list from the server is replaced with an empty one, so readers of
                // CollectionDataList get an empty list rather than null.
                if (res.data.soldierData == null)
                {
                    res.data.soldierData = new List<CollectionSoldierData>();
                }
                PlayerDataManager.GetInstance().CollectionDataList.SetValue(res.data.soldierData);
                if (res.data.groupData == null)
                {
                    res.data.groupData = new List<CollectionGroupData>();
                }
                PlayerDataManager.GetInstance().CollectionGroupDataList.SetValue(res.data.groupData);
                // Runs after both lists are published, so Init sees the new soldier and group
                // data.
                CollectionDataManager.GetInstance().Init(false);
            }

            EventHelper.OnRespone("connector.soldierHandler.getCollectionData", res.errcode);
        }


        public static void SendRequestGetSoldierAward(int soldierId)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_SOLDIERID] = soldierId;
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.getMaxLevelReward", json);
        }
        public static void OnResponseGetSoldierAward(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<SoldierAwardResult>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                var dataList = PlayerDataManager.GetInstance().CollectionDataList.Value;
                for (int i = 0; i < dataList.Count; i++)
                {
                    // Marks only the first entry whose SId matches the rewarded id, setting Reward
                    // to 2, and then stops; if no entry matches, nothing is marked but the
                    // diamonds are still added.
                    if (dataList[i].SId == res.data.Id)
                    {
                        dataList[i].Reward = 2;
                        UnityEngine.Debug.Log("OnResponseGetSoldierAward:" + dataList[i].SId + "Reward:" + dataList[i].Reward);
                        break;
                    }
                }
                // The reply's Reward is the number of diamonds granted.
                PlayerDataManager.GetInstance().AddPlayerDiamond(res.data.Reward);
            }
            EventHelper.OnRespone("connector.soldierHandler.getMaxLevelReward", res.errcode);
        }

        public static void SendRequestGetSpecialGroupAward(int groupId)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_GROUPID] = groupId;
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.getGroupReward", json);
        }
        public static void OnResponeGetSpecialGroupAward(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<GroupAwardResult>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // The claimed group is recorded as a new entry carrying only its GroupId, and the
                // manager's matching group, if any, is flagged as rewarded.
                CollectionGroupData data = new CollectionGroupData();
                data.GroupId = res.data.GroupId;
                CollectSoldierGroupData groupData = CollectionDataManager.GetInstance().GetSoldierGroupData(data.GroupId);
                if (groupData != null)
                {
                    groupData.IsGetReward = true;
                }
                // Adds to the published list directly instead of calling SetValue.
                PlayerDataManager.GetInstance().CollectionGroupDataList.Value.Add(data);
                PlayerDataManager.GetInstance().AddPlayerDiamond(res.data.Reward);
            }
            EventHelper.OnRespone("connector.soldierHandler.getGroupReward", res.errcode);
        }
    }
}
