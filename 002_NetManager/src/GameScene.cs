/// <summary>
/// Scene names that Lua's SceneManager opens, e.g. Lobby opens the panel "Lobby/LobbyPanel".
/// </summary>
public static class GameScene
{
    /// <summary>
    /// GameManager.Awake opens this scene after the managers are initialised and the config is
    /// loaded.
    /// </summary>
    public const string Login = "Login";
    public const string Loading = "Loading";
    public const string Story = "Story";
    public const string Lobby = "Lobby";
    public const string Team = "Team";
    public const string Upgrade = "Upgrade";
    public const string Recipe = "Recipe";
    public const string SoldierCompound = "SoldierCompound";
    public const string SoldierEvolve = "SoldierEvolve";
    public const string AdvancedMaterial = "AdvancedMaterial";
    public const string Treasure = "Treasure";
    public const string Collection = "Collection";
    /// <summary>
    /// FriendFight sets this as its LastScene.
    /// </summary>
    public const string Friend = "Friend";
    /// <summary>
    /// Holds the same text as FriendFight.Name, the battle-mode key, but the two constants are
    /// separate, so changing one leaves the other as it is.
    /// </summary>
    public const string FriendFight = "FriendFight";
    public const string Lottery = "Lottery";
    public const string LotteryResult = "LotteryResult";
    public const string Roulette = "Roulette";
    public const string Instance = "Instance";
    public const string InstanceChange = "InstanceChange";
    public const string SpecialLevel = "SpecialLevel";
    public const string InstancePVP = "InstancePVP";
    public const string Arena = "Arena";
    public const string EndLess = "EndLess";
    public const string BossFight = "BossFight";
    public const string Tribe = "Tribe";
    public const string BattlePrepare = "BattlePrepare";
    public const string BattleLoading = "BattleLoading";
    public const string Fight = "Fight";
    public const string BattleSettle = "BattleSettle";
    public const string GoldFightPrepare = "GoldFightPrepare";
    /// <summary>
    /// Holds the same text as GoldFight.Name, but the two are separate constants.
    /// </summary>
    public const string GoldFight = "GoldFight";
}
