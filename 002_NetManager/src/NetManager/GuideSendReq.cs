/*
 * Reports finished guide steps to the server and forwards the reply's errcode to listeners;
 * nothing is stored locally.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
namespace NetManager
{
    /// <summary>
    /// 引导请求与解析
    /// </summary>
    public class GuideSendReq
    {
        //响应字段
        private const string KEY_GUID = "GUID";
        private const string KEY_GUIDEID = "KEYID";

        public static void SendRequestGuideData(List<int> guideId)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            // The whole id list goes under the single wire key KEYID, so several steps can be
            // reported in one request.
            jsonDic[KEY_GUIDEID] = guideId;

            ManagerHelper.GetNetManager().SendMessage("connector.playerHandler.addGuide", jsonDic);
        }

        public static void OnResponseGuideData(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
            }

            EventHelper.OnRespone("connector.playerHandler.addGuide", result.errcode);
        }
    }
}
