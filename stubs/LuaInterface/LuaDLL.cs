// Part of the uLua stand-in (stubs/LuaInterface): the four calls of uLua's LuaDLL (the Lua C API)
// that the game makes, on KeraLua. luaL_error throws LuaScriptException, so it does not come back;
// the C# function trampoline (ObjectTranslator) turns it into a Lua error without unwinding native
// frames through managed ones.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int luaL_error(IntPtr luaState, string message)
        {
            throw new LuaScriptException(message);
        }

        public static LuaTypes lua_type(IntPtr luaState, int index)
        {
            return (LuaTypes)(int)Lua.FromIntPtr(luaState).Type(index);
        }

        public static int lua_gettop(IntPtr luaState)
        {
            return Lua.FromIntPtr(luaState).GetTop();
        }

        public static void lua_pushlstring(IntPtr luaState, byte[] str, int size)
        {
            byte[] bytes = new byte[size];
            Array.Copy(str, bytes, size);
            Lua.FromIntPtr(luaState).PushBuffer(bytes);
        }
    }
}
