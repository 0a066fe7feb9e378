/// <summary>
/// Exposes SoldierFamilyInfo objects to Lua scripts: Register hands a constructor, a type query and
/// four field getter/setter pairs to LuaScriptMgr.RegisterLib under the Lua name SoldierFamilyInfo.
/// Each callback reads its arguments from the Lua stack L, acts on the C# object found at slot 1
/// and returns how many results it pushed. Getters push the field value back, and setters take the
/// new value from slot 3 and push nothing. Every getter and setter repeats the same null check on
/// slot 1, raising a Lua error whose text depends on whether that slot holds a table or something
/// else.
/// </summary>
public class SoldierFamilyInfoWrap
{
	public SoldierFamilyInfoWrap()
	{
	}
	/// <summary>
	/// Holds the wrapped type, not this wrapper, and is pushed as-is by GetClassType.
	/// </summary>
	private static System.Type classType = typeof(SoldierFamilyInfo);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs =
		{
			new LuaMethod("New", _CreateSoldierFamilyInfo),
			new LuaMethod("GetClassType", GetClassType)
		};

		LuaField[] fields =
		{
			new LuaField("AddNum", get_AddNum, set_AddNum),
			new LuaField("FamilyId", get_FamilyId, set_FamilyId),
			new LuaField("BaseData", get_BaseData, set_BaseData),
			new LuaField("AddInfo", get_AddInfo, set_AddInfo),
		};

		// Passes object as the base type; the entries in regs and fields are the names bound on
		// SoldierFamilyInfo here.
		LuaScriptMgr.RegisterLib(L, "SoldierFamilyInfo", typeof(SoldierFamilyInfo), regs, fields, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateSoldierFamilyInfo(System.IntPtr L)
	{
		// lua_gettop gives the number of arguments passed to New.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds an object; SoldierFamilyInfo.New(5) gets a count of
		// 1 and takes the error branch.
		if (count == 0)
		{
			SoldierFamilyInfo obj = new SoldierFamilyInfo();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: SoldierFamilyInfo.New");
			return 0;
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AddNum(System.IntPtr L)
	{
		// Slot 1 holds the object whose field is read; a null from GetLuaObject stays null through
		// the cast and leads into the check below.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			// A table in slot 1 gets the unknown-member message; any other type is reported as
			// indexing a nil value.
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name AddNum");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index AddNum on a nil value");
		}

		// AddNum and FamilyId go through Push, while BaseData and AddInfo use PushObject for their
		// reference values.
		LuaScriptMgr.Push(L, o.AddNum);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FamilyId(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name FamilyId");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index FamilyId on a nil value");
		}

		LuaScriptMgr.Push(L, o.FamilyId);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_BaseData(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name BaseData");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index BaseData on a nil value");
		}

		LuaScriptMgr.PushObject(L, o.BaseData);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AddInfo(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name AddInfo");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index AddInfo on a nil value");
		}

		LuaScriptMgr.PushObject(L, o.AddInfo);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_AddNum(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name AddNum");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index AddNum on a nil value");
		}

		// The new value is read from slot 3, and the int cast truncates toward zero, so 2.9
		// becomes 2 and -2.9 becomes -2.
		o.AddNum = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_FamilyId(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name FamilyId");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index FamilyId on a nil value");
		}

		// Same slot-3 read and truncation as in set_AddNum.
		o.FamilyId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_BaseData(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name BaseData");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index BaseData on a nil value");
		}

		// GetNetObject fetches slot 3 as a SoldierFamilyDB, and the result is assigned to the
		// field directly.
		o.BaseData = (SoldierFamilyDB)LuaScriptMgr.GetNetObject(L, 3, typeof(SoldierFamilyDB));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_AddInfo(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SoldierFamilyInfo o = (SoldierFamilyInfo)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name AddInfo");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index AddInfo on a nil value");
		}

		// The assignment replaces the AddInfo reference with the list taken from slot 3 rather
		// than adding items to the current list.
		o.AddInfo = (System.Collections.Generic.List<SoldierAddInfo>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<SoldierAddInfo>));
		return 0;
	}
}
