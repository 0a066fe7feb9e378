using SimpleJson;
namespace NetManager
{
    /// <summary>
    /// 数据版本: the counters that light the "new" marks (mail, roulette, friend applications).
    /// </summary>
    public class VersionReq
    {
        //响应字段
        private const string KEY_GUID = "GUID";

        /// <summary>
        /// Set by SendRequestVersionWithScene: the next reply returns to the lobby.
        /// </summary>
        private static bool m_ToLobby = false;

        public static void SendRequestVersion()
        {
            JsonObject jsonDic = new JsonObject();
            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.playerHandler.getDataVersion", jsonDic);
        }

        /// <summary>
        /// Used by the screens' return buttons: fresh versions first, then the lobby.
        /// </summary>
        public static void SendRequestVersionWithScene()
        {
            m_ToLobby = true;
            SendRequestVersion();
        }

        public static void OnResponseVersion(NetEventBase ev)
        {
            CommonResult<NetVersionData> result = NetCommonTools.AnalysisData<NetVersionData>(ev.eventValue);
            bool toLobby = m_ToLobby;
            m_ToLobby = false;
            if (result.errcode == (int)NetErrorCode.Success)
            {
                PlayerDataManager.GetInstance().VersionData.SetValue(result.data);
                // The friend and lobby screens keep their "seen" marks here.
                if (PlayerDataManager.GetInstance().VersionDataTemp.Value == null)
                {
                    PlayerDataManager.GetInstance().VersionDataTemp.SetValue(new VersionDataTemp());
                }
                PlayerDataManager.GetInstance().VersionDataTemp.Value.fApplyIsNotOpen = result.data.fApplyVersion > 0;
            }

            EventHelper.OnRespone("connector.playerHandler.getDataVersion", result.errcode);

            if (toLobby)
            {
                ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Lobby);
            }
        }
    }
}
