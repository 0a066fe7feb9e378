// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaScriptException, a Lua error seen from
// C# (a failed call or load, or luaL_error raised by a wrap).
using System;

namespace LuaInterface
{
    public class LuaScriptException : Exception
    {
        public LuaScriptException(string message) : base(message)
        {
        }
    }
}
