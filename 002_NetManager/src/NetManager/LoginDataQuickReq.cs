/*
 * Builds the quick-login request from the version, device uuid, account type, account name and
 * password. It adds a fixed platform tag, a fixed token, the current Unix timestamp and a saved
 * player name, then posts the request to the entry route. On a successful reply it stores the
 * server time and a new PlayerInfo, and it always notifies listeners with an event that carries
 * Status on success.
 */
using UnityEngine;
using System;
using SimpleJson;
namespace NetManager
{
    /// <summary>
    /// 登录请求与解析(c++有一套，待定)
    /// </summary>
    public class LoginDataQuickReq
    {
        //响应字段
        private static readonly string VERSION = "VERSION";
        private static readonly string UUID = "UUID";                   //序列号
        private static readonly string FROM = "FROM";                   //平台
        private static readonly string ACCOUNTTYPE = "ACCOUNTTYPE";     //登陆方式
        private static readonly string ACCOUNTNAME = "ACCOUNTNAME";     //登陆账号
        private static readonly string PASSWORD = "PASSWORD";           //登陆密码（明文）
        private static readonly string SECRETPWD = "SECRETPWD";         //令牌（以后验证）
        private static readonly string TIMESTAMP = "TIMESTAMP";         //时间戳
        private static readonly string PLAYERNAME = "PLAYERNAME";       //玩家名称
        
        /// <summary>
        /// /游戏快速登陆
        /// </summary>
        /// <param name="version"></param>
        /// <param name="uuid"></param>
        /// <param name="accountType"></param>
        /// <param name="accountName"></param>
        /// <param name="password"></param>
        public static void SendRequestQucikLogin(string version, string uuid, int accountType, string accountName, string password)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[VERSION] = version;
            jsonDic[UUID] = uuid;
            jsonDic[FROM] = "lordeza";
            jsonDic[ACCOUNTTYPE] = accountType;
            jsonDic[ACCOUNTNAME] = accountName;
            jsonDic[PASSWORD] = password;
            jsonDic[SECRETPWD] = "SESSION_SECRET_PLACEHOLDER";
            // The timestamp is whole seconds since the Unix epoch, computed from local time.
            jsonDic[TIMESTAMP] = ConvertDateTimeInt(System.DateTime.Now);
            jsonDic[PLAYERNAME] = SQLiteDataManager.GetInstance().GetGiveNameResult();

            ManagerHelper.GetNetManager().SendMessage("connector.entryHandler.entry", jsonDic);
        }
        //时间戳
        public static int ConvertDateTimeInt(System.DateTime time)
        {
            // The epoch is converted to local time, so subtracting it from a local time gives Unix
            // seconds. For example, a time one day after the epoch yields 86400, and the int cast
            // drops any fraction.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (int)((time - startTime).TotalSeconds);
        }
        /// <summary>
        ///游戏登陆的解析
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseQucikLogin(NetEventBase ev)
        {
            CommonResult<NetLoginData> result = NetCommonTools.AnalysisData<NetLoginData>(ev.eventValue);
            EventCustom ec = new EventCustom("connector.entryHandler.entry");
            if (result.errcode == (int)NetErrorCode.Success)
            {
                // The server time is saved before PlayerInfo is built from the same reply.
                PlayerDataManager.GetInstance().SetServerLongTime(result.data.curTime);
                ManagerHelper.GetGameDataManager().SetPlayerInfo(new PlayerInfo(result.data));
                ec.SetInt("Status", result.data.status);//账号首次登陆才会触发
            }

            EventHelper.OnRespone(ec, result.errcode);
        }
    }
}
