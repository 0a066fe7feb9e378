/*
 * Handles three server pushes for a track PVP match. Each one parses the push as a CommonResult
 * and passes its errcode to EventHelper.OnRespone under the push's route name. Only the
 * battle-data push keeps its payload: on success it is stored in GameDataManager before the event
 * is raised, so listeners can read it when they are notified.
 */
namespace NetManager
{
    /// <summary>
    /// 轨迹对战: server pushes for the match (entry, battle data, no match found).
    /// </summary>
    public class TrackPVPDataReq
    {
        public static void OnNotifyTrackPVPEntry(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            EventHelper.OnRespone("onTrackPVPEntry", result.errcode);
        }

        public static void OnNotiftTrackPVPBattleData(NetEventBase ev)
        {
            CommonResult<TrackPVPBattleData> result = NetCommonTools.AnalysisData<TrackPVPBattleData>(ev.eventValue);
            if (result.errcode == (int)NetErrorCode.Success)
            {
                ManagerHelper.GetGameDataManager().SetTrackPVPBattleData(result.data);
            }

            EventHelper.OnRespone("onTrackPVPBattleData", result.errcode);
        }

        public static void OnNotifyTrackPVPMatchFail(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            EventHelper.OnRespone("onTrackPVPMatchFail", result.errcode);
        }
    }
}
