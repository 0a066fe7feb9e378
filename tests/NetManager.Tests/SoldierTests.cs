using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A soldier's screens: upgrade (feed) and evolve, its info popup with lock and sale, and where its materials drop.</summary>
public class SoldierTests : GameTest
{
    // Seed: soldiers 1 (刀盾兵 500101, level 5) and 2 (弓箭手 500201, level 3) in team A, 3 (骑兵 501101,
    // level 1, star 1 of 1) in none; a level 1, star 1 soldier sells for 60 gold; level N needs 100·N exp.

    /// <summary>Logged in, the upgrade screen for soldier 1, its prefab holding the three feed slots; the card grid holds the others.</summary>
    static SoldierCompoundController OpenCompound()
    {
        TestGame.Login();
        SoldierCompoundController prefab = Resources.Load<GameObject>("SoldierCompound/SoldierCompoundPanel").GetComponent<SoldierCompoundController>();
        for (int i = 0; i < 3; i++)
        {
            ResourceSoldier slot = prefab.transform.Find("Slot" + i).gameObject.AddComponent<ResourceSoldier>();
            slot.m_Index = i;
            prefab.resouceSoldiers.Add(slot);
        }
        // A fourth soldier, 弓箭手 at level 2, to sort against 3.
        PlayerSoldier fourth = PlayerSoldier.Create(4, 500201);
        fourth.lv = 2;
        ManagerHelper.GetGameDataManager().AddPlayerSoldier(fourth);
        SceneShardData.GetInstance().SetInt("SoldierId", 1);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.SoldierCompound);
        TestGame.RunUntil(() => TestGame.Find("soldierCardsGrid/501101") != null);
        return TestGame.Find("SoldierCompoundPanel").GetComponent<SoldierCompoundController>();
    }

    /// <summary>Soldier 3's card tapped on the upgrade screen opens its info.</summary>
    static SoldierInfoView OpenInfoOfSoldier3()
    {
        TestGame.Click("soldierCardsGrid/501101");
        TestGame.RunUntil(() => TestGame.Find("TeamSoldierInfoPanel") != null);
        return TestGame.Find("TeamSoldierInfoPanel").GetComponent<SoldierInfoView>();
    }

    /// <summary>The body of the last request the server saw on the route.</summary>
    static string Sent(string route)
    {
        return TestGame.LastSent(route).ToJsonString();
    }

    [Fact] // JOBS.md #17: a card dragged into a feed slot previews level, exp and gold without touching the target; the sort buttons order the cards
    public void FeedingPreviewsLevelExpAndGoldAndTheCardsSort()
    {
        SoldierCompoundController screen = OpenCompound();
        PlayerSoldier target = PlayerDataManager.GetInstance().FindSoldier(1);
        target.curExp = 480;

        screen.StartDragSoldierCard(PlayerDataManager.GetInstance().FindSoldier(3));
        screen.resouceSoldiers[0].OnDrop(null);

        // 480 + 50 exp passes level 5's 500: level 6 with 30 of 600.
        Assert.Equal("Lv5", screen.originalLevel.text);
        Assert.Equal("Lv6", screen.newLevel.text);
        Assert.Equal("5%", screen.newExp.text);
        Assert.Equal("60", screen.costLabel.text);
        Assert.Equal(5, target.lv);

        screen.OnResortSoldierCards(SoldierSortBase.Level, SortMode.Ascending);
        Assert.Equal(new[] { 4, 3 }, Cards(screen));
        screen.OnResortSoldierCards(SoldierSortBase.Level, SortMode.Descending);
        Assert.Equal(new[] { 3, 4 }, Cards(screen));
        // Equal stars fall back to the base Id, highest first: 501101 before 500201.
        screen.OnResortSoldierCards(SoldierSortBase.Star, SortMode.Ascending);
        Assert.Equal(new[] { 3, 4 }, Cards(screen));
    }

    static int[] Cards(SoldierCompoundController screen)
    {
        return screen.soldierCardsGrid.GetChildList().ConvertAll(t => t.GetComponent<SoldierCard>().GetSoldier().id).ToArray();
    }

    [Fact] // JOBS.md #18: a duplicate breaks through until evolve four; at the cap it keeps no exp
    public void ADuplicateBreaksThroughUntilEvolveFourAndTheCapKeepsNoExp()
    {
        TestGame.Boot();
        PlayerSoldier target = PlayerSoldier.Create(1, 500101);
        List<PlayerSoldier> duplicate = new List<PlayerSoldier> { PlayerSoldier.Create(2, 500101) };

        SoldierCaculate.CompoundResult preview = SoldierCaculate.CompoundSoldier(target, duplicate);
        Assert.Equal(1, preview.result.evolve);
        Assert.Equal(15, preview.result.maxLv);
        Assert.Equal(PublicTools.CalculateAtt(30, 1, 1), preview.result.Atk);
        Assert.Equal(0, target.evolve);

        target.lv = 10;
        target.evolve = 4;
        preview = SoldierCaculate.CompoundSoldier(target, duplicate);
        Assert.Equal(10, preview.result.maxLv);
        Assert.Equal(10, preview.result.lv);
        Assert.Equal(0, preview.result.curExp);
    }

    [Fact] // JOBS.md #14: a soldier card's tap shows the soldier: name, image, level and exp, stats, evolve state
    public void ACardShowsTheSoldiersInfo()
    {
        OpenCompound();
        PlayerDataManager.GetInstance().FindSoldier(3).curExp = 30;
        SoldierInfoView info = OpenInfoOfSoldier3();

        Assert.Equal("骑兵", info.roleName.text);
        Assert.Equal("Soldier_5011_body_1", info.roleImage.spriteName);
        Assert.Equal("1", info.levelLabel.text);
        Assert.Equal("/10", info.maxLevelLabel.text);
        Assert.Equal(0.3f, info.expBar.value);
        Assert.Equal("30%", info.expLabel.text);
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
        OpenCompound();
        SoldierInfoView info = OpenInfoOfSoldier3();

        TestGame.Click("TeamSoldierInfoPanel/lockTag");
        Assert.Equal("要将该角色变为不可贩售状态吗？", TestGame.Find("UIMessageBox(Clone)").GetComponent<UIMessageBox>().contentLabel.text);
        TestGame.Click("UIMessageBox(Clone)/MessageBox/ConfirmButton");
        TestGame.RunUntil(() => info.lockTag.spriteName == "Barrack_lock_03");

        Assert.Equal("{\"GUID\":\"10001\",\"PSID\":3}", Sent("connector.soldierHandler.lockSoldier"));
        Assert.Equal(1, PlayerDataManager.GetInstance().FindSoldier(3).locked);
        Assert.Equal("Barrack_lock_01", TestGame.Find("soldierCardsGrid/501101").GetComponent<SoldierCard>().tag.spriteName);

        TestGame.Click("TeamSoldierInfoPanel/sellButton");
        Assert.Equal("当前角色处于不可贩售状态！", TestGame.Find("UIMessageBox(Clone)").GetComponent<UIMessageBox>().contentLabel.text);
        Assert.Null(TestGame.Find("SellTipView(Clone)"));
    }

    [Fact] // JOBS.md #16: a sale, confirmed at its price, gives the gold and takes the soldier and its card away
    public void SellingASoldierGivesItsPrice()
    {
        OpenCompound();
        OpenInfoOfSoldier3();
        int gold = TestGame.Player.Gold;

        TestGame.Click("TeamSoldierInfoPanel/sellButton");
        Assert.Equal("60", TestGame.Find("SellTipView(Clone)").GetComponent<SoldierSellTip>().priceLabel.text);
        TestGame.Click("SellTipView(Clone)/ConfirmButton");
        TestGame.RunUntil(() => TestGame.Find("TeamSoldierInfoPanel") == null);
        Engine.RunFrame();

        Assert.Equal("{\"GUID\":\"10001\",\"PSIDS\":[3]}", Sent("connector.soldierHandler.sellSoldier"));
        Assert.Equal(gold + 60, TestGame.Player.Gold);
        Assert.Null(PlayerDataManager.GetInstance().FindSoldier(3));
        Assert.Null(TestGame.Find("soldierCardsGrid/501101"));
        Assert.Equal("贩售成功！", TestGame.Find("UIMessageBox(Clone)").GetComponent<UIMessageBox>().contentLabel.text);
    }

    [Fact] // JOBS.md #19: an evolve material's slot shows what the player holds and the special copies that drop it
    public void AnEvolveMaterialShowsTheSpecialCopiesThatDropIt()
    {
        TestGame.Login();
        // At the fourth evolve step of its star, soldier 1's evolve screen asks for its materials:
        // two of material 2001, which special copies 101 and 102 drop.
        PlayerDataManager.GetInstance().FindSoldier(1).evolve = 4;
        SceneShardData.GetInstance().SetInt("SoldierId", 1);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.SoldierEvolve);
        TestGame.RunUntil(() => TestGame.Find("Stuff1/Normal") != null);
        Engine.RunFrame();

        TestGame.Click("Stuff1/Normal");

        StuffController stuff = TestGame.Find("Stuff1/Normal").GetComponent<StuffController>();
        Assert.Null(TestGame.Find("SoldierEvolvePanel/StuffPanel"));
        Assert.Equal("进阶石", stuff.m_NameLabel.text);
        Assert.Equal("5", stuff.m_CountLabel.text);
        List<string> copies = new List<string>();
        foreach (Transform row in stuff.m_FromSource.m_Grid.transform)
        {
            copies.Add(row.GetComponent<CopiesInfo>().m_CopiesName.text);
        }
        Assert.Equal(new[] { "-进阶试炼", "-精炼试炼" }, copies);
    }
}
