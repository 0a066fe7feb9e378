namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The PVP hub, arena, endless, world boss, friends and a friend's room.</summary>
        static readonly Layout ArenaAndFriends = new Layout
        {
            Panels = new object[]
            {
                "Friend", typeof(FriendController),
                "FriendFight", typeof(FriendLobbyController),
                "InstancePVP", typeof(InstancePVP),
                "Arena", new[] { typeof(ArenaController), typeof(ArenaPlayerCurrency) },
                "EndLess", typeof(EndLessController),
                "BossFight", typeof(BossFightController),
            },
            Prefabs = new object[]
            {
                "FriendHelpPanel", typeof(FriendHelpOpenAction),
                "EarthRanking", typeof(ArenaEveryInfo),
                "FriendRanking", typeof(ArenaEveryInfo),
                "EndLessRanking", typeof(ArenaEveryInfo),
                "ArenaBattleInfo", typeof(ArenaRecordInfo),
                "ArenaReward", typeof(ArenaRewardInfo),
                "BossSkillInfo", typeof(UIMessageBox),
                "BossHarmInfo", typeof(UIMessageBox),
                "BossRewardInfo", typeof(UIMessageBox),
                "FriendNew", typeof(FriendEveryInfo),
                "ApplyInfo", typeof(FriendEveryInfo),
                "LastGrid", typeof(FriendEveryInfo),
            },
            Buttons = new[]
            {
                "Shared/FriendHelpPanel", "ConfirmButton", "OnConfirmButtonClick",
                "InstancePVP/InstancePVPPanel", "mBtnPVP", "OnArenaButton",
                "InstancePVP/InstancePVPPanel", "mBtnEndless", "OnEndlessModeButton",
                "InstancePVP/InstancePVPPanel", "mBtnBoss", "OnBossButton",
                "InstancePVP/InstancePVPPanel", "TrackPVPButton", "OnTrackPVPAniButton",
                "Arena/ArenaPanel", "RecordButton", "OnClickRecordButton",
                "Arena/ArenaPanel", "RewardButton", "OnClickRewardButton",
                "Arena/ArenaPanel", "ShopButton", "OnClickShopButton",
                "Arena/ArenaPanel", "battleRecord/CloseButton", "OnClickCloseRecord",
                "Arena/ArenaPanel", "battleReward/CloseButton", "OnClickCloseReward",
                "Arena/EarthRanking", "m_headIcon", "OnClickHeadIcon",
                "EndLess/EndLessPanel", "FightButton", "OnClickFightAction",
                "EndLess/EndLessPanel", "ReturnButton", "onReturnButtonClick",
                "BossFight/BossFightPanel", "ReturnButton", "onReturnButtonClick",
                "BossFight/BossFightPanel", "FightButton", "OnClickFightAction",
                "BossFight/BossFightPanel", "RankButton", "OnClickBossRank",
                "BossFight/BossFightPanel", "RewardButton", "OnClickRewardRank",
                "BossFight/BossFightPanel", "SkillButton", "OnClickBossKillInfo",
                "Friend/FriendPanel", "ApplyButton", "ClickClickFriendApply",
                "Friend/FriendPanel", "ClickFriendPanel/CloseButton", "ClickCancelFriendApply",
                "Friend/FriendNew", "SelectHelp", "ClickHelpFriend",
                "Friend/FriendNew", "HeadIdValue", "ClickGetFriendInfo",
                "Friend/ApplyInfo", "AcceptBut", "OnClickOnConfirm",
                "Friend/ApplyInfo", "CancleBut", "OnClickCancle",
                "Friend/LastGrid", "SearchButton", "ClickLastGridOne",
                "FriendFight/FriendFightPanel", "m_fightBut", "ClickFightFriendBut",
                "FriendFight/FriendFightPanel", "m_helpBut", "ClickFriendHelpBut",
                "FriendFight/FriendFightPanel", "CollectButton", "ClickCollectBut",
                "FriendFight/FriendFightPanel", "TreasureButton", "ClickTreasureBut",
                "FriendFight/FriendFightPanel", "ReturnButton", "ClickReturnBackBut",
            },
            Parts = new object[]
            {
                "Friend/FriendPanel", "LeftShow/Reward0", null,
                "Friend/FriendPanel", "LeftShow/Reward1", null,
            },
            Popups = new object[]
            {
                "Arena/ArenaPanel", "battleRecord", null,
                "Arena/ArenaPanel", "battleReward", null,
                "Arena/ArenaPanel", "m_Openobj", null,
                "EndLess/EndLessPanel", "IntroducePanel", null,
                "BossFight/BossFightPanel", "m_rankRewardPanel", null,
                "BossFight/BossFightPanel", "m_rankBossPanel", null,
                "BossFight/BossFightPanel", "m_bossrank/m_WrapContent/Rank0", typeof(ArenaEveryInfo),
                "BossFight/BossFightPanel", "m_bossrank/m_WrapContent/Rank1", typeof(ArenaEveryInfo),
                "Friend/FriendPanel", "ClickFriendPanel", null,
                "Friend/FriendPanel", "friendHeartShow", null,
                "Friend/FriendPanel", "RightShow/NoBindingPanel", null,
                "Friend/ApplyInfo", "NewShow", null,
                "FriendFight/FriendFightPanel", "memberGrid/Member0", typeof(LobbySoldier),
                "FriendFight/FriendFightPanel", "memberGrid/Member1", typeof(LobbySoldier),
            },
        };
    }
}
