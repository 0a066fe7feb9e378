using System.Collections.Generic;
using SimpleJson;
namespace NetManager
{
    /// <summary>
    /// 保存阵容
    /// </summary>
    public class TeamDataReq
    {
        //响应字段
        private const string KEY_GUID = "GUID";
        private const string KEY_MAINTEAM = "MAINTEAM";
        private const string KEY_TEAMA = "TEAMA";
        private const string KEY_TEAMB = "TEAMB";

        /// <summary>
        /// The teams waiting for the server; they become the player's teams on success.
        /// </summary>
        private static int[] m_TeamA;
        private static int[] m_TeamB;

        public static void SendRequestSaveFormation(int mainTeam, int[] teamA, int[] teamB)
        {
            m_TeamA = teamA;
            m_TeamB = teamB;
            JsonObject jsonDic = new JsonObject();
            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_MAINTEAM] = mainTeam;
            jsonDic[KEY_TEAMA] = teamA;
            jsonDic[KEY_TEAMB] = teamB;
            ManagerHelper.GetNetManager().SendMessage("connector.soldierHandler.saveFormation", jsonDic);
        }

        public static void OnResponseSaveFormation(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);
            if (result.errcode == -1)
            {
                PlayerDataManager.GetInstance().SetPlayerTemaA(new List<int>(m_TeamA));
                PlayerDataManager.GetInstance().SetPlayerTemaB(new List<int>(m_TeamB));
                ManagerHelper.GetGameDataManager().GetPlayerInfo().CalculateTeamAddition();
            }

            EventHelper.OnRespone("connector.soldierHandler.saveFormation", result.errcode);
        }
    }
}
