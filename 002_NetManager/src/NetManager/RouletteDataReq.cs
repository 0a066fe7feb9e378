/*
 * Sends the two roulette routes, each carrying only the player's GUID, and handles their replies.
 * A successful getData stores fresh roulette data, and a successful turnOne appends the won item
 * to the stored data and updates diamonds. Both handlers notify listeners through EventHelper with
 * the reply's errcode, whatever its value, using the request's route string as the event name.
 */
using UnityEngine;
using SimpleJson;

namespace NetManager
{
    public class RouletteDataReq
    {
        private const string KEY_GUID = "GUID";

        /// <summary>
        /// 发送获取转盘数据请求
        /// </summary>
        public static void SendRequestGetRoulette()
        {
            JsonObject dataObj = new JsonObject();
            dataObj[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.rouletteHandler.getData", dataObj);
        }

        /// <summary>
        /// 响应获取转盘数据
        /// </summary>
        public static void OnResponeGetRoulette(NetEventBase ev)
        {
            CommonResult<NetRouletteData> result = NetCommonTools.AnalysisData<NetRouletteData>(ev.eventValue);

            // Game data changes only on Success; if RouletteData.Create returns null, the
            // previously stored data stays in place.
            if (result.errcode == (int)NetErrorCode.Success)
            {
                RouletteData rouletteData = RouletteData.Create(result.data);
                if (rouletteData != null)
                {
                    ManagerHelper.GetGameDataManager().SetRouletteData(rouletteData);
                }
            }

            EventHelper.OnRespone("connector.rouletteHandler.getData", result.errcode);
        }

        /// <summary>
        /// 发起转一次求
        /// </summary>
        public static void SendRequestTurnOneRoulette()
        {
            JsonObject dataObj = new JsonObject();
            dataObj[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.rouletteHandler.turnOne", dataObj);
        }

        public static void OnResponeTurnOneRoulette(NetEventBase ev)
        {
            CommonResult<NetTurnRouletteData> result = NetCommonTools.AnalysisData<NetTurnRouletteData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                // The won item is recorded only if getData has already stored roulette data;
                // otherwise only the diamond count changes.
                RouletteData rouletteData = ManagerHelper.GetGameDataManager().GetRouletteData();
                if (rouletteData != null)
                {
                    rouletteData.GetItems.Add(result.data.ItemId);
                }

                PlayerInfo playerInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                if (playerInfo != null)
                {
                    // Diamond is overwritten with the server's value, not reduced by a cost, so
                    // the client shows whatever total the server sent.
                    playerInfo.Diamond = result.data.Diamond;
                }
            }
            // The event is raised for every errcode, so listeners must check the code before using
            // ItemId; a refusal may come with no data.
            EventCustom eventCustom = new EventCustom("connector.rouletteHandler.turnOne");
            eventCustom.SetInt("ItemId", result.data != null ? result.data.ItemId : 0);
            EventHelper.OnRespone(eventCustom, result.errcode);
        }
    }
}
