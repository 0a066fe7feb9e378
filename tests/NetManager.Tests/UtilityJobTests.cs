/*
 * Exercises utility components of a Unity game through a test harness: each test builds
 * GameObjects or temporary files, drives them with simulated clicks, typing or waits, and checks
 * logged lines, component state or created objects. Tests that point
 * Application.persistentDataPath or Application.dataPath at a fresh temporary directory restore
 * the saved path and delete the directory in a finally block, so later tests see the original
 * path. Stars gives each star-level check a fresh controller with eight inactive sprites.
 */
using System.IO;
using Altelix.Debuger;
using UnityEngine;
using Xunit;

public class UtilityJobTests : GameTest
{
    [Fact] // JOBS.md #108
    public void DebugerLogWarningFormatsAndLogsOnlyWhenEnabled()
    {
        Debuger.LogWarning("{0} soldiers in {1}", 3, "team A");
        // Logging is off only around the second call, so only the first formatted warning should
        // reach Logged; switching it back on keeps the static flag from leaking into other tests.
        Debuger.enableLog = false;
        Debuger.LogWarning("hidden {0}", 1);
        Debuger.enableLog = true;
        Assert.Equal(new[] { "Warning: 3 soldiers in team A" }, Logged);
    }

    [Fact] // JOBS.md #99
    public void VersionDataNeedsFiveParts()
    {
        VersionData version = VersionData.Create("0.0.3.12.7");
        Assert.Equal("0.0.3.12", version.GetVersion());
        Assert.Equal(7, version.BuildId);
        Assert.Null(VersionData.Create("1.2.3.4"));
    }

    static StarLevelController Stars()
    {
        GameObject go = new GameObject("Stars");
        StarLevelController stars = go.AddComponent<StarLevelController>();
        stars.m_spriteList = new System.Collections.Generic.List<UISprite>();
        // All eight sprites start inactive, so the tests can see exactly which ones SetLevel or
        // SetTeamLevel turns on, including index 6 for a level above five.
        for (int i = 0; i < 8; i++)
        {
            GameObject star = new GameObject("star" + i);
            star.transform.parent = go.transform;
            star.SetActive(false);
            stars.m_spriteList.Add(star.AddComponent<UISprite>());
        }
        return stars;
    }

    [Fact] // JOBS.md #109: a star level lights one sprite per star and scales; above five only its own sprite shows
    public void StarLevelLightsOneSpritePerStarOrItsOwnAboveFive()
    {
        StarLevelController stars = Stars();
        stars.SetLevel(3, false);
        // Only the first five sprites are compared; with level 3 the first three are expected lit
        // and the rest still off.
        Assert.Equal(new[] { true, true, true, false, false }, System.Array.ConvertAll(stars.m_spriteList.GetRange(0, 5).ToArray(), s => s.gameObject.activeSelf));
        Assert.Equal("Public_stars_01", stars.m_spriteList[2].spriteName);
        Assert.Equal(0.7f, stars.transform.localScale.x);

        stars = Stars();
        // Level 7 is above five, so sprite index 6 should be the single active sprite, placed at
        // the controller's local origin.
        stars.SetTeamLevel(7, false);
        Assert.True(stars.m_spriteList[6].gameObject.activeSelf);
        Assert.Single(stars.m_spriteList, s => s.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, stars.m_spriteList[6].transform.localPosition);
    }

    [Fact] // JOBS.md #111: a toggle activates then deactivates; a name input keeps letters and digits; a click or press sound waits for its cool-down
    public void UiInputAndSoundUtilities()
    {
        GameObject button = new GameObject("Tab");
        ToggleController toggle = button.AddComponent<ToggleController>();
        GameObject page = new GameObject("Page");
        GameObject other = new GameObject("Other");
        // The page starts inactive so the click can be seen turning it on. Other sits in both
        // lists and ends inactive, which shows the deactivate list is applied after the activate
        // list.
        page.SetActive(false);
        toggle.activate = new System.Collections.Generic.List<GameObject> { page, other };
        toggle.deactivate = new System.Collections.Generic.List<GameObject> { other };
        Assert.True(UICamera.Click(button));
        Assert.True(page.activeSelf);
        Assert.False(other.activeSelf);

        GameObject name = new GameObject("Name");
        UIInput input = name.AddComponent<UIInput>();
        name.AddComponent<UIInputCharacterLimit>();
        // The underscore, the space and the exclamation mark are dropped, leaving only letters and
        // digits.
        input.Type("ab_c 12!");
        Assert.Equal("abc12", input.value);

        GameObject listener = new GameObject("Camera");
        listener.AddComponent<AudioListener>();
        GameObject go = new GameObject("Button");
        UIPlaySoundTime sound = go.AddComponent<UIPlaySoundTime>();
        sound.audioClip = new AudioClip();
        // Both components share one clip, and the second listens for OnPress. The first click adds
        // no AudioSource to the listener, so the sound is held back by its cool-down from the
        // start.
        UIPlaySoundTime press = go.AddComponent<UIPlaySoundTime>();
        press.audioClip = sound.audioClip;
        press.trigger = UIPlaySoundTime.Trigger.OnPress;
        Assert.True(UICamera.Click(go));
        Assert.Null(listener.GetComponent<AudioSource>());
        // Waiting 3.1 seconds passes the cool-down, so the next click should attach an AudioSource
        // to the listener.
        Engine.Wait(3.1f);
        UICamera.Click(go);
        Assert.NotNull(listener.GetComponent<AudioSource>());
    }

    [Fact] // JOBS.md #83: chat text places an emoji sprite for each tag; the chat input counts Chinese as two against its limit
    public void ChatTextPlacesEmojisAndItsInputCountsChineseAsTwo()
    {
        GameObject go = new GameObject("Chat");
        ChatText chat = go.AddComponent<ChatText>();
        chat.label = go.AddComponent<UILabel>();
        chat.textFieldWidth = 300;
        chat.emojiWidth = 20;
        chat.prefab = new GameObject("EmojiTemplate");
        chat.prefab.AddComponent<UISprite>();
        // The five-character tag "#e012" is replaced in the label by seven spaces. The first
        // child, spawned from prefab, shows sprite Chat_biaoqing_12.
        chat.SetText("hi #e012 there");
        Transform emoji = go.transform.GetChild(0);
        Assert.Equal("Chat_biaoqing_12", emoji.GetComponent<UISprite>().spriteName);
        Assert.Equal("hi " + new string(' ', 7) + " there", chat.label.text);

        GameObject field = new GameObject("ChatInput");
        // The field stays inactive while the limit is wired up, so input and characterLimit are
        // already set when the component becomes active.
        field.SetActive(false);
        UIInput input = field.AddComponent<UIInput>();
        ChatInputLimint limit = field.AddComponent<ChatInputLimint>();
        limit.input = input;
        limit.characterLimit = 4;
        field.SetActive(true);
        // With a limit of 4 and Chinese counted as two, a=1, 中=2 and b=1 reach 4, so 文 and c are
        // cut, leaving "a中b".
        input.Type("a中b文c");
        Assert.Equal("a中b", input.value);
    }

    [Fact] // JOBS.md #112
    public void SceneAssetConfigLogsEachSceneEntry()
    {
        string saved = Application.persistentDataPath;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // The config holds one Lobby scene with one Asset and one Prefeb entry, and LoadConfig
            // is expected to log one line per entry as scene:tag:name, in file order.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, SceneAssetConfig.LocalSceneConfig),
                "<dict><Scene Name=\"Lobby\"><Asset Name=\"lobby_ui\"/><Prefeb Name=\"LobbyPanel\"/></Scene></dict>");
            SceneAssetConfig.GetInstance().LoadConfig();
            Assert.Equal(new[] { "Log: Lobby:Asset:lobby_ui", "Log: Lobby:Prefeb:LobbyPanel" }, Logged);
        }
        finally
        {
            Directory.Delete(Application.persistentDataPath, true);
            Application.persistentDataPath = saved;
        }
    }

    [Fact] // JOBS.md #112: the bundle test loads the shared and prepare bundles in turn and makes the friend box from the prefab bundle
    public void AssetBundleTestMakesTheFriendBoxFromItsBundles()
    {
        string saved = Application.dataPath;
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        try
        {
            string bundles = Path.Combine(Application.dataPath, "Resources", "AssetBundle");
            Directory.CreateDirectory(bundles);
            // Each of the six bundle files is written with a single byte under
            // Resources/AssetBundle.
            foreach (string name in new[] { "Public_Atlas", "Public_Animation", "Public_Effect", "Public_Texture", "BattlePrepare_Atlas", "BattlePrepare_Prefeb" })
            {
                File.WriteAllBytes(Path.Combine(bundles, name + ".assetbundle"), new byte[] { 1 });
            }
            new GameObject("Test").AddComponent<TestAssetBundle>();
            // The 0.2-second wait gives the new component time to load the bundles in turn before
            // the FriendSelectBox clone is looked up.
            Engine.Wait(0.2f);
            Assert.NotNull(GameObject.Find("FriendSelectBox(Clone)"));
        }
        finally
        {
            Directory.Delete(Application.dataPath, true);
            Application.dataPath = saved;
        }
    }
}
