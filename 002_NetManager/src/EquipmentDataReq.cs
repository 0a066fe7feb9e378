/*
 * Sends equipment requests to the server and applies the replies to local game data. The requests
 * cover fetching the full list, selling, wearing, taking off, upgrading and transferring levels.
 * Each Send method builds a JsonObject with the player GUID plus the ids it is given, and posts it
 * to a connector.equipmentHandler route. The matching OnRespone method parses the reply with
 * NetCommonTools.AnalysisData and changes cached equipment, soldiers, items or gold only when
 * errcode is -1. Every handler then calls EventHelper.OnRespone with the route and errcode, so
 * listeners hear of failures too, and replies are applied from the server's data rather than from
 * what was sent.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class EquipmentDataReq/*装备数据*/
{
    //响应字段
    private static readonly string KEY_GUID = "GUID";
    private static readonly string KEY_SOLDIERID = "SOLDIERID";
    private static readonly string KEY_EQUIPMENTID = "EQUIPMENTID";
    /// <summary>
    /// Key for the target piece, written only by the transfer request.
    /// </summary>
    private static readonly string KEY_EQUIPMENTTARGETID = "EQUIPMENTTARGETID";

    //获取装备请求数据
    public static void SendRequestGetEquipmentData()
    {
        JsonObject jsonDic = new JsonObject();

        // Every request in this class sends the player GUID under this same key.
        jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();

        ManagerHelper.GetNetManager().SendMessage("connector.equipmentHandler.get", jsonDic);
    }

    //获取装备解析数据
    public static void OnResponeGetEquipmentData(NetEventBase ev)
    {
        CommonResult<List<NetEquipmentData>> result = NetCommonTools.AnalysisData<List<NetEquipmentData>>(ev.eventValue);

        // On any errcode other than -1 the cached equipment list is left as it was.
        if (result.errcode == -1)
        {
            // Clearing first makes the server list replace the cache instead of merging into it;
            // an empty list leaves no equipment cached.
            ManagerHelper.GetGameDataManager().ClearEquipmentData();

            for (int i = 0; i < result.data.Count; i ++)
            {
                ManagerHelper.GetGameDataManager().AddEquipmentData(EquipmentData.Create(result.data[i]));
            }
        }

        // Listeners are notified on success and failure alike, so they must check the errcode
        // themselves.
        EventHelper.OnRespone("connector.equipmentHandler.get", result.errcode);
    }

    //出售装备请求数据
    public static void SendRequestSellEquipment(int equipmentId)
    {
        JsonObject jsonDic = new JsonObject();

        jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
        jsonDic[KEY_EQUIPMENTID] = equipmentId;

        ManagerHelper.GetNetManager().SendMessage("connector.equipmentHandler.sell", jsonDic);
    }

    //出售装备解析数据
    public static void OnResponeSellEquipment(NetEventBase ev)
    {
        // The event is built before parsing so it can carry EquipmentId on success; on failure it
        // is sent without that value.
        EventCustom evs = new EventCustom("connector.equipmentHandler.sell");

        CommonResult<NetSellEquipment> result = NetCommonTools.AnalysisData<NetSellEquipment>(ev.eventValue);

        // On success the sold piece is removed from the cache before gold is updated, using the id
        // from the reply rather than the request argument.
        if (result.errcode == -1)
        {
            //移除数据
            ManagerHelper.GetGameDataManager().RemoveEquipmentData(result.data.EquipmentId);

            //设置金币
            PlayerInfo playerData = ManagerHelper.GetGameDataManager().GetPlayerInfo();

            // Gold is overwritten with the server's total, not incremented; when no player info is
            // cached, only the event value is set.
            if (playerData != null)
            {
                playerData.Gold = result.data.Gold;
            }

            evs.SetInt("EquipmentId", result.data.EquipmentId);
        }

        EventHelper.OnRespone(evs, result.errcode);
    }

    //装备装备请求数据
    public static void SendRequestPutOnEquipment(int soldierId, int equipmentId)
    {
        JsonObject jsonDic = new JsonObject();

        jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
        jsonDic[KEY_SOLDIERID] = soldierId;
        jsonDic[KEY_EQUIPMENTID] = equipmentId;

        ManagerHelper.GetNetManager().SendMessage("connector.equipmentHandler.putOn", jsonDic);
    }

    //装备装备解析数据
    public static void OnResponePutOnEquipment(NetEventBase ev)
    {
        EventCustom evs = new EventCustom("connector.equipmentHandler.putOn");

        CommonResult<NetWearEquipment> result = NetCommonTools.AnalysisData<NetWearEquipment>(ev.eventValue);

        if (result.errcode == -1)
        {
            // If the piece is not cached nothing changes locally, yet EquipmentId is still set on
            // the event below.
            EquipmentData equipmentData = ManagerHelper.GetGameDataManager().GetEquipmentData(result.data.EquipmentId);
            if (equipmentData != null)
            {
                //先脱下装备上的
                PlayerSoldier playerSoldier = null;
                // A SoldierId of -1 marks a piece no soldier wears, the same value the take-off
                // reply writes. Otherwise the current wearer first frees the piece's part slot, so
                // the piece is not left on two soldiers at once.
                if (equipmentData.SoldierId != -1)
                {
                    playerSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(equipmentData.SoldierId);

                    if (playerSoldier != null)
                    {
                        playerSoldier.PutOffEquipment(equipmentData.GetBaseData().Parts);
                    }
                }
                //再佩戴
                playerSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(result.data.SoldierId);
                // The new wearer comes from the reply's SoldierId, and the piece records that id
                // afterwards even when no such soldier is cached.
                if (playerSoldier != null)
                {
                    // Any id other than -1 returned by PutOnEquipment is passed to listeners as
                    // OffEquipmentId.
                    int offEquipmentId = playerSoldier.PutOnEquipment(equipmentData);

                    if (offEquipmentId != -1)
                    {
                        evs.SetInt("OffEquipmentId", offEquipmentId);
                    }
                }
                //设置土兵Id
                equipmentData.SoldierId = result.data.SoldierId;
            }

            evs.SetInt("EquipmentId", result.data.EquipmentId);
        }

        EventHelper.OnRespone(evs, result.errcode);
    }

    //脱掉装备请求数据
    public static void SendRequestPutOffEquipment(int soldierId, int equipmentId)
    {
        JsonObject jsonDic = new JsonObject();

        jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();

        jsonDic[KEY_EQUIPMENTID] = equipmentId;

        ManagerHelper.GetNetManager().SendMessage("connector.equipmentHandler.putOff", jsonDic);
    }

    //脱掉装备解析数据
    public static void OnResponePutOffEquipment(NetEventBase ev)
    {
        EventCustom evs = new EventCustom("connector.equipmentHandler.putOff");

        // The reply's data is a bare int: the id of the piece taken off.
        CommonResult<int> result = NetCommonTools.AnalysisData<int>(ev.eventValue);

        if (result.errcode == -1)
        {
            EquipmentData equipmentData = ManagerHelper.GetGameDataManager().GetEquipmentData(result.data);
            if (equipmentData != null)
            {
                // The wearer is looked up through the piece's cached SoldierId, not through
                // anything the reply sends.
                PlayerSoldier playerSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(equipmentData.SoldierId);
                if (playerSoldier != null)
                {
                    int offEquipmentId = playerSoldier.PutOffEquipment(equipmentData.GetBaseData().Parts);

                    if (offEquipmentId != -1)
                    {
                        // The event's EquipmentId holds the id returned by PutOffEquipment, and it
                        // is set only when that id is not -1.
                        evs.SetInt("EquipmentId", offEquipmentId);
                    }
                }
                // The piece is marked unworn even when its wearer was not found in the cache.
                equipmentData.SoldierId = -1;
            }
        }

        EventHelper.OnRespone(evs, result.errcode);
    }

    //装备进阶请求数据
    public static void SendRequestUpgradeEquipment(int equipmentId)
    {
        JsonObject jsonDic = new JsonObject();
        
        jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
        jsonDic[KEY_EQUIPMENTID] = equipmentId;

        ManagerHelper.GetNetManager().SendMessage("connector.equipmentHandler.upgrade", jsonDic);
    }
    
    //装备进阶解析数据
    public static void OnResponeUpgradeEquipment(NetEventBase ev)
    {
        CommonResult<NetUpgradeEquipment> result = NetCommonTools.AnalysisData<NetUpgradeEquipment>(ev.eventValue);
        
        if (result.errcode == -1)
        {
            EquipmentData equipmentData = ManagerHelper.GetGameDataManager().GetEquipmentData(result.data.EquipmentId);
            if (equipmentData != null)
            {
                // The level is stored before CalculateAddition runs, so the wearer's bonuses are
                // recomputed with the new level.
                equipmentData.Level = result.data.Level;
                if (equipmentData.SoldierId != -1)
                {
                    PlayerSoldier playerSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(equipmentData.SoldierId);

                    if (playerSoldier != null)
                    {
                        playerSoldier.CalculateAddition();
                    }
                }

                // Gold and consumed items are updated only when the upgraded piece is in the
                // cache; gold is overwritten with the server's total.
                PlayerInfo playerData = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                if (playerData != null)
                {
                    playerData.Gold = result.data.Gold;
                }

                List<NetDeleteItem> itemList = result.data.DeleteItems;
                for (int i = 0; i < itemList.Count; i ++)
                {
                    ItemData itemData = ManagerHelper.GetGameDataManager().GetItemDataByKeyId(itemList[i].ItemId);
                    if (itemData != null)
                    {
                        // Stacks larger than the consumed count shrink, and all others are
                        // removed. For example, Num 5 with ItemNum 3 leaves 2, while Num 3 with
                        // ItemNum 3, or Num 2 with ItemNum 5, removes the item.
                        if (itemData.Num > itemList[i].ItemNum)
                        {
                            itemData.Num -= itemList[i].ItemNum;
                        }
                        else
                        {
                            ManagerHelper.GetGameDataManager().RemoveItemData(itemData);
                        }
                    }
                }
            }
        }
        
        EventHelper.OnRespone("connector.equipmentHandler.upgrade", result.errcode);
    }

    //装备转移请求数据
    public static void SendRequestTransferEquipment(int equipmentId, int equipmentTargetId)
    {
        JsonObject jsonDic = new JsonObject();
        
        jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
        jsonDic[KEY_EQUIPMENTID] = equipmentId;
        jsonDic[KEY_EQUIPMENTTARGETID] = equipmentTargetId;

        ManagerHelper.GetNetManager().SendMessage("connector.equipmentHandler.transfer", jsonDic);
    }

    //装备转移解析数据
    public static void OnResponeTransferEquipment(NetEventBase ev)
    {
        CommonResult<NetTransferEquipment> result = NetCommonTools.AnalysisData<NetTransferEquipment>(ev.eventValue);

        if (result.errcode == -1)
        {
            // The source piece takes Level from the reply, the target piece takes TargetLevel, and
            // each cached wearer recalculates its bonuses.
            EquipmentData equipmentData = ManagerHelper.GetGameDataManager().GetEquipmentData(result.data.EquipmentId);
            if (equipmentData != null)
            {
                equipmentData.Level = result.data.Level;
                if (equipmentData.SoldierId != -1)
                {
                    PlayerSoldier playerSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(equipmentData.SoldierId);
                    
                    if (playerSoldier != null)
                    {
                        playerSoldier.CalculateAddition();
                    }
                }
            }

            // The same variable is reused for the target piece; a missing source piece does not
            // stop the target from being updated.
            equipmentData = ManagerHelper.GetGameDataManager().GetEquipmentData(result.data.TargetId);
            if (equipmentData != null)
            {
                equipmentData.Level = result.data.TargetLevel;
                if (equipmentData.SoldierId != -1)
                {
                    PlayerSoldier playerSoldier = ManagerHelper.GetGameDataManager().GetPlayerSoldier(equipmentData.SoldierId);

                    if (playerSoldier != null)
                    {
                        playerSoldier.CalculateAddition();
                    }
                }
            }
            
            // Unlike in the upgrade reply, gold here is set even when neither piece is cached.
            PlayerInfo playerData = ManagerHelper.GetGameDataManager().GetPlayerInfo();
            if (playerData != null)
            {
                playerData.Gold = result.data.Gold;
            }
        }
        
        EventHelper.OnRespone("connector.equipmentHandler.transfer", result.errcode);
    }
}
