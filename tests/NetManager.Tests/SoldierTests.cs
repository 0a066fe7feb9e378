using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A soldier's screens from the Team scene: its info popup with lock and sale, upgrade (feed) and evolve, and where its materials drop.</summary>
public class SoldierTests : GameTest
{
    // Seed: soldiers 1 (刀盾兵 500101, level 5, 10 exp) and 2 (弓箭手 500201) in team A, 3 (骑兵 501101,
    // level 1, star 1 of 1) and 4 (刀盾兵 500101, level 20 of 20, evolve 4) in none; the player has
    // 5000 gold and five of 进阶石 (2001), which 刀盾兵's evolve takes two of with 1000 gold.

    /// <summary>Logged in, the Team scene from the Lobby, and the info of the soldier whose card is tapped.</summary>
    static SoldierInfoView OpenInfo(string card)
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnTeam");
        TestGame.WaitFor("TeamPanel");
        TestGame.Click("RosterGrid/" + card);
        return TestGame.WaitFor("TeamSoldierInfoPanel").GetComponent<SoldierInfoView>();
    }

    static string Box()
    {
        return TestGame.Find("UIMessageBox(Clone)").GetComponent<UIMessageBox>().contentLabel.text;
    }

    [Fact] // JOBS.md #14: a soldier card's tap shows the soldier: name, image, level and exp, stats, evolve state
    public void ACardShowsTheSoldiersInfo()
    {
        SoldierInfoView info = OpenInfo("501101");

        Assert.Equal(3, SceneShardData.GetInstance().GetInt("SoldierId"));
        Assert.Equal("骑兵", info.roleName.text);
        Assert.Equal("Soldier_5011_body_1", info.roleImage.spriteName);
        Assert.Equal("1", info.levelLabel.text);
        Assert.Equal("/10", info.maxLevelLabel.text);
        Assert.Equal("0%", info.expLabel.text);
        Assert.Equal("45", info.atkLabel.text);
        Assert.Equal("260", info.hpLabel.text);
        Assert.Equal("骑兵", info.typeLabel.text);
        Assert.Equal("Barrack_lock_04", info.lockTag.spriteName);
        // Star 1 of a soldier whose top star is 1: the evolve button shows it at the top.
        Assert.True(info.evolveButton.transform.FindChild("EvolveMax").gameObject.activeSelf);
        Assert.False(info.evolveButton.transform.FindChild("Normal").gameObject.activeSelf);
    }

    [Fact] // JOBS.md #15, #16: the lock, confirmed, locks the soldier on the server and the screens; a locked soldier is not sold
    public void LockingASoldierTagsItAndKeepsItFromSale()
    {
        SoldierInfoView info = OpenInfo("501101");

        TestGame.Click("TeamSoldierInfoPanel/lockTag");
        Assert.Equal("要将该角色变为不可贩售状态吗？", Box());
        TestGame.Click("UIMessageBox(Clone)/MessageBox/ConfirmButton");
        TestGame.RunUntil(() => info.lockTag.spriteName == "Barrack_lock_03");

        Assert.Equal("{\"GUID\":\"10001\",\"PSID\":3}", TestGame.LastSent("connector.soldierHandler.lockSoldier").ToJsonString());
        Assert.Equal(1, PlayerDataManager.GetInstance().FindSoldier(3).locked);
        Assert.Equal("Barrack_lock_01", TestGame.Find("RosterGrid/501101/tag").GetComponent<UISprite>().spriteName);

        TestGame.Click("TeamSoldierInfoPanel/sellButton");
        Assert.Equal("当前角色处于不可贩售状态！", Box());
        Assert.Null(TestGame.Find("SellTipView(Clone)"));
    }

    [Fact] // JOBS.md #16, #20: a sale, confirmed at its price, gives the gold and takes the soldier, its card and its choice away
    public void SellingASoldierGivesItsPrice()
    {
        OpenInfo("501101");

        TestGame.Click("TeamSoldierInfoPanel/sellButton");
        Assert.Equal("60", TestGame.Text("SellTipView(Clone)/priceLabel"));
        TestGame.Click("SellTipView(Clone)/ConfirmButton");
        TestGame.RunUntil(() => TestGame.Find("RosterGrid/501101") == null);

        Assert.Equal("{\"GUID\":\"10001\",\"PSIDS\":[3]}", TestGame.LastSent("connector.soldierHandler.sellSoldier").ToJsonString());
        Assert.Equal(5060, TestGame.Player.Gold);
        Assert.Null(PlayerDataManager.GetInstance().FindSoldier(3));
        Assert.Null(TestGame.Find("TeamSoldierInfoPanel"));
        Assert.Equal("贩售成功！", Box());
        // The sold soldier is no longer the chosen one: a slot takes nothing.
        TestGame.Click("UIMessageBox(Clone)/MessageBox/ConfirmButton");
        TestGame.Click("TeamA/Slot3");
        TestGame.Await("connector.soldierHandler.saveFormation", () => TestGame.Click("TeamPanel/SaveButton"));
        Assert.Equal("[1,2,-1,-1,-1]", TestGame.LastSent("connector.soldierHandler.saveFormation")["TEAMA"].ToJsonString());
    }

    [Fact] // JOBS.md #17: a card dragged into the upgrade screen's slot previews the result and feeds it for its price
    public void FeedingASoldierTakesTheFedSoldiersAndTheirPrice()
    {
        OpenInfo("500101#1");
        TestGame.Click("TeamSoldierInfoPanel/upGradeButton");
        TestGame.WaitFor("SoldierCompoundPanel");
        // Soldier 2 is in a team and 4 is the same soldier: only 3 is offered.
        Assert.Equal("骑兵", TestGame.Text("soldierCardsGrid/501101/roleName"));
        Assert.Null(TestGame.Find("soldierCardsGrid/500201"));

        TestGame.Drag("soldierCardsGrid/501101", "SoldierCompoundPanel/Slot1");
        Assert.Equal("Lv.1", TestGame.Text("Slot1/levelLabel"));
        Assert.Equal("Lv5", TestGame.Text("SoldierCompoundPanel/newLevel"));
        Assert.Equal("12%", TestGame.Text("SoldierCompoundPanel/newExp"));
        Assert.Equal("60", TestGame.Text("SoldierCompoundPanel/costLabel"));

        TestGame.Click("SoldierCompoundPanel/upgradeButton");
        TestGame.WaitFor("CompoundResult(Clone)");

        Assert.Equal("{\"GUID\":\"10001\",\"PSID\":1,\"RESOURCE\":[3]}", TestGame.LastSent("connector.soldierHandler.addSoldierExp").ToJsonString());
        Assert.Equal("刀盾兵", TestGame.Text("CompoundResult(Clone)/nameLabel"));
        Assert.Equal("12%", TestGame.Text("SoldierCompoundPanel/originalExp"));
        Assert.Equal(4940, TestGame.Player.Gold);
        Assert.Null(PlayerDataManager.GetInstance().FindSoldier(3));
        Assert.Null(TestGame.Find("soldierCardsGrid/501101"));
    }

    [Fact] // JOBS.md #16, #17: a fed soldier sold from its card leaves its slot and the cards: another takes the slot, one tap no longer picks it
    public void ASoldOnFeedSoldierLeavesItsSlotAndTheCards()
    {
        OpenInfo("500201");
        TestGame.Click("TeamSoldierInfoPanel/upGradeButton");
        TestGame.WaitFor("SoldierCompoundPanel");
        TestGame.Drag("soldierCardsGrid/501101", "SoldierCompoundPanel/Slot0");
        TestGame.Click("soldierCardsGrid/501101");
        TestGame.Click("TeamSoldierInfoPanel/sellButton");
        TestGame.Click("SellTipView(Clone)/ConfirmButton");
        TestGame.RunUntil(() => TestGame.Find("soldierCardsGrid/501101") == null);
        TestGame.Click("UIMessageBox(Clone)/MessageBox/ConfirmButton");

        Assert.NotNull(TestGame.Find("Slot0/m_EmptyTag"));
        Assert.False(UICamera.CanClick(TestGame.Find("SoldierCompoundPanel/upgradeButton")));
        TestGame.Drag("soldierCardsGrid/500101", "SoldierCompoundPanel/Slot0");
        TestGame.Click("SoldierCompoundPanel/OneKeyButton");
        Assert.Equal("Lv.20", TestGame.Text("Slot0/levelLabel"));
        Assert.NotNull(TestGame.Find("Slot1/m_EmptyTag"));
    }

    [Fact] // JOBS.md #17: a card's upgrade makes its soldier the one fed, with no material and nothing to feed
    public void AnotherSoldierToFeedStartsWithNoPreview()
    {
        OpenInfo("500201");
        TestGame.Click("TeamSoldierInfoPanel/upGradeButton");
        TestGame.WaitFor("SoldierCompoundPanel");
        TestGame.Drag("soldierCardsGrid/501101", "SoldierCompoundPanel/Slot0");
        TestGame.Click("soldierCardsGrid/500101");
        TestGame.Click("TeamSoldierInfoPanel/upGradeButton");

        Assert.Equal("Lv20", TestGame.Text("SoldierCompoundPanel/originalLevel"));
        Assert.Equal("---", TestGame.Text("SoldierCompoundPanel/costLabel"));
        Assert.False(UICamera.CanClick(TestGame.Find("SoldierCompoundPanel/upgradeButton")));
    }

    [Fact] // JOBS.md #17: a sort button orders the cards by its key, each tap turning the order round; one tap fills the slots
    public void TheSortButtonsOrderTheCards()
    {
        // 弓箭手's feed: soldiers 3 (level 1) and 4 (level 20), the two in no team.
        OpenInfo("500201");
        TestGame.Click("TeamSoldierInfoPanel/upGradeButton");
        UIGrid cards = TestGame.WaitFor("SoldierCompoundPanel/soldierCardsGrid").GetComponent<UIGrid>();

        TestGame.Click("sortBtnsNode/LevelSort");
        Assert.Equal(new[] { 3, 4 }, cards.GetChildList().ConvertAll(t => t.GetComponent<SoldierCard>().GetSoldier().id));
        TestGame.Click("sortBtnsNode/LevelSort");
        Assert.Equal(new[] { 4, 3 }, cards.GetChildList().ConvertAll(t => t.GetComponent<SoldierCard>().GetSoldier().id));
        TestGame.Click("SoldierCompoundPanel/OneKeyButton");
        Assert.Equal("Lv.1", TestGame.Text("Slot0/levelLabel"));
        Assert.Equal("Lv.20", TestGame.Text("Slot1/levelLabel"));
    }

    [Fact] // JOBS.md #18: a duplicate chosen on the evolve screen breaks the soldier through: an evolve step, five more levels of cap, its stats
    public void ADuplicateBreaksTheSoldierThrough()
    {
        OpenInfo("500101#1");
        TestGame.Click("TeamSoldierInfoPanel/evolveButton");
        TestGame.WaitFor("SoldierEvolvePanel");
        Assert.Null(TestGame.Find("m_CannotEvolve"));
        TestGame.Click("m_UpgradePanel/m_addBut");
        TestGame.Click("UpgradeStarPrefab(Clone)/m_HeadIcon");
        TestGame.Click("m_OpenUpgrade/ConfirmButton");
        TestGame.Click("m_UpgradePanel/UpgradeButton");
        Assert.Equal("确定要升星吗?", Box());
        TestGame.Click("UIMessageBox(Clone)/MessageBox/ConfirmButton");
        TestGame.WaitFor("CompoundEvolveResult(Clone)");

        Assert.Equal("{\"GUID\":\"10001\",\"PSID\":1,\"RESOURCE\":[4]}", TestGame.LastSent("connector.soldierHandler.addSoldierExp").ToJsonString());
        Assert.Equal("51", TestGame.Text("CompoundEvolveResult(Clone)/oldAtkLabel"));
        Assert.Equal("54", TestGame.Text("CompoundEvolveResult(Clone)/newAtkLabel"));
        Assert.Equal("15", TestGame.Text("m_UpgradePanel/m_evolveBeforeLevel"));
        Assert.Equal("20", TestGame.Text("m_UpgradePanel/m_evolveAfterLevel"));
        Assert.Equal(1, PlayerDataManager.GetInstance().FindSoldier(1).evolve);
        Assert.Null(PlayerDataManager.GetInstance().FindSoldier(4));
    }

    /// <summary>Soldier 4's evolve screen, from its info: at evolve four and its top level it evolves with gold and materials.</summary>
    internal static void OpenEvolve()
    {
        OpenInfo("500101#2");
        // JOBS.md #14: evolve four shows four stars.
        Assert.NotNull(TestGame.Find("starGrid/Star4"));
        Assert.Null(TestGame.Find("starGrid/Star5"));
        TestGame.Click("TeamSoldierInfoPanel/evolveButton");
        TestGame.WaitFor("SoldierEvolvePanel");
    }

    [Fact] // JOBS.md #18: a soldier at evolve four and its top level evolves to its next star for its gold and materials
    public void AnEvolveTakesItsGoldAndMaterialsAndGivesTheNextStar()
    {
        OpenEvolve();
        Assert.Equal("1000", TestGame.Text("m_EvolvePanel/m_EvolveShowCost"));
        Assert.Equal("5/2", TestGame.Text("Stuff1/Normal/StuffCount/Foreground"));

        TestGame.Click("m_EvolvePanel/m_CanEvolve");
        Assert.Equal("确定要进化吗?", Box());
        TestGame.Click("UIMessageBox(Clone)/MessageBox/ConfirmButton");
        TestGame.WaitFor("SucPanel/SucInfo");

        Assert.Equal("{\"GUID\":\"10001\",\"PSID\":4}", TestGame.LastSent("connector.soldierHandler.upSoldierStar").ToJsonString());
        Assert.Equal("20 / 20", TestGame.Text("SucInfo/Line01_Level/Value"));
        Assert.Equal("刀盾兵", TestGame.Text("SucImage/Name"));
        // The success panel replaces the main one: no second evolve is offered.
        Assert.Null(TestGame.Find("m_CanEvolve"));
        Assert.Equal(4000, TestGame.Player.Gold);
        Assert.Equal(3, ManagerHelper.GetGameDataManager().GetItemDataByKeyId(2001).Num);
        Assert.Equal(500102, PlayerDataManager.GetInstance().FindSoldier(4).keyId);
    }

    [Fact] // JOBS.md #19: an evolve material's slot shows, in the main panel's place, what the player holds and the special copies that drop it; its close brings the panel back
    public void AnEvolveMaterialShowsTheSpecialCopiesThatDropIt()
    {
        OpenEvolve();

        StuffController stuff = TestGame.Find("Stuff1/Normal").GetComponent<StuffController>();
        TestGame.Click("Stuff1/Normal");

        Assert.Null(TestGame.Find("StuffPanel"));
        Assert.True(stuff.m_InfoPanel.activeInHierarchy);
        Assert.Equal("进阶石", stuff.m_NameLabel.text);
        Assert.Equal("5", stuff.m_CountLabel.text);
        List<string> copies = new List<string>();
        foreach (Transform row in stuff.m_FromSource.m_Grid.transform)
        {
            copies.Add(row.GetComponent<CopiesInfo>().m_CopiesName.text);
        }
        Assert.Equal(new[] { "-进阶试炼", "-精炼试炼" }, copies);
        TestGame.Click("m_InfoPanel/CloseButton");
        Assert.NotNull(TestGame.Find("StuffPanel/Stuff1/Normal"));
    }

    [Fact] // JOBS.md #18: a gold soldier's star-up offers its free duplicate, not the soldier itself
    public void AGoldSoldiersStarUpDoesNotOfferItself()
    {
        OpenInfo("500101#1");
        // 刀盾兵 made a gold soldier: soldier 1 (in team A) is the target, 4 its free duplicate.
        ManagerHelper.GetDBDataManager().GetSoldierModelById(5001).Type = (int)BaseType.Gold;
        TestGame.Click("TeamSoldierInfoPanel/evolveButton");
        TestGame.WaitFor("SoldierEvolvePanel");
        TestGame.Click("m_UpgradePanel/m_addBut");

        UIGrid grid = TestGame.Find("m_UpgradeStarScrollView/Grid").GetComponent<UIGrid>();
        Assert.Equal(new[] { 4 }, grid.GetChildList().ConvertAll(t => t.GetComponent<EvolveUpgradeInfo>().m_playerSoldier.id));
    }
}
