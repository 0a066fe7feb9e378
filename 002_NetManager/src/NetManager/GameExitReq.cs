/*
 * Sends the logout request with the player GUID and, when the reply arrives, only forwards its
 * errcode to listeners on the logout route.
 */
using UnityEngine;
using SimpleJson;
namespace NetManager
{
    /// <summary>
    /// 退出游戏
    /// </summary>
    public class GameExitReq
    {
        //响应字段
        private const string KEY_GUID = "GUID";

        /// <summary>
        /// 退出游戏的请求
        /// </summary>
        public static void SendRequestGameExit()
        {
            JsonObject jsonDic = new JsonObject();
            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.entryHandler.logout", jsonDic);
        }

        /// <summary>
        /// 退出游戏解析
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseGameExit(NetEventBase ev)
        {
            // Nothing is cleared locally on success; listeners on the logout route receive the
            // errcode either way.
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
            }

            EventHelper.OnRespone("connector.entryHandler.logout", result.errcode);
        }
    }
}
