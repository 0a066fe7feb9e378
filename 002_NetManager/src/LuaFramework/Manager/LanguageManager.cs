namespace LuaFramework.Manager
{
    /// <summary>
    /// The language manager Lua reaches through LuaHelper.GetLanguageManager; texts come from
    /// Localization.
    /// </summary>
    public class LanguageManager : View
    {
    }
}
