// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaTypes, the Lua 5.4 value types as
// lua_type reports them (the two the generated wraps test for).
namespace LuaInterface
{
    public enum LuaTypes
    {
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
    }
}
