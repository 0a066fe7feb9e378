// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaMethod (global namespace, as in uLua),
// a name and the C# function a generated wrap registers under it (LuaScriptMgr.RegisterLib).
using LuaInterface;

public class LuaMethod
{
    public string name;
    public LuaCSFunction func;

    public LuaMethod(string name, LuaCSFunction func)
    {
        this.name = name;
        this.func = func;
    }
}
