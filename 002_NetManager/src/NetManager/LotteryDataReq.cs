/*
 * Reads the player's draw counters and performs draws. The info reply copies four counters from
 * the server into a LotteryTimeData held by the game data manager. A draw reply then increments
 * the matching counter locally, adds the won items, overwrites Gold, Friend and Diamond, and
 * publishes the item list. Both replies end by notifying listeners with the errcode.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
namespace NetManager
{
    /// <summary>
    /// 扭蛋数据请求与解析
    /// </summary>
    public class LotteryDataReq
    {
        //响应字段
        private const string KEY_GUID = "GUID";
        private const string LOTTERY_ID = "LOTTERYID";

        //扭蛋时间请求
        public static void SendRequestLotteryInfo()
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();

            ManagerHelper.GetNetManager().SendMessage("connector.lotteryHandler.getLottery", jsonDic);
        }

        //扭蛋时间解析
        public static void OnResponeLotteryInfo(NetEventBase ev)
        {
            CommonResult<NetLotteryData> result = NetCommonTools.AnalysisData<NetLotteryData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                // A new LotteryTimeData replaces the cached one, so all four counters come from
                // the server.
                LotteryTimeData lotteryTimeData = new LotteryTimeData();
                lotteryTimeData.SoldierFriendTime = result.data.FrTime;
                lotteryTimeData.SoldierNormalTime = result.data.NorTime;
                lotteryTimeData.EquipFriendTime = result.data.EFrTime;
                lotteryTimeData.EquipNormalTime = result.data.ENorTime;

                ManagerHelper.GetGameDataManager().SetLotteryTimeData(lotteryTimeData);
            }

            EventHelper.OnRespone("connector.lotteryHandler.getLottery", result.errcode);
        }

        //扭蛋请求
        public static void SendRequestLottery(int id)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[LOTTERY_ID] = id;

            ManagerHelper.GetNetManager().SendMessage("connector.lotteryHandler.lottery", jsonDic);
        }

        //扭蛋解析
        public static void OnResponeLotteryResult(NetEventBase ev)
        {
            CommonResult<NetLotteryResult> result = NetCommonTools.AnalysisData<NetLotteryResult>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                LotteryTimeData lotteryTimeData = ManagerHelper.GetGameDataManager().GetLotteryTimeData();

                // Draw ids 1, 2, 7 and 8 each increment one counter: SoldierFriendTime,
                // SoldierNormalTime, EquipFriendTime and EquipNormalTime, in that order. Any other
                // id leaves every counter unchanged.
                if (result.data.LotteryId == 1)
                {
                    lotteryTimeData.SoldierFriendTime ++;
                }
                else if (result.data.LotteryId == 2)
                {
                    lotteryTimeData.SoldierNormalTime++;
                }
                else if (result.data.LotteryId == 7)
                {
                    lotteryTimeData.EquipFriendTime++;
                }
                else if (result.data.LotteryId == 8)
                {
                    lotteryTimeData.EquipNormalTime++;
                }

                List<CommonItem> item = result.data.Items;

                // Each won item goes through PublicTools.AddCommonItem before the list is
                // published.
                for (int i = 0; i < item.Count; i ++)
                {
                    PublicTools.AddCommonItem(item[i]);
                }

                PlayerInfo playerData = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                if (playerData != null)
                {
                    playerData.Gold = result.data.Gold;
                    playerData.Friend = result.data.Friend;
                    playerData.Diamond = result.data.Diamond;
                }

                //dataChange
                PlayerDataManager.GetInstance().LotteryResultData.SetValue(item);
            }

            // The event name is taken from the incoming event rather than from a fixed route
            // string.
            EventHelper.OnRespone(ev.eventName, result.errcode);
        }
    }
}
