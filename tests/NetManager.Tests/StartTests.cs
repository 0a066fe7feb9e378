/*
 * Drives the booted game by simulated taps and frames from the Login screen to the Lobby, checking
 * what the server receives, which panels appear, the loading percentages, and the story's steps
 * and timing. TestGame keeps a single server for the whole run, so a test reads only the requests
 * that come after the index it noted before tapping.
 */
using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact] // JOBS.md #1, #3, #5, #6, #7, #8, #9, #90, #91, #113: the boot scene to the Lobby, as a player goes, each scene's panel opened through Lua
    public void BootSignInLoadAndLobby()
    {
        TestGame.Boot();
        // Boot must leave every manager registered in AppFacade under its ManagerName; each lookup
        // below fails if one is missing.
        Assert.NotNull(AppFacade.Instance.GetManager<LuaScriptMgr>(ManagerName.Lua));
        Assert.NotNull(AppFacade.Instance.GetManager<PanelManager>(ManagerName.Panel));
        Assert.NotNull(AppFacade.Instance.GetManager<ControlManager>(ManagerName.Control));
        Assert.NotNull(AppFacade.Instance.GetManager<LuaFramework.Manager.SceneManager>(ManagerName.Scene));
        Assert.NotNull(AppFacade.Instance.GetManager<DBDataManager>(ManagerName.DBData));
        Assert.NotNull(AppFacade.Instance.GetManager<GameDataManager>(ManagerName.GameData));
        Assert.NotNull(AppFacade.Instance.GetManager<LanguageManager>(ManagerName.Language));
        Assert.NotNull(AppFacade.Instance.GetManager<MusicManager>(ManagerName.Music));
        Assert.NotNull(AppFacade.Instance.GetManager<TimerManager>(ManagerName.Timer));
        Assert.NotNull(AppFacade.Instance.GetManager<NetworkManager>(ManagerName.Network));
        Assert.NotNull(AppFacade.Instance.GetManager<ResourcesManager>(ManagerName.Resource));
        Assert.NotNull(AppFacade.Instance.GetManager<ThreadManager>(ManagerName.Thread));
        Assert.NotNull(AppFacade.Instance.GetManager<GameManager>(ManagerName.Game));

        // Earlier tests' requests stay in the shared server's list, so this index marks where this
        // sign-in's requests begin.
        int before = TestGame.Server.Requests.Count;
        List<string> percents = new List<string>();
        List<string> panels = new List<string>();
        TestGame.Click("LoginPanel/btnSDKLogin");
        TestGame.RunUntil(() =>
        {
            GameObject label = TestGame.Find("LoadingPanel/progressLabel");
            string shown = label == null ? "" : label.GetComponent<UILabel>().text;
            // A progress text is added only when it is non-empty and differs from the last one
            // recorded, so a label held across many frames counts once.
            if (shown != "" && (percents.Count == 0 || percents[percents.Count - 1] != shown)) percents.Add(shown);
            // Panels are read as children of the main camera and kept in first-seen order, which
            // the panel assertion below depends on.
            foreach (Transform panel in GameObject.FindWithTag("MainCamera").transform)
            {
                if (!panels.Contains(panel.name)) panels.Add(panel.name);
            }
            return TestGame.Find("LobbyPanel") != null;
        });

        List<string> routes = new List<string>();
        // GetRange takes exactly the first fourteen requests after the tap and throws if fewer
        // arrived, so any extra later requests are not compared.
        foreach (GameServer.Server.Seen seen in TestGame.Server.Requests.GetRange(before, 14)) routes.Add(seen.Route);
        Assert.Equal(new[]
        {
            "gate.gateHandler.entry", "connector.entryHandler.entry",
            "connector.equipmentHandler.get", "connector.soldierHandler.sendPlayerSoldier",
            "connector.battleHandler.getCopiesData", "connector.itemHandler.sendPlayerTreasure",
            "connector.friendHandler.getFriendData", "connector.itemHandler.sendPlayerItem",
            "connector.activityHandler.sendPlayerLoginReward", "connector.upgradeHandler.getTechnologyData",
            "connector.shopHandler.getRechargeData", "connector.playerHandler.getDataVersion",
            "connector.playerHandler.sendGuide", "connector.activityHandler.getActivityTime",
        }, routes);
        Assert.Equal(new[] { "LoginPanel", "LoadingPanel", "StoryPanel", "LobbyPanel" }, panels);
        Assert.Equal("Lobby", ManagerHelper.GetSceneManager().CurScene);
        Assert.Equal("Story", ManagerHelper.GetSceneManager().LastScene);
        List<string> expected = new List<string>();
        // This gives 4%, 8% and so on up to 56%, fourteen values, the same count as the routes
        // checked above.
        for (int percent = 4; percent <= 56; percent += 4) expected.Add(percent + "%");
        Assert.Equal(expected, percents);

        Engine.RunFrame();
        // The SDK's sign-in gives the session that the entry request sends.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, TestGame.Server.Requests[before].Body["uid"].ToString());
        // Request before + 1 is the connector entry, the second route in the list above.
        Assert.Equal("sid_guest", TestGame.Server.Requests[before + 1].Body["ACCOUNTNAME"].ToString());
        string sentName = TestGame.Server.Requests[before + 1].Body["PLAYERNAME"].ToString();
        // The lobby must show the same player name that the entry request carried.
        Assert.Equal(sentName, TestGame.Find("LobbyPanel/playerName").GetComponent<UILabel>().text);
        Assert.Equal("5", TestGame.Find("LobbyPanel/playerLevel").GetComponent<UILabel>().text);
    }

    [Fact] // JOBS.md #8: the story shows its background, then its steps in turn (step 1 replacing the first picture), and ends in the Lobby
    public void StoryPlaysItsStepsInTurnThenOpensTheLobby()
    {
        TestGame.Boot();
        TestGame.Click("LoginPanel/btnSDKLogin");
        // Recording starts only once Step0 exists, so the story panel has already opened.
        TestGame.WaitFor("StoryPanel/AniNode/Step0");
        Assert.NotNull(TestGame.Find("StoryPanel/backGround"));
        float start = Time.time;
        List<string> steps = new List<string>();
        int stepsWhenThePictureWent = 0;
        TestGame.RunUntil(() =>
        {
            GameObject story = TestGame.Find("StoryPanel/AniNode");
            // When the story node is gone, the loop stops only once the Lobby is present.
            if (story == null) return TestGame.Find("LobbyPanel") != null;
            foreach (Transform step in story.transform)
            {
                // A step is recorded the first time it is active, so the list shows the order in
                // which steps appeared.
                if (step.gameObject.activeSelf && !steps.Contains(step.name)) steps.Add(step.name);
            }
            // Zero means the first picture is still shown; the count is captured on the first
            // frame it is missing, so 2 means it went once Step1 had appeared.
            if (stepsWhenThePictureWent == 0 && TestGame.Find("StoryPanel/animaPlayNodeOne") == null) stepsWhenThePictureWent = steps.Count;
            return false;
        });
        Assert.Equal(new[] { "Step0", "Step1", "Step2", "Step3", "Step4", "Step5", "Step6", "Step7", "Step8" }, steps);
        Assert.Equal(2, stepsWhenThePictureWent);
        // Time.time advances with the frames, so this bounds the story's length in game time.
        Assert.InRange(Time.time - start, 16f, 18f);
    }
}
