using LuaFramework;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Login, loading, story and Lobby, the shared message boxes and the network tip.</summary>
        static readonly Layout LoginAndLobby = new Layout
        {
            Panels = new object[]
            {
                "Login", typeof(LoginController),
                "Loading", typeof(DataLoadController),
                "Story", new[] { typeof(LoginAniStart), typeof(LoginAniPlay) },
                "Lobby", new[] { typeof(LobbyController), typeof(FeaturesPromptController) },
            },
            Prefabs = new object[]
            {
                "UIMessageBox", typeof(UIMessageBox),
                "InfoBox", typeof(UIMessageBox),
                "Information", typeof(UIMessageBox),
                "InputField", typeof(UIMessageBox),
                "InputFieldPlayer", typeof(UIMessageBox),
                "GuideInputFieldPlayer", typeof(UIMessageBox),
                "ServerInfo", typeof(ServerDataNode),
                "Boot/LoadingDataTip", new[] { typeof(LoadingDataTip), typeof(GuideHelpManager), typeof(PowRecover) },
            },
            Buttons = new[]
            {
                "Login/LoginPanel", "m_SelectServerBtn", "OnSelectServerClick",
                "Lobby/LobbyPanel", "mBtnFriend", "OnFriendButtonClick",
                "Lobby/LobbyPanel", "mBtnCollection", "OnCollectButtonClick",
                "Lobby/LobbyPanel", "mBtnTask", "OnTaskButtonClick",
                "Lobby/LobbyPanel", "mBtnLottery", "OnLotteryButtonClick",
                "Lobby/LobbyPanel", "mBtnRoulette", "OnRouletteButtonClick",
                "Lobby/LobbyPanel", "mailBoxAnim", "OnMailBoxClick",
                "Lobby/LobbyPanel", "m_Activity", "OpenActivityPanel",
                "Lobby/LobbyPanel", "m_CardShop", "OnClickCardShop",
                "Lobby/LobbyPanel", "FundButton", "OnFundButtonClick",
                "Lobby/LobbyPanel", "ActivitySetButton", "OnClickActivitySet",
                "Lobby/LobbyPanel", "OptionButton", "ClickOptionBut",
                "Shared/UIMessageBox", "ConfirmButton", "OnConfirmButtonClick",
                "Shared/InfoBox", "ConfirmButton", "OnConfirmButtonClick",
                "Shared/Information", "ConfirmButton", "OnConfirmButtonClick",
                "Shared/Information", "CancelButton", "OnCancelButtonClick",
                "Shared/InputField", "ConfirmButton", "OnConfirmButtonClick",
                "Shared/InputField", "CancelButton", "OnCancelButtonClick",
                "Shared/InputFieldPlayer", "ConfirmButton", "OnConfirmButtonClick",
                "Shared/InputFieldPlayer", "CancelButton", "OnCancelButtonClick",
                "Shared/InputFieldPlayer", "RandomButton", "OnRandomLabelClick",
                "Shared/GuideInputFieldPlayer", "ConfirmButton", "OnConfirmForGuideButtonClick",
                "Shared/GuideInputFieldPlayer", "RandomButton", "OnRandomLabelClick",
                "BossFight/BossSkillInfo", "ConfirmButton", "OnConfirmButtonClick",
                "BossFight/BossHarmInfo", "ConfirmButton", "OnConfirmButtonClick",
                "BossFight/BossRewardInfo", "ConfirmButton", "OnConfirmButtonClick",
                "Boot/LoadingDataTip", "mMessageBox/ConnectButton", "OnConnectServer",
                "Boot/LoadingDataTip", "mMessageBox/LoginButton", "OnLoginGameServer",
            },
            Popups = new object[]
            {
                "Login/LoginPanel", "m_SelectServer", typeof(SelectServerController),
                "Lobby/LobbyPanel", "OptionPanel", null,
                "Lobby/LobbyPanel", "m_ReCharge", typeof(RechargeShowController),
                "Boot/LoadingDataTip", "mMessageBox", null,
                "Boot/LoadingDataTip", "mConnectState", null,
                "Boot/LoadingDataTip", "mExitGameState", null,
                "Boot/LoadingDataTip", "mLoginState", null,
            },
        };
    }
}
