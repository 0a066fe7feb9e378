/*
 * Cdecl-callable delegate that takes a Lua state pointer and returns an int.
 */
using System.Runtime.InteropServices;

namespace LuaInterface
{
    using System;
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);
}
