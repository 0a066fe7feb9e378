/*
 * Sends the shop and activity requests and handles their responses: month-card purchase and data,
 * VIP purchase, fund entry, fund purchase, fund level rewards, and activity data. Each sender
 * builds a JsonObject holding the player's GUID, adds PTYPE and LEVEL only for the fund level
 * reward, and passes it to the net manager under a route. Each handler casts the event value to a
 * JsonObject, parses it into a result that carries an error code, and on success usually writes
 * the data into PlayerDataManager. Each handler then reports the error code through
 * EventHelper.OnRespone under the same route its sender used.
 */
using UnityEngine;
using SimpleJson;

namespace NetManager {
    public static class ActivityDataReq {
        /// <summary>
        /// GUID goes into every request in this class; PTYPE and LEVEL are used only by
        /// SendRequestGetFundLvReward.
        /// </summary>
        private const string KEY_GUID  = "GUID";
        private const string KEY_PTYPE = "PTYPE";
        private const string KEY_LEVEL = "LEVEL";

        /// <summary>
        /// 请求购买月卡
        /// </summary>
        public static void SendRequestBuyMCard () {
            JsonObject jo = new JsonObject ();
            jo[KEY_GUID] = PlayerDataManager.GetInstance ().GetPlayerGUID ();

            ManagerHelper.GetNetManager ().SendMessage ("connector.shopHandler.buyMonthCard",jo);
        }

        /// <summary>
        /// 购买月卡返回
        /// </summary>
        /// <param name="ev">Ev.</param>
        public static void OnResponseBuyMCard (NetEventBase ev) {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData> ((JsonObject) ev.eventValue);

            // Nothing from this response is stored; only the error code is reported, whether the
            // call succeeded or failed.
            EventHelper.OnRespone ("connector.shopHandler.buyMonthCard",result.errcode);;
        }


        /// <summary>
        /// 请求月卡数据
        /// </summary>
        public static void SendRequestGetMCardData () {
            JsonObject jo = new JsonObject ();
            jo[KEY_GUID] = PlayerDataManager.GetInstance ().GetPlayerGUID ();

            ManagerHelper.GetNetManager ().SendMessage ("connector.shopHandler.getMonthCardData",jo);
        }

        /// <summary>
        /// 月卡数据返回
        /// </summary>
        /// <param name="ev">Ev.</param>
        public static void OnResponseGetMCardData (NetEventBase ev) {
            CommonResult<MonthCardData> result = NetCommonTools.AnalysisData<MonthCardData> ((JsonObject) ev.eventValue);
            // Only a successful response changes state, and only the days field is kept; on
            // failure the previous monthcardData stays as it was.
            if (result.errcode == (int)NetErrorCode.Success) {
                PlayerDataManager.GetInstance ().monthcardData = result.data.days;
            }

            EventHelper.OnRespone ("connector.shopHandler.getMonthCardData",result.errcode);
        }

        /// <summary>
        /// 买VIP
        /// </summary>
        public static void SendRequestBuyVIP () {
            JsonObject jo = new JsonObject ();
            jo[KEY_GUID] = PlayerDataManager.GetInstance ().GetPlayerGUID ();

            ManagerHelper.GetNetManager ().SendMessage ("connector.shopHandler.buyVIP",jo);
        }

        /// <summary>
        /// 买VIP返回
        /// </summary>
        /// <param name="ev">Ev.</param>
        public static void OnResponseBuyVIP (NetEventBase ev) {
            // The payload here is a bare int rather than an object, and it goes straight to
            // setVipTime.
            CommonResult<int> result = NetCommonTools.AnalysisData<int> ((JsonObject) ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success) {
                PlayerDataManager.GetInstance().setVipTime(result.data);
            }

            EventHelper.OnRespone ("connector.shopHandler.buyVIP",result.errcode);
        }

        /// <summary>
        /// 请求基金数据
        /// </summary>
        public static void SendRequestGetFundData () {
            JsonObject jo = new JsonObject ();
            jo[KEY_GUID] = PlayerDataManager.GetInstance ().GetPlayerGUID ();

            ManagerHelper.GetNetManager ().SendMessage ("connector.shopHandler.entryFund",jo);
        }

        /// <summary>
        /// 基金数据返回
        /// </summary>
        /// <param name="ev">Ev.</param>
        public static void OnResponseGetFundData (NetEventBase ev) {
            CommonResult<FundData> result = NetCommonTools.AnalysisData<FundData> ((JsonObject) ev.eventValue);
            if (result.errcode == (int)NetErrorCode.Success) {
                // The whole FundData object is replaced, not merged, so fields the server leaves
                // out are lost.
                PlayerDataManager.GetInstance ().fundData = result.data;
            }

            EventHelper.OnRespone ("connector.shopHandler.entryFund",result.errcode);
        }

        /// <summary>
        /// 请求购买基金
        /// </summary>
        public static void SendRequestBuyFund () {
            JsonObject jo = new JsonObject ();
            jo[KEY_GUID] = PlayerDataManager.GetInstance ().GetPlayerGUID ();

            ManagerHelper.GetNetManager ().SendMessage ("connector.shopHandler.buyFund",jo);
        }

        /// <summary>
        /// 购买基金返回
        /// </summary>
        /// <param name="ev">Ev.</param>
        public static void OnResponseBuyFund (NetEventBase ev) {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData> ((JsonObject) ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success) {
                // A successful fund purchase does not touch fundData; it only raises the locally
                // held mail version by one, so 5 becomes 6. VersionData.Value must already be set,
                // or this line throws.
                PlayerDataManager.GetInstance ().VersionData.Value.mailVersion++;
            }

            EventHelper.OnRespone ("connector.shopHandler.buyFund",result.errcode);;
        }

        /// <summary>
        /// 领取基金每级奖励
        /// </summary>
        /// <param name="pType">P type.</param>
        /// <param name="level">Level.</param>
        public static void SendRequestGetFundLvReward (int pType,int level) {
            JsonObject jo = new JsonObject ();
            jo[KEY_GUID] = PlayerDataManager.GetInstance ().GetPlayerGUID ();
            // pType and level are sent exactly as given; no range check is made here.
            jo[KEY_PTYPE] = pType;
            jo[KEY_LEVEL] = level;

            ManagerHelper.GetNetManager ().SendMessage ("connector.shopHandler.getFundReward",jo);
        }

        /// <summary>
        /// 领取记金奖励返回
        /// </summary>
        /// <param name="ev">Ev.</param>
        public static void OnResponseGetFundLvReward (NetEventBase ev) {
            CommonResult<FundData> result = NetCommonTools.AnalysisData<FundData> ((JsonObject)ev.eventValue);
            if (result.errcode == (int)NetErrorCode.Success) {
                // The reward response carries a full FundData that replaces the stored one, just
                // as the entry response does.
                PlayerDataManager.GetInstance ().fundData = result.data;
            }

            EventHelper.OnRespone ("connector.shopHandler.getFundReward",result.errcode);;
        }
        /// <summary>
        /// 请求精彩活动数据
        /// </summary>
        public static void SendRequestGetActivityData(){
            JsonObject jo = new JsonObject();
            jo[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();

            // This route comes from the CGNetConst constant, and the handler reports under the
            // same constant so the two stay matched.
            ManagerHelper.GetNetManager().SendMessage(CGNetConst.ROUTE_ACTIVITY_GETDATA,jo);
        }
        /// <summary>
        /// 精彩活动返回
        /// </summary>
        /// <param name="ev">Ev.</param>
        public static void OnResponseGetActivityData(NetEventBase ev) {
            // Unlike the other handlers, this one uses MapData with NetBaseData and reads only the
            // error code, so no activity data is stored here.
            var result = NetCommonTools.MapData<NetBaseData>((JsonObject)ev.eventValue);

			EventHelper.OnRespone (CGNetConst.ROUTE_ACTIVITY_GETDATA,result.errcode);
		}
	}
}
