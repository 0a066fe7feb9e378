/*
 * Claims a chapter's reward by sending the GUID and chapter id; on success each returned item is
 * added to the player through PublicTools.AddCommonItem, and the errcode is then reported to
 * listeners.
 */
using SimpleJson;
using System.Collections.Generic;

namespace NetManager
{
    public class ChapterRewardDataReq
    {
        private const string KEY_GUID = "GUID";
        private const string KEY_CHAPTER = "CHAPTER";
        public static void SendRequestChapterReward(int chapterId)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_CHAPTER] = chapterId;
            ManagerHelper.GetNetManager().SendMessage("connector.activityHandler.getChapterReward", json);
        }
        public static void OnResponseChapterReward(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<List<CommonItem>>(ev.eventValue);
            // An empty item list adds nothing, but listeners are still notified below.
            if (res.errcode == (int)NetErrorCode.Success && res.data.Count != 0)
            {
                for (int i = 0; i < res.data.Count; i++)
                {
                    PublicTools.AddCommonItem(res.data[i]);
                }
            }

            EventHelper.OnRespone("connector.activityHandler.getChapterReward", res.errcode);
        }
    }
}
