using System.Collections.Generic;
using SimpleJson;
namespace NetManager
{
    /// <summary>
    /// 角色贩售、加锁与吞噬
    /// </summary>
    public class SoldierDataReq
    {
        //响应字段
        private const string KEY_GUID = "GUID";
        private const string KEY_PSID = "PSID";
        private const string KEY_PSIDS = "PSIDS";
        private const string KEY_RESOURCE = "RESOURCE";

        /// <summary>
        /// The soldier whose lock is waiting for the server. A second request sent before the reply
        /// overwrites it.
        /// </summary>
        private static int m_LockSoldierId;

        public static void SendRequestSellSoldier(int soldierId)
        {
            List<int> soldiers = new List<int>();
            soldiers.Add(soldierId);
            SendRequestSellSoldiers(soldiers);
        }

        public static void SendRequestSellSoldiers(List<int> soldierIds)
        {
            JsonObject jsonDic = new JsonObject();
            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_PSIDS] = soldierIds;
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.sellSoldier", jsonDic);
        }

        /// <summary>
        /// The screens remove the sold soldiers and add the gold themselves.
        /// </summary>
        public static void OnResponseSellSoldiers(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            EventHelper.OnRespone("connector.soldierHandler.sellSoldier", result.errcode);
        }

        /// <summary>
        /// 加锁或解锁
        /// </summary>
        public static void SendRequestUpdateLockState(int soldierId)
        {
            m_LockSoldierId = soldierId;
            JsonObject jsonDic = new JsonObject();
            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_PSID] = soldierId;
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.lockSoldier", jsonDic);
        }

        /// <summary>
        /// On success the soldier's lock flips between 1 (locked) and 0, before the screens redraw
        /// it.
        /// </summary>
        public static void OnResponseUpdateLockState(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);
            if (result.errcode == (int)NetErrorCode.Success)
            {
                PlayerSoldier soldier = PlayerDataManager.GetInstance().FindSoldier(m_LockSoldierId);
                if (soldier != null)
                {
                    soldier.locked = soldier.locked == 1 ? 0 : 1;
                }
            }

            EventHelper.OnRespone("connector.soldierHandler.lockSoldier", result.errcode);
        }

        /// <summary>
        /// 吞噬: the resource soldiers are fed to the soldier psid.
        /// </summary>
        public static void SendRequestCompoundSoldier(int psid, List<int> resourceIds)
        {
            JsonObject jsonDic = new JsonObject();
            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_PSID] = psid;
            jsonDic[KEY_RESOURCE] = resourceIds;
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.addSoldierExp", jsonDic);
        }

        /// <summary>
        /// The screens settle the result they computed once the server accepts it.
        /// </summary>
        public static void OnResponseCompoundSoldier(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            EventHelper.OnRespone("connector.soldierHandler.addSoldierExp", result.errcode);
        }
    }
}
