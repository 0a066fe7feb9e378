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
            Popups = new object[]
            {
                "Activity/LevelReward", "m_GettedStamp", null,
            },
        };
    }
}
