/*
 * Sends the formation to the server and, when the reply arrives, applies it to the local soldier
 * list. The two arrays stored at send time are the only link between SendRequestSaveFormation and
 * OnResponseSaveFormation, so the request must come first, and a second save sent before the reply
 * replaces them. EventHelper.OnRespone is raised for any errcode, after the local update when the
 * save succeeded.
 */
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
        /// The teams waiting for the server; on success each soldier takes its team mark and slot
        /// from them, the team lists follow, and every soldier's team bonus is counted again.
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
            if (result.errcode == (int)NetErrorCode.Success)
            {
                List<PlayerSoldier> soldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers();
                for (int i = 0; i < soldiers.Count; i++)
                {
                    // Resetting first means a soldier found in neither array ends with mark 0 and
                    // slot 0.
                    soldiers[i].mark = 0;
                    soldiers[i].teamPos = 0;
                    SetTeam(soldiers[i], m_TeamA, TeamMark.ATeam);
                    // B is applied after A, so an id that appears in both arrays ends in team B.
                    SetTeam(soldiers[i], m_TeamB, TeamMark.BTeam);
                }
                PlayerDataManager.GetInstance().SetPlayerSoldiers(soldiers);
                // This second pass runs only after every soldier's mark and slot are set and the
                // list has been stored.
                for (int i = 0; i < soldiers.Count; i++)
                {
                    soldiers[i].CalculateFamilyAddition();
                }
            }

            EventHelper.OnRespone("connector.soldierHandler.saveFormation", result.errcode);
        }

        private static void SetTeam(PlayerSoldier soldier, int[] team, int mark)
        {
            // The slot is the zero-based index in the array. For example, id 57 at index 2 of
            // teamA gives mark ATeam and teamPos 2.
            int pos = System.Array.IndexOf(team, soldier.id);
            if (pos >= 0)
            {
                soldier.mark = mark;
                soldier.teamPos = pos;
            }
        }
    }
}
