/*
 * Declares the task, activity, lottery, card shop, roulette, recharge, activity set, mail and
 * guide screens as flat tables, and a Build step that finishes their prefabs. The tables use the
 * same shapes as the other layouts, and Lists adds triples of asset, field name and an array of
 * child paths. Build finds children by name and adds controller components to them. It appends
 * them in a fixed order to the lists their owners keep, and moves a row's widgets under one
 * container so that hiding the container hides them all. Wire gives a button a UIButtonMessage
 * that calls a named method on a target object.
 */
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
                "Roulette", new System.Type[0],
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
                "LotteryResult/BuyLotteryTipView", typeof(BuyLotteryConfirmTip),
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
                "LotteryResult/BuyLotteryTipView", "ConfirmButton", "OnConfirmButtonClick",
                "LotteryResult/BuyLotteryTipView", "CancelButton", "OnCancelButtonClick",
                "LotteryResult/LotteryResultPanel", "m_ContinueButton", "OnContinueButtonClick",
                "LotteryResult/LotteryResultPanel", "m_AgainButton", "OnAgainButtonClick",
                "LotteryResult/LotteryResultPanel", "m_ConfirmButton", "OnConfirmButtonClick",
                "LotteryResult/LotteryResultPanel", "SkipButton", "OnJumpOverButtonClick",
                "CardShop/CardShopResultPanel", "m_ContinueButton", "OnContinueButtonClick",
                "CardShop/CardShopResultPanel", "m_ConfirmButton", "OnConfirmButtonClick",
                "Activity/ActivityChargePanel", "ChargeButton", "OnClickChargeButton",
                "Activity/ActivityChargePanel", "CloseButton", "CloseRecharge",
                "Activity/ActivitySetPanel", "MonthCardTab", "OnMonthCardButtonClick",
                "Activity/ActivitySetPanel", "FundTab", "OnFundButtonClick",
                "Activity/ActivitySetPanel", "VIPTab", "OnVIPButtonClick",
                "Activity/ActivitySetPanel", "CloseButton", "CloseSelf",
                "Activity/LevelReward", "m_GetButton", "OnGetButtonClick",
            },
            Parts = new object[]
            {
                // A ten-draw's equipment shows its stars.
                "LotteryResult/ResultItem_Equip", "StarLevel", typeof(StarLevelController),
                // What the card shop's, the roulette's, the mail's and the guide's Lua panels look up.
                "CardShop/CardShopPanel", "FreshTime", typeof(UILabel),
                "CardShop/CardShopPanel", "RefreshButton", null,
                "CardShop/CardShopPanel", "CloseButton", null,
                "CardShop/CardShopPanel", "Goods/Good0/Name", typeof(UILabel), "CardShop/CardShopPanel", "Goods/Good0/Cost", typeof(UILabel), "CardShop/CardShopPanel", "Goods/Good0/BuyButton", null,
                "CardShop/CardShopPanel", "Goods/Good1/Name", typeof(UILabel), "CardShop/CardShopPanel", "Goods/Good1/Cost", typeof(UILabel), "CardShop/CardShopPanel", "Goods/Good1/BuyButton", null,
                "CardShop/CardShopPanel", "Goods/Good2/Name", typeof(UILabel), "CardShop/CardShopPanel", "Goods/Good2/Cost", typeof(UILabel), "CardShop/CardShopPanel", "Goods/Good2/BuyButton", null,
                "CardShop/CardShopPanel", "Goods/Good0/Sold", null, "CardShop/CardShopPanel", "Goods/Good1/Sold", null, "CardShop/CardShopPanel", "Goods/Good2/Sold", null,
                "CardShop/CardShopPanel", "CostLabel", typeof(UILabel),
                "Roulette/RoulettePanel", "TurnButton", null,
                "Roulette/RoulettePanel", "ReturnButton", null,
                "Roulette/RoulettePanel", "Diamond", typeof(UILabel),
                "Roulette/RoulettePanel", "Won/Icon", typeof(UISprite),
                "Roulette/RoulettePanel", "Won/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item0/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item0/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item1/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item1/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item2/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item2/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item3/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item3/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item4/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item4/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item5/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item5/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item6/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item6/Num", typeof(UILabel),
                "Roulette/RoulettePanel", "Items/Item7/Icon", typeof(UISprite), "Roulette/RoulettePanel", "Items/Item7/Num", typeof(UILabel),
                "Mail/MailPanel", "ReceiveAllButton", null,
                "Mail/MailPanel", "CloseButton", null,
                "Mail/MailPanel", "Mails", typeof(UIGrid),
                "Mail/Mail_Item", "Icon", typeof(UISprite), "Mail/Mail_Item", "Num", typeof(UILabel), "Mail/Mail_Item", "ReceiveButton", null,
                "Guide/GuidePanel", "Step", typeof(UILabel),
            },
            Popups = new object[]
            {
                "Activity/LevelReward", "m_GettedStamp", null,
                "Activity/ActivitySetPanel", "MonthCard", typeof(MonthCard),
                "Activity/ActivitySetPanel", "Fund", typeof(Fund),
                "Activity/ActivitySetPanel", "VIP", typeof(VIP),
                // The Lobby's recharge icon shows its discount art only for a discount offer.
                "Lobby/LobbyPanel", "m_ReCharge/m_DisCount", null,
            },
            Lists = new object[]
            {
                "Activity/ActivitySetPanel", "m_activitySetPanel", new[] { "MonthCard", "Fund", "VIP" },
            },
            Build = () =>
            {
                // The Lobby's "new" marks, one per Feature in its order.
                FeaturesPromptController prompts = Resources.Load<GameObject>("Lobby/LobbyPanel").GetComponent<FeaturesPromptController>();
                // The order of these names is the order of m_Prompts, so index k holds the Prompt
                // under the k-th button; reordering the names would pair the marks with other
                // buttons.
                foreach (string button in new[] { "mBtnTeam", "mBtnUpgrade", "mBtnFriend", "mBtnCollection", "mBtnTreasure", "mBtnMail", "mBtnTask", "m_Activity" })
                {
                    // The path is the button name plus "/Prompt", for example "mBtnTeam/Prompt". A
                    // missing child makes Find return null, and the .gameObject access then
                    // throws.
                    prompts.m_Prompts.Add(prompts.transform.Find(button + "/Prompt").gameObject);
                }

                // The task list's rows; a row's progress label is its "go" button.
                TaskPanelController task = Resources.Load<GameObject>("Task/TaskPanel").GetComponent<TaskPanelController>();
                // Five rows, Row0 to Row4, are taken from the list's wrap content, and each
                // becomes one TaskModelController appended in the same order.
                for (int i = 0; i < 5; i++)
                {
                    // A TaskModelController is added to the row found by index, so i = 2 works on
                    // "Row2".
                    TaskModelController row = task.m_taskPanel.m_WrapContent.transform.Find("Row" + i).gameObject.AddComponent<TaskModelController>();
                    // The reward handler is added to the row's reward content object itself.
                    row.m_rewardContent.AddComponent<TaskRewardTypeDeal>();
                    // The row is appended before its parts are moved, but the list only holds the
                    // component, so the later reparenting does not change what it refers to.
                    task.m_TaskModelList.Add(row);
                    // A row's content is under its Node, which the list hides on a row it has no quest for.
                    Transform node = row.transform.Find("Node");
                    // These six widgets are components, so each one's transform is moved, with its
                    // world position kept, under Node.
                    foreach (Component part in new Component[] { row.m_leftIcon, row.m_leftTimeRealy, row.m_middleTaskType, row.m_middleTaskName, row.m_middleTaskDesc, row.m_rightTaskProgress }) part.transform.parent = node;
                    // The five container objects go under Node as well, so hiding Node hides the
                    // whole row's content.
                    foreach (GameObject part in new[] { row.m_rewardContent, row.m_leftTimeNode, row.m_rightShowButton, row.m_rightGetButton, row.m_rightEndButton }) part.transform.parent = node;
                    // The progress label's object gets a UIButtonMessage that sends OnJumpButClick
                    // to the row's own object.
                    Wire(row.m_rightTaskProgress.gameObject, row.gameObject, "OnJumpButClick");
                }

                // The activity panel: a tab per open group on the left, the group's rows on the right;
                // a row's header (m_topObj) and its task's name, progress, rewards and buttons (m_otherObj).
                TaskActivityController activity = Resources.Load<GameObject>("Activity/ActivityPanel").GetComponent<TaskActivityController>();
                // Three right-hand rows are built, but only i = 0 and 1 add a left tab, so the
                // left list ends with Group0 and Group1 and the right list with Row0 to Row2.
                for (int i = 0; i < 3; i++)
                {
                    // The left tab for index i is Group i under the left wrap content, with a
                    // TaskLeftEveryInfo added to it.
                    if (i < 2) activity.m_listLeftObj.Add(activity.m_activityWrapLeft.m_WrapContent.transform.Find("Group" + i).gameObject.AddComponent<TaskLeftEveryInfo>());
                    // Each right-hand row gets a new ActivityDetailedController on Row i of the
                    // right wrap content.
                    ActivityDetailedController row = activity.m_activityWrapRight.m_WrapContent.transform.Find("Row" + i).gameObject.AddComponent<ActivityDetailedController>();
                    // The two header widgets move under m_topObj, so the header shows and hides as
                    // one piece.
                    foreach (Component part in new Component[] { row.m_oneTop, row.m_oneBottom }) part.transform.parent = row.m_topObj.transform;
                    // The small right-hand labels and the four small icons move under
                    // m_ShowPostion.
                    foreach (Component part in new Component[] { row.m_SmallRight, row.m_SmallRightLeft, row.m_SmallIconP, row.m_SmallIconA, row.m_SmallIconM, row.m_SmallIconY }) part.transform.parent = row.m_ShowPostion.transform;
                    // m_ShowPostion itself moves under m_otherObj here, together with the left
                    // label, rewards and buttons, so m_otherObj ends up holding the icons two
                    // levels down.
                    foreach (GameObject part in new[] { row.m_SmallLeft.gameObject, row.m_ShowPostion, row.m_rewardContent, row.m_rightShowButton, row.m_rightGetButton, row.m_rightEndButton }) part.transform.parent = row.m_otherObj.transform;
                    // The reward content gets its own info handler, just as a task row's reward
                    // content does.
                    row.m_rewardContent.AddComponent<ActivityDetailedInfoDeal>();
                    // Rows are appended in index order, so m_listRightObj[i] is Row i.
                    activity.m_listRightObj.Add(row);
                    // The end button calls OnEndButClick on the row that owns it.
                    Wire(row.m_rightEndButton, row.gameObject, "OnEndButClick");
                }

                // The lottery's soldier and equipment pools, each tab showing its own.
                LotteryController lottery = Resources.Load<GameObject>("Lottery/LotteryPanel").GetComponent<LotteryController>();
                // The soldier pools' parent is found by name, while the equipment parent comes
                // from the objEquip field.
                GameObject soldiers = lottery.transform.Find("objSoldier").gameObject;
                // The ids are placed in this order, not sorted: 3, 1 and 2 fill the soldier list
                // in that order, and 7, 8 and 9 fill the equipment list.
                foreach (int id in new[] { 3, 1, 2, 7, 8, 9 })
                {
                    // An id below 7 selects the soldier parent; for example, id 8 finds "Pool8"
                    // under objEquip.
                    LotteryNode pool = (id < 7 ? soldiers : lottery.objEquip).transform.Find("Pool" + id).gameObject.AddComponent<LotteryNode>();
                    // The pool keeps its id so that it can tell which pool it is.
                    pool.m_LotteryId = id;
                    // The ten-draw pools have no tries label.
                    if (id == 3 || id == 9) pool.m_RemainTimes = null;
                    // Each pool starts with its disabled-state button hidden.
                    pool.m_DisableButton.SetActive(false);
                    (id < 7 ? lottery.m_LotterySoldierList : lottery.m_LotteryEquipList).Add(pool);
                }
                // The soldier toggle shows the soldier pools and hides the equipment pools.
                lottery.toggleSoldier.activate.Add(soldiers);
                // Clearing the other group keeps only one group of pools visible after the soldier
                // toggle.
                lottery.toggleSoldier.deactivate.Add(lottery.objEquip);
                // The equipment toggle does the reverse and shows its own pools.
                lottery.toggleEquip.activate.Add(lottery.objEquip);
                // With both pairs set, either toggle leaves exactly its own group of pools shown.
                lottery.toggleEquip.deactivate.Add(soldiers);
                // The result panel's two info panels each get the handler that matches their
                // content.
                LotteryResultController result = Resources.Load<GameObject>("LotteryResult/LotteryResultPanel").GetComponent<LotteryResultController>();
                // The soldier info panel gets LotterySoldierInfo.
                result.m_SoldierInfoPanel.AddComponent<LotterySoldierInfo>();
                // The equipment info panel gets LotteryEquipInfo.
                result.m_EquipInfoPanel.AddComponent<LotteryEquipInfo>();

                // The card shop's result reuses the lottery's soldier info handler on its own
                // soldier panel.
                Resources.Load<GameObject>("CardShop/CardShopResultPanel").GetComponent<CardShopResultController>().m_SoldierInfoPanel.AddComponent<LotterySoldierInfo>();

                // The recharge offer's multiple, up to four digits.
                RechargeSelfController charge = Resources.Load<GameObject>("Activity/ActivityChargePanel").GetComponent<RechargeSelfController>();
                // Digit0 to Digit3 under m_tranNode start hidden, so no digit of the multiple
                // shows until one is turned on.
                for (int i = 0; i < 4; i++) charge.m_tranNode.Find("Digit" + i).gameObject.SetActive(false);

                // The activity set's tabs and its month card, fund and VIP panels' buttons.
                ActivitySetController set = Resources.Load<GameObject>("Activity/ActivitySetPanel").GetComponent<ActivitySetController>();
                // A new list replaces whatever the prefab held, so the three tab sprites below are
                // its only entries.
                set.m_UIspriteList = new System.Collections.Generic.List<UISprite>();
                // The tab sprites go in the order MonthCardTab, FundTab, VIPTab, which matches the
                // order of the m_activitySetPanel entry in Lists.
                foreach (string tab in new[] { "MonthCardTab", "FundTab", "VIPTab" }) set.m_UIspriteList.Add(set.transform.Find(tab).GetComponent<UISprite>());
                // Index 0 of m_activitySetPanel is the MonthCard child, as the Lists table orders
                // it.
                MonthCard card = set.m_activitySetPanel[0].GetComponent<MonthCard>();
                // The buy button is found by its path under Board/Main, and its tap is sent to the
                // month card's object.
                Wire(card.transform.Find("Board/Main/BuyButton").gameObject, card.gameObject, "OnBuyButtonClick");
                // Index 1 of m_activitySetPanel is the Fund child.
                Fund fund = set.m_activitySetPanel[1].GetComponent<Fund>();
                // The fund's buy button comes from its field and calls OnBuyButtonClick on the
                // fund.
                Wire(fund.m_buyButton, fund.gameObject, "OnBuyButtonClick");
                // Index 2 of m_activitySetPanel is the VIP child.
                VIP vip = set.m_activitySetPanel[2].GetComponent<VIP>();
                // NotVIP goes in first, so it takes index 0 of m_transforms.
                vip.m_transforms.Add(vip.transform.Find("NotVIP"));
                // IsVIP follows and takes index 1.
                vip.m_transforms.Add(vip.transform.Find("IsVIP"));
                // In the non-VIP state the buy button calls OnBuyButtonClick.
                Wire(vip.transform.Find("NotVIP/BuyButton").gameObject, vip.gameObject, "OnBuyButtonClick");
                // In the VIP state the recharge button calls OnRechargeButtonClick.
                Wire(vip.transform.Find("IsVIP/RechargeButton").gameObject, vip.gameObject, "OnRechargeButtonClick");

                // The 7-day login reward's days.
                Login7Reword register = Resources.Load<GameObject>("Activity/ActivityRegisterPanel").GetComponent<Login7Reword>();
                // Seven days are set up, from Day0 to Day6.
                for (int i = 0; i < 7; i++)
                {
                    // The day object is looked up by index, so i = 6 finds "Day6".
                    GameObject day = register.transform.Find("Day" + i).gameObject;
                    // A Reword is added to the day, and a StarExController is added to that
                    // Reword's mStar object.
                    day.AddComponent<Reword>().mStar.AddComponent<StarExController>();
                    // The list keeps the day GameObjects, not their Reword components, in day
                    // order.
                    register.mRewordList.Add(day);
                }
            },
        };

        /// <summary>A button whose tap calls method on target, as a row's UIButtonMessage is saved.</summary>
        static void Wire(GameObject button, GameObject target, string method)
        {
            // Each call adds a new UIButtonMessage, so wiring the same button twice leaves two
            // messages on it.
            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
            // The tap goes to target, which can be a different object from the button, such as the
            // row that owns it.
            message.target = target;
            // The method is named by a string, so renaming that method is not caught at compile
            // time.
            message.functionName = method;
        }
    }
}
