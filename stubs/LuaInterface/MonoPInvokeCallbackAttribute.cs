// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaInterface.MonoPInvokeCallbackAttribute,
// the marker the generated wraps put on C# functions handed to Lua. It does nothing here.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
