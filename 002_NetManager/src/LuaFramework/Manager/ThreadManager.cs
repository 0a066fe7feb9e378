namespace LuaFramework.Manager
{
    /// <summary>
    /// Registered by StartUpCommand; no work is handed to it.
    /// </summary>
    public class ThreadManager : View
    {
    }
}
