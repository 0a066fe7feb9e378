/*
 * Parses the reply to the upgrade request, stores its data only when the error code is Success,
 * then announces the response with that error code whether or not it succeeded.
 */
namespace NetManager
{
    /// <summary>
    /// 强化: Lua sends connector.upgradeHandler.clickUpgrade; the reply is kept in
    /// PlayerDataManager.UpgradeData.
    /// </summary>
    public class UpgradeDataReq
    {
        public static void OnResponseUpgrade(NetEventBase ev)
        {
            CommonResult<UpgradeData> result = NetCommonTools.AnalysisData<UpgradeData>(ev.eventValue);
            if (result.errcode == (int)NetErrorCode.Success)
            {
                // This runs before the response event, so handlers of that event already see the
                // new data.
                PlayerDataManager.GetInstance().UpgradeData.SetValue(result.data);
            }

            EventHelper.OnRespone("connector.upgradeHandler.clickUpgrade", result.errcode);
        }
    }
}
