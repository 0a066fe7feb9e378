/*
 * Declares the login, loading, story and lobby screens as flat tables plus one Build step that
 * edits prefabs loaded through Resources. Panels pair a screen name with one component type or an
 * array of types, and Prefabs pair an asset path with its types in the same way. Buttons are
 * written as triples of asset, child path and method name, and Parts and Popups as triples of
 * asset, child path and a component type or null. Build moves two login widgets into the login
 * box, gives the story's steps fade tweens, and changes the intro skeleton before handing it to
 * the start component.
 */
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
                "Story/StoryPanel", "SkipButton", "JumpAnima",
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
                "Shared/UIMessageBox", "MessageBox/ConfirmButton", "OnConfirmButtonClick",
                "Shared/UIMessageBox", "MessageBox/CancelButton", "OnCancelButtonClick",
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
            Parts = new object[]
            {
                "Lobby/LobbyPanel", "PowerLabel", typeof(UILabel),
                "Lobby/LobbyPanel", "ProfilePanel/RenameButton", null,
                "Lobby/LobbyPanel", "ProfilePanel/Heads/1", null,
                "Lobby/LobbyPanel", "ProfilePanel/Heads/2", null,
                "Lobby/LobbyPanel", "ProfilePanel/Heads/3", null,
                "Lobby/LobbyPanel", "ProfilePanel/Countries/1", null,
                "Lobby/LobbyPanel", "ProfilePanel/Countries/2", null,
                "Lobby/LobbyPanel", "ProfilePanel/Countries/3", null,
                "Lobby/LobbyPanel", "ProfilePanel/CloseButton", null,
                "Lobby/LobbyPanel", "OptionPanel/CDKButton", null,
                "Lobby/LobbyPanel", "OptionPanel/LogoutButton", null,
                "Lobby/LobbyPanel", "OptionPanel/CloseButton", null,
            },
            Popups = new object[]
            {
                "Login/LoginPanel", "m_SelectServer", typeof(SelectServerController),
                "Story/StoryPanel", "AniNode", null,
                "Story/StoryPanel", "backGround", null,
                "Lobby/LobbyPanel", "ProfilePanel", null,
                "Lobby/LobbyPanel", "OptionPanel", null,
                "Lobby/LobbyPanel", "m_ReCharge", typeof(RechargeShowController),
                "Boot/LoadingDataTip", "mMessageBox", null,
                "Boot/LoadingDataTip", "mConnectState", null,
                "Boot/LoadingDataTip", "mExitGameState", null,
                "Boot/LoadingDataTip", "mLoginState", null,
            },
            Build = () =>
            {
                // The manual login's name and button sit in its box, which this SDK build hides.
                LoginController login = Resources.Load<GameObject>("Login/LoginPanel").GetComponent<LoginController>();
                // Setting Transform.parent keeps the world position, so the button stays where it
                // was drawn but now shows and hides with objBoxLogin.
                login.m_LoginServerBtn.transform.parent = login.objBoxLogin.transform;
                // The account name gets the same move as the button, so both leave the screen
                // together when the box is turned off.
                login.m_AccountName.transform.parent = login.objBoxLogin.transform;

                // The story's nine steps, each hidden till its turn, and its intro animation's length.
                GameObject story = Resources.Load<GameObject>("Story/StoryPanel");
                // The bound of nine matches the children Step0 to Step8 under AniNode; if a step
                // is missing, Find returns null and the .gameObject access throws.
                for (int i = 0; i < 9; i++)
                {
                    // The path is built from the loop index, so i = 4 looks up "AniNode/Step4".
                    GameObject step = story.transform.Find("AniNode/Step" + i).gameObject;
                    // Each new TweenAlpha is appended in step order, so index i of tweenAni is the
                    // tween on Step i.
                    story.GetComponent<LoginAniPlay>().tweenAni.Add(step.AddComponent<TweenAlpha>());
                    // The step is turned off only after its tween is attached, so every step
                    // starts hidden and each has a tween ready for when it is shown.
                    step.SetActive(false);
                }
                // The intro's skeleton data is loaded as its own asset, so the edit below changes
                // that asset object.
                SkeletonDataAsset intro = Resources.Load<SkeletonDataAsset>("Story/Animation/Story/Story_SkeletonData");
                // The "stand" entry of the asset's durations is set to 20 before the asset is
                // assigned to the start component.
                intro.durations["stand"] = 20f;
                // The start component's skeleton is pointed at the edited asset, so it plays with
                // the changed duration.
                story.GetComponent<LoginAniStart>().starPlay.skeletonDataAsset = intro;
            },
        };
    }
}
