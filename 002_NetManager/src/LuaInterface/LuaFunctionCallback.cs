/*
 * Same signature as LuaCSFunction, but without the unmanaged Cdecl attribute.
 */
namespace LuaInterface
{
    using System;
    public delegate int LuaFunctionCallback(IntPtr luaState);
}
