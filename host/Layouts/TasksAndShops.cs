using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Tasks, activities, 7-day reward, lottery, card shop, roulette, recharge, activity set, mail and guide.</summary>
        static readonly Layout TasksAndShops = new Layout
        {
            Panels = new object[]
            {
                "Lottery", typeof(LotteryController),
                "LotteryResult", typeof(LotteryResultController),
            },
            Prefabs = new object[]
            {
                "Task/TaskPanel", typeof(TaskPanelController),
                "Activity/ActivityPanel", typeof(TaskActivityController),
                "Activity/ActivityRegisterPanel", typeof(Login7Reword),
                "Activity/ActivityChargePanel", typeof(RechargeSelfController),
                "Activity/ActivitySetPanel", typeof(ActivitySetController),
                "Activity/LevelReward", typeof(LevelReward),
                "Lottery/BuyLotteryTipView", typeof(BuyLotteryConfirmTip),
                "CardShop/CardShopPanel", typeof(CardShopController),
                "CardShop/CardShopResultPanel", typeof(CardShopResultController),
                "Activity/Reward_Power", typeof(UILabel),
                "Activity/Reward_SpPower", typeof(UILabel),
                "Activity/Reward_Diamond", typeof(UILabel),
                "Activity/Reward_Gold", typeof(UILabel),
                "Activity/Reward_FriendShip", typeof(UILabel),
                "Activity/Reward_Skill", typeof(UILabel),
                "Activity/Reward_Item", typeof(UILabel),
                "Activity/Reward_Exp", typeof(UILabel),
            },
            Buttons = new[]
            {
                "Task/TaskPanel", "MainTab", "ClickOneBtn",
                "Task/TaskPanel", "DailyTab", "ClickTwoBtn",
                "Task/TaskPanel", "CloseButton", "OnCancleBut",
                "Activity/ActivityPanel", "CloseButton", "CancleOpen",
                "Lottery/LotteryPanel", "ReturnButton", "OnReturnButtonClick",
                "Lottery/BuyLotteryTipView", "ConfirmButton", "OnConfirmButtonClick",
                "Lottery/BuyLotteryTipView", "CancelButton", "OnCancelButtonClick",
                "LotteryResult/LotteryResultPanel", "m_ContinueButton", "OnContinueButtonClick",
                "LotteryResult/LotteryResultPanel", "m_AgainButton", "OnAgainButtonClick",
                "LotteryResult/LotteryResultPanel", "m_ConfirmButton", "OnConfirmButtonClick",
                "LotteryResult/LotteryResultPanel", "SkipButton", "OnJumpOverButtonClick",
            },
            Popups = new object[]
            {
                "Activity/LevelReward", "m_GettedStamp", null,
            },
            Build = () =>
            {
                // The Lobby's "new" marks, one per Feature in its order.
                FeaturesPromptController prompts = Resources.Load<GameObject>("Lobby/LobbyPanel").GetComponent<FeaturesPromptController>();
                foreach (string button in new[] { "mBtnTeam", "mBtnUpgrade", "mBtnFriend", "mBtnCollection", "mBtnTreasure", "mBtnMail", "mBtnTask", "m_Activity" })
                {
                    prompts.m_Prompts.Add(prompts.transform.Find(button + "/Prompt").gameObject);
                }

                // The task list's rows; a row's progress label is its "go" button.
                TaskPanelController task = Resources.Load<GameObject>("Task/TaskPanel").GetComponent<TaskPanelController>();
                for (int i = 0; i < 5; i++)
                {
                    TaskModelController row = task.m_taskPanel.m_WrapContent.transform.Find("Row" + i).gameObject.AddComponent<TaskModelController>();
                    row.m_rewardContent.AddComponent<TaskRewardTypeDeal>();
                    task.m_TaskModelList.Add(row);
                    Wire(row.m_rightTaskProgress.gameObject, row.gameObject, "OnJumpButClick");
                }

                // The activity panel: a tab per open group on the left, the group's rows on the right.
                TaskActivityController activity = Resources.Load<GameObject>("Activity/ActivityPanel").GetComponent<TaskActivityController>();
                for (int i = 0; i < 3; i++)
                {
                    if (i < 2) activity.m_listLeftObj.Add(activity.m_activityWrapLeft.m_WrapContent.transform.Find("Group" + i).gameObject.AddComponent<TaskLeftEveryInfo>());
                    ActivityDetailedController row = activity.m_activityWrapRight.m_WrapContent.transform.Find("Row" + i).gameObject.AddComponent<ActivityDetailedController>();
                    row.m_rewardContent.AddComponent<ActivityDetailedInfoDeal>();
                    activity.m_listRightObj.Add(row);
                    Wire(row.m_rightEndButton, row.gameObject, "OnEndButClick");
                }

                // The lottery's soldier and equipment pools, each tab showing its own.
                LotteryController lottery = Resources.Load<GameObject>("Lottery/LotteryPanel").GetComponent<LotteryController>();
                GameObject soldiers = lottery.transform.Find("objSoldier").gameObject;
                foreach (int id in new[] { 3, 1, 2, 7, 8, 9 })
                {
                    LotteryNode pool = (id < 7 ? soldiers : lottery.objEquip).transform.Find("Pool" + id).gameObject.AddComponent<LotteryNode>();
                    pool.m_LotteryId = id;
                    // The ten-draw pools have no tries label.
                    if (id == 3 || id == 9) pool.m_RemainTimes = null;
                    pool.m_DisableButton.SetActive(false);
                    (id < 7 ? lottery.m_LotterySoldierList : lottery.m_LotteryEquipList).Add(pool);
                }
                lottery.toggleSoldier.activate.Add(soldiers);
                lottery.toggleSoldier.deactivate.Add(lottery.objEquip);
                lottery.toggleEquip.activate.Add(lottery.objEquip);
                lottery.toggleEquip.deactivate.Add(soldiers);
                LotteryResultController result = Resources.Load<GameObject>("LotteryResult/LotteryResultPanel").GetComponent<LotteryResultController>();
                result.m_SoldierInfoPanel.AddComponent<LotterySoldierInfo>();
                result.m_EquipInfoPanel.AddComponent<LotteryEquipInfo>();

                // The 7-day login reward's days.
                Login7Reword register = Resources.Load<GameObject>("Activity/ActivityRegisterPanel").GetComponent<Login7Reword>();
                for (int i = 0; i < 7; i++)
                {
                    GameObject day = register.transform.Find("Day" + i).gameObject;
                    day.AddComponent<Reword>().mStar.AddComponent<StarExController>();
                    register.mRewordList.Add(day);
                }
            },
        };

        /// <summary>A button whose tap calls method on target, as a row's UIButtonMessage is saved.</summary>
        static void Wire(GameObject button, GameObject target, string method)
        {
            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = method;
        }
    }
}
