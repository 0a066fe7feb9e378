// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaField (global namespace, as in uLua), a
// member name with the getter and setter (null: read-only) a generated wrap registers
// (LuaScriptMgr.RegisterLib).
using LuaInterface;

public class LuaField
{
    public string name;
    public LuaCSFunction getter;
    public LuaCSFunction setter;

    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
    {
        this.name = name;
        this.getter = getter;
        this.setter = setter;
    }
}
