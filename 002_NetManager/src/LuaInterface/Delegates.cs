#if !MONOBUNDLE
using AOT;
#endif
using System;
using System.Runtime.CompilerServices;

namespace LuaInterface
{
	internal delegate object ExtractValue(IntPtr luaState, int stackPos);

	public struct ReaderInfo
	{
		public string chunkData;
		public bool finished;
	}

	public enum LuaThreadStatus
	{
		LUA_YIELD = 1,
		LUA_ERRRUN,
		LUA_ERRSYNTAX,
		LUA_ERRMEM,
		LUA_ERRERR
	}
}
