/*
 * Gives Lua one static entry point per server request. Each method either posts a route with a
 * JSON body through the network manager or forwards its arguments unchanged to a request class for
 * mail, shops, equipment, soldiers, teams or versions. None of them checks arguments or keeps
 * state, so any validation and response handling happens in the called classes.
 */
using UnityEngine;
using NetManager;
using System.Collections.Generic;
namespace LuaFramework {
    public static class LuaNetworkHelper {
        public static void SendRequest(string route)
        {
            // Routes that take no data are sent with an empty string as the body.
            ManagerHelper.GetNetManager().SendMessage(route, string.Empty);
        }

        public static void SendRequest(string route, string jsonData)
        {
            // jsonData is passed through unchanged. The caller must send text the server route
            // accepts.
            ManagerHelper.GetNetManager().SendMessage(route, jsonData);
        }

        public static void SendRequestEntryGoldFight(int levelId)
        {
            // Always sends an empty list and -1 for the remaining arguments, so only the level id
            // varies.
            BattleDataReq.SendRequestNormalFight(levelId, new List<int>(), -1);
        }

        public static void SendRequestGetDataVersion()
        {
            VersionReq.SendRequestVersion();
        }
        /// <summary>
        /// Differs from SendRequestGetDataVersion only in the request method it calls on
        /// VersionReq.
        /// </summary>
        public static void SendRequestVersionWithScene()
        {
            VersionReq.SendRequestVersionWithScene();
        }
        public static void SendRequestGetMailData()
        {
            MailDataReq.SendRequestGetMailData();
        }

        public static void SendRequestReceiveMail(int mailId)
        {
            MailDataReq.SendRequestReceiveMail(mailId);
        }

        public static void SendRequestReceiveAllMail()
        {
            MailDataReq.SendRequestReceiveAllMail();
        }
        //-------------转盘请求
        public static void SendRequestGetRoulette()
        {
           RouletteDataReq.SendRequestGetRoulette();
        }
        public static void SendRequestTurnOneRoulette()
        {
            RouletteDataReq.SendRequestTurnOneRoulette();
        }
        //------------抽奖请求
        public static void SendRequestLottery(int id)
        {
            LotteryDataReq.SendRequestLottery(id);
        }

        public static void SendRequestSellSoldier(int soldierId)
        {
            SoldierDataReq.SendRequestSellSoldier(soldierId);
        }

        public static void SendRequestSellEquipment(int equipmentId)
        {
            EquipmentDataReq.SendRequestSellEquipment(equipmentId);
        }

        public static void SendRequestPutOnEquipment(int soldierId, int equipmentId)
        {
            EquipmentDataReq.SendRequestPutOnEquipment(soldierId, equipmentId);
        }

        public static void SendRequestPutOffEquipment(int soldierId, int equipmentId)
        {
            EquipmentDataReq.SendRequestPutOffEquipment(soldierId, equipmentId);
        }

        public static void SendRequestUpgradeEquipment(int equipmentId)
        {
            EquipmentDataReq.SendRequestUpgradeEquipment(equipmentId);
        }

        public static void SendRequestTransferEquipment(int equipmentId, int equipmentTargetId)
        {
            EquipmentDataReq.SendRequestTransferEquipment(equipmentId, equipmentTargetId);
        }

        public static void SendRequestPvpShop(int refresh) {
            // refresh is forwarded as a plain int. Its values are set by PVPDataReq and the
            // server.
            PVPDataReq.SendRequestPvpShop(refresh);
        }

        public static void SendRequestPvpBuy(int goodid) {
            PVPDataReq.SendRequestPvpBuy(goodid);
        }


        public static void SendRequestCardShop(int refresh) {
            CardShopDataReq.SendRequestCardShop(refresh);
        }

        public static void SendRequestCardBuy(int goodid) {
            CardShopDataReq.SendRequestCardBuy(goodid);
        }

        public static void SendRequestSaveFormation(int mainTeam, int[] teamA, int[] teamB)
        {
            // The two team arrays are passed unchanged.
            TeamDataReq.SendRequestSaveFormation(mainTeam, teamA, teamB);
        }

        public static void SendRequestPlayerNameData(string str)
        {
            PlayerDataReq.SendRequestPlayerNameData(str);
        }

        public static void SendRequestUpdateLockState(int soldierId)
        {
            SoldierDataReq.SendRequestUpdateLockState(soldierId);
        }
    }
}
