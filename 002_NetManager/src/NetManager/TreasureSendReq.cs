namespace NetManager
{
    /// <summary>
    /// 宝物新标记: Lua clears the labels locally (PlayerDataManager.FlushTreasures) and sends
    /// connector.itemHandler.resetTreasureLabel; the reply carries only errcode.
    /// </summary>
    public class TreasureSendReq
    {
        public static void OnResponseSendTreasure(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            EventHelper.OnRespone("connector.itemHandler.resetTreasureLabel", result.errcode);
        }
    }
}
