namespace LuaFramework.Manager
{
    /// <summary>
    /// The music manager Lua reaches through LuaHelper.GetMusicManager; the game's sounds play from
    /// their own AudioSources.
    /// </summary>
    public class MusicManager : View
    {
    }
}
