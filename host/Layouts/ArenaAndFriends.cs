/*
 * Describes the PVP hub, arena, endless, world boss and friend screens as one Layout made of flat
 * arrays. Panels pairs a panel name with a controller type or an array of types, and Prefabs pairs
 * a prefab name with its component type. Buttons holds triples of prefab path, child path and
 * handler method name, while Parts and Popups hold triples of prefab path, child path and a
 * component type or null. Build then reshapes the loaded prefabs in code: it reparents nodes,
 * swaps out grids, and adds the row components and button wiring the controllers rely on. Each
 * Transform.Find in Build expects that child to exist; a missing one returns null, and the access
 * right after it throws.
 */
using UnityEngine;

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
                "Shared/FriendHelpPanel", "CancelButton", "OnCancelButtonClick",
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
                "Friend/FriendPanel", "ReturnButton", "ClickCanleButton",
                "InstancePVP/InstancePVPPanel", "mBtnLeft", "LeftButClick",
                "InstancePVP/InstancePVPPanel", "mBtnRight", "RightButClick",
                "InstancePVP/InstancePVPPanel", "ReturnButton", "OnReturnButton",
                "InstancePVP/InstancePVPPanel", "ShopButton", "OnClickArenaShop",
                "InstancePVP/InstancePVPPanel", "mBtnAncientBattle", "OnFightButton",
                "Arena/FriendRanking", "m_headIcon", "OnClickHeadIcon",
                "EndLess/EndLessPanel", "IntroduceButton", "OnClickIntroducePanelOpen",
                "EndLess/EndLessPanel", "IntroducePanel/CloseButton", "OnClickIntroducePanelCancle",
                "BossFight/BossFightPanel", "m_rankRewardPanel/CloseButton", "OnClickIntroducePanelCancle",
                "BossFight/BossFightPanel", "m_rankBossPanel/CloseButton", "OnClickRankBossCancle",
                "FriendFight/FriendFightPanel", "m_fightBut", "ClickFightFriendBut",
                "FriendFight/FriendFightPanel", "m_helpBut", "ClickFriendHelpBut",
                "FriendFight/FriendFightPanel", "CollectButton", "ClickCollectBut",
                "FriendFight/FriendFightPanel", "TreasureButton", "ClickTreasureBut",
                "FriendFight/FriendFightPanel", "ReturnButton", "ClickReturnBackBut",
                "Arena/ArenaPanel", "m_Openobj/CloseButton", "CloseOpenDescPanel",
                "Arena/ArenaPanel", "IntroduceButton", "OnClickIntroduceButton",
                "Friend/FriendPanel", "RightShow/SupportView/ProblemButton", "ClickClickProblemButton",
                "Friend/FriendPanel", "RightShow/ShowInfo/PlusOneButton", "ClickFriendPlusOne",
                "BossFight/BossFightPanel", "m_rankBossPanel/InfoButton", "OnClickBossRankInfo",
                "BossFight/BossFightPanel", "m_rankRewardPanel/InfoButton", "OnClickBossRewardInfo",
            },
            Parts = new object[]
            {
                "Friend/FriendPanel", "LeftShow/Reward0", null,
                "Friend/FriendPanel", "LeftShow/Reward1", null,
                // The Lua panels' parts: the arena's fight button and match panel, the arena shop.
                "Arena/ArenaPanel", "FightButton", null,
                "Arena/ArenaPanel", "MatchPanel/Grid", typeof(UIGrid),
                "Arena/ArenaPanel", "MatchPanel/CloseButton", null,
                "Arena/ArenaPanel", "ReturnButton", null,
                "Arena/ArenaIntroducePanel", "CloseButton", null,
                "Arena/ArenaPlayerInfo", "m_headIcon", typeof(UITexture),
                "Arena/ArenaPlayerInfo", "m_rankName", typeof(UILabel),
                "Arena/ArenaPlayerInfo", "m_RankScore", typeof(UILabel),
                "Arena/ArenaShopPanel", "TimeLabel", typeof(UILabel),
                "Arena/ArenaShopPanel", "CurrencyLabel", typeof(UILabel),
                "Arena/ArenaShopPanel", "CostLabel", typeof(UILabel),
                "Arena/ArenaShopPanel", "RefreshButton", null,
                "Arena/ArenaShopPanel", "CloseButton", null,
                "Arena/ArenaShopPanel", "Grid", typeof(UIGrid),
                "Arena/Arena_Item", "Name", typeof(UILabel),
                "Arena/Arena_Item", "Num", typeof(UILabel),
                "Arena/Arena_Item", "Cost", typeof(UILabel),
                "Arena/Arena_Item", "BuyButton", null,
                "Arena/Arena_Item", "Sold", null,
            },
            Popups = new object[]
            {
                "Arena/ArenaPanel", "battleRecord", null,
                "Arena/ArenaPanel", "battleReward", null,
                "Arena/ArenaPanel", "m_Openobj", null,
                "Arena/ArenaPanel", "m_Openobj/RewardObj", null,
                "Arena/ArenaPanel", "boxEmpty", null,
                "Arena/ArenaPanel", "boxRewardEmpty", null,
                "Arena/ArenaPanel", "m_RewardTemp", null,
                "Arena/ArenaPanel", "MatchPanel", null,
                "EndLess/EndLessPanel", "IntroducePanel", null,
                "BossFight/BossFightPanel", "m_rankRewardPanel", null,
                "BossFight/BossFightPanel", "m_rankBossPanel", null,
                "BossFight/BossFightPanel", "m_bossrank/m_WrapContent/Rank0", typeof(ArenaEveryInfo),
                "BossFight/BossFightPanel", "m_bossrank/m_WrapContent/Rank1", typeof(ArenaEveryInfo),
                "BossFight/BossFightPanel", "m_reward/m_WrapContent/Reward0", typeof(BossRewardEveryInfo),
                "BossFight/BossFightPanel", "m_reward/m_WrapContent/Reward1", typeof(BossRewardEveryInfo),
                "BossFight/BossFightPanel", "m_reward/m_WrapContent/Reward2", typeof(BossRewardEveryInfo),
                "Friend/FriendPanel", "ClickFriendPanel", null,
                "Friend/FriendPanel", "friendHeartShow", null,
                "Friend/FriendPanel", "RightShow/NoBindingPanel", null,
                "Friend/ApplyInfo", "NewShow", null,
                "Friend/FriendPanel", "FriendTempObj", null,
                "Friend/FriendPanel", "boxApplyEmpty", null,
                "Friend/FriendNew", "NoSelectHelp", null,
                "Friend/ApplyInfo", "NoSelectHelp", null,
                "Friend/LastGrid", "NoSelectHelp", null,
                "Friend/ApplyInfo", "SelectHelp", null,
                "Friend/LastGrid", "SelectHelp", null,
                "Friend/LastGrid", "levleValue", null,
                "Friend/LastGrid", "NameValue", null,
                "Friend/LastGrid", "HeadIdValue", null,
                "FriendFight/FriendFightPanel", "memberGrid/Member0", typeof(LobbySoldier),
                "FriendFight/FriendFightPanel", "memberGrid/Member1", typeof(LobbySoldier),
                "FriendFight/FriendFightPanel", "m_fightBut/NoShow", null,
                "FriendFight/FriendFightPanel", "m_helpBut/NoShow", null,
            },
            Build = () =>
            {
                // The hub's carousel: the mode buttons in the grid of the row that the arrows move;
                // the move's end gives the input back.
                InstancePVP hub = Resources.Load<GameObject>("InstancePVP/InstancePVPPanel").GetComponent<InstancePVP>();
                // The grid becomes a child of m_moveObj, so tweening m_moveObj slides the whole
                // row of mode buttons together with it.
                hub.mGrid.transform.parent = hub.m_moveObj.transform;
                // Five buttons go into the grid. TrackPVPButton has no field on the hub, so it is
                // found by name directly under the panel root and must stay a direct child of
                // InstancePVPPanel.
                foreach (GameObject mode in new[] { hub.mBtnEndless, hub.mBtnPVP, hub.mBtnBoss, hub.mBtnAncientBattle, hub.transform.Find("TrackPVPButton").gameObject })
                {
                    mode.transform.parent = hub.mGrid.transform;
                }
                // The tween is added disabled, so nothing moves when the panel is loaded. It runs
                // only once something enables it.
                TweenPosition move = hub.m_moveObj.AddComponent<TweenPosition>();
                move.enabled = false;
                // When the tween finishes, the EventDelegate calls the hub's EndMoveFuc by name.
                // Renaming that method without changing this string breaks the callback.
                move.onFinished.Add(new EventDelegate(hub, "EndMoveFuc"));

                // The arena's records and rewards go into their popups' scroll views, whose grids
                // are the ones the close buttons clear.
                ArenaController arena = Resources.Load<GameObject>("Arena/ArenaPanel").GetComponent<ArenaController>();
                // Each scroll view moves under its popup, so showing or hiding battleRecord or
                // battleReward shows or hides its list with it.
                arena.RecordScrollView.transform.parent = arena.battleRecord.transform;
                arena.RewardScrollView.transform.parent = arena.battleReward.transform;
                // The old grid objects are removed at once with DestroyImmediate. The fields are
                // then pointed at new grids, so no field is left referring to a destroyed object.
                Object.DestroyImmediate(arena.recordInfoGrid.gameObject);
                Object.DestroyImmediate(arena.rewardInfoGrid.gameObject);
                // Find("Grid") searches only the scroll view's direct children, so each scroll
                // view needs a child named Grid. AddComponent gives it a fresh UIGrid, which the
                // field now holds.
                arena.recordInfoGrid = arena.RecordScrollView.transform.Find("Grid").gameObject.AddComponent<UIGrid>();
                arena.rewardInfoGrid = arena.RewardScrollView.transform.Find("Grid").gameObject.AddComponent<UIGrid>();
                // The season panel's heading and its reward slots, the right one in its own node.
                Transform rewardObj = arena.m_Openobj.transform.Find("RewardObj");
                // The heading goes under m_Openobj, which is listed as a popup, so it appears and
                // hides together with the season panel.
                arena.m_DescTop.transform.parent = arena.m_Openobj.transform;
                arena.m_OpenLeftS.transform.parent = rewardObj;
                arena.m_OpenLeftL.transform.parent = rewardObj;
                // The resulting hierarchy is m_Openobj > RewardObj > m_OpenRightObj, with
                // m_OpenRightS and m_OpenRightL inside m_OpenRightObj, and the two left slots
                // directly in RewardObj.
                arena.m_OpenRightObj.transform.parent = rewardObj;
                arena.m_OpenRightS.transform.parent = arena.m_OpenRightObj.transform;
                arena.m_OpenRightL.transform.parent = arena.m_OpenRightObj.transform;

                // The endless ranking rows go into its scroll view's grid.
                EndLessController endless = Resources.Load<GameObject>("EndLess/EndLessPanel").GetComponent<EndLessController>();
                // This is the same swap as for the arena grids: the old ranking grid is destroyed,
                // and the field is given a new UIGrid on EarthScrollView's Grid child.
                Object.DestroyImmediate(endless.arenaEarthGrid.gameObject);
                endless.arenaEarthGrid = endless.EarthScrollView.transform.Find("Grid").gameObject.AddComponent<UIGrid>();

                // The boss lists in their panels; a reward row shows four reward slots.
                BossFightController boss = Resources.Load<GameObject>("BossFight/BossFightPanel").GetComponent<BossFightController>();
                // Each list moves into the panel it belongs to, so opening or closing
                // m_rankRewardPanel or m_rankBossPanel shows or hides that list.
                boss.m_reward.transform.parent = boss.m_rankRewardPanel.transform;
                boss.m_bossrank.transform.parent = boss.m_rankBossPanel.transform;
                // Passing true includes inactive children, so every BossRewardEveryInfo row under
                // the wrap content gets its slots even while it is hidden. Popups lists three such
                // rows, Reward0 to Reward2.
                foreach (BossRewardEveryInfo row in boss.m_reward.m_WrapContent.gameObject.GetComponentsInChildren<BossRewardEveryInfo>(true))
                {
                    // Each row needs children Node0 to Node3, which are appended to NodeInfo in
                    // that order, so NodeInfo[0] is Node0 and NodeInfo[3] is Node3. A row that
                    // lacks one of them throws here.
                    for (int i = 0; i < 4; i++) row.NodeInfo.Add(row.transform.Find("Node" + i).gameObject);
                }

                // The invite rows, one a platform, each with its invite button.
                FriendController friends = Resources.Load<GameObject>("Friend/FriendPanel").GetComponent<FriendController>();
                // The applications and their empty box are in the popup that Close hides.
                friends.friendApplyGrid.transform.parent = friends.ClickFriendPanel.transform;
                // The empty box follows the application grid into ClickFriendPanel, so both hide
                // together with that popup.
                friends.boxApplyEmpty.transform.parent = friends.ClickFriendPanel.transform;
                // There are three invite rows, i = 0, 1 and 2.
                for (int i = 0; i < 3; i++)
                {
                    // Rows are looked up as "Invite" + i under InviteFriendsGrid, so they must be
                    // named Invite0, Invite1 and Invite2.
                    FriendInviteEveryInfo invite = friends.InviteFriendsGrid.transform.Find("Invite" + i).gameObject.AddComponent<FriendInviteEveryInfo>();
                    // Num is one-based: Invite0 gets 1 and Invite2 gets 3.
                    invite.Num = i + 1;
                    // Each row's InviteButton gets its own UIButtonMessage, targeted at the row's
                    // GameObject where the FriendInviteEveryInfo was just added. That way, a press
                    // reaches the component that knows its Num.
                    UIButtonMessage message = invite.transform.Find("InviteButton").gameObject.AddComponent<UIButtonMessage>();
                    message.target = invite.gameObject;
                    // ClickInviteButton is resolved by name on the target object, so it must stay
                    // a method of FriendInviteEveryInfo under exactly this name.
                    message.functionName = "ClickInviteButton";
                }
            },
        };
    }
}
