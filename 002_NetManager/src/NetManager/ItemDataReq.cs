/*
 * Sends item requests (fetching the inventory, selling an item, raising a soldier's star) and
 * applies the replies. Each request carries the player GUID plus its arguments. Each reply is
 * parsed into a CommonResult, acted on only when errcode equals NetErrorCode.Success, and then
 * forwarded through EventHelper.OnRespone on the same route. Inventory replies fill the game data
 * manager, while sale and star replies publish a single int through PlayerDataManager values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJson;
namespace NetManager
{
    public class ItemDataReq/*依赖玩家数据*/
    {
        //响应字段
        private const string KEY_GUID = "GUID";
        private const string KEY_ITEMID = "ITEMID";
        private const string KEY_PSID = "PSID";
        private const string KEY_NUM = "NUM";

        //获取物品请求数据
        public static void SendRequestGetItemData()
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
           
            ManagerHelper.GetNetManager().SendMessage("connector.itemHandler.sendPlayerItem", jsonDic);
        }

        //获取物品解析数据
        public static void OnResponeGetItemData(NetEventBase ev)
        {
            CommonResult<List<NetItemData>> result = NetCommonTools.AnalysisData<List<NetItemData>>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                // The item cache is cleared so the reply replaces it; an empty list leaves the
                // cache empty.
                ManagerHelper.GetGameDataManager().ClearItemData();

                for (int i = 0; i < result.data.Count; i ++)
                {
                    // Entries of the prop type are recorded as player prop skills with their
                    // count, instead of going into the item cache.
                    if (result.data[i].Type == (int) ItemType.IT_Prop)
                    {
                        PlayerDataManager.GetInstance().AddPlayerPropSkill(result.data[i].ItemId, result.data[i].Num);                        
                    }
                    else
                    {
                        ItemData itemData = new ItemData(result.data[i]);
                        ManagerHelper.GetGameDataManager().AddItemData(itemData);
                    }
                }
            }


            EventHelper.OnRespone("connector.itemHandler.sendPlayerItem", result.errcode);
        }

        //出售物品请求数据
        public static void SendRequestSellItem(int itemId, int num)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_ITEMID] = itemId;
            jsonDic[KEY_NUM] = num;
            ManagerHelper.GetNetManager().SendMessage("connector.itemHandler.sellItem", jsonDic);
        }

        //出售物品解析数据
        public static void OnResponeSellItem(NetEventBase ev)
        {
            CommonResult<int> result = NetCommonTools.AnalysisData<int>(ev.eventValue);
            // The sale reply's int is published through sellGetGold; nothing else changes locally.
            if (result.errcode == (int)NetErrorCode.Success)
            {
                //dataChange
                PlayerDataManager.GetInstance().sellGetGold.SetValue(result.data);
            }

            EventHelper.OnRespone("connector.itemHandler.sellItem", result.errcode);
        }
        //突破
        //突破土兵请求数据
        public static void SendRequestEvolveSoldier(int psid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_PSID] = psid;


            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.upSoldierStar", jsonDic);
        }

        //突破土兵解析数据
        public static void OnResponeEvolveSoldier(NetEventBase ev)
        {
            CommonResult<int> result = NetCommonTools.AnalysisData<int>(ev.eventValue);
            // The star-up reply's int is published through evoleResultId for anyone observing that
            // value.
            if (result.errcode == (int)NetErrorCode.Success)
            {
                //dataChange
                PlayerDataManager.GetInstance().evoleResultId.SetValue(result.data);
            }

            EventHelper.OnRespone("connector.soldierHandler.upSoldierStar", result.errcode);
        }


    }
}
