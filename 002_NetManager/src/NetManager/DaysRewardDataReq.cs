/*
 * Fetches login-day rewards by sending the GUID; on success the reply's rewardInfo is stored as
 * the login reward list and playerReward as the player's reward state, and the errcode is always
 * reported to listeners.
 */
using SimpleJson;

namespace NetManager
{
    public class DaysRewardDataReq
    {
        private const string KEY_GUID = "GUID";

        public static void SendReqeustGetDaysRewardData()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.activityHandler.sendPlayerLoginReward", json);
        }
        public static void OnResponeGetDaysRewardData(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<LoginDaysRewardData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // The two parts of the reply are stored separately, rewardInfo first.
                PlayerDataManager.GetInstance().SetLoginRewardList(res.data.rewardInfo);
                PlayerDataManager.GetInstance().SetPlayerReward(res.data.playerReward);
            }

            EventHelper.OnRespone("connector.activityHandler.sendPlayerLoginReward", res.errcode);
        }
    }
}
