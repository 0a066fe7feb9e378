/*
 * Exposes PlayerSoldier to Lua scripts through LuaInterface. Register passes
 * LuaScriptMgr.RegisterLib one table of callable methods and one table of named fields under the
 * Lua name PlayerSoldier. Each static callback receives the raw Lua state pointer and reads its
 * arguments from the Lua stack. It then forwards the call to a PlayerSoldier instance or static
 * member, pushes any result and returns how many values it pushed. Field callbacks share one
 * shape: the receiver is at stack index 1, a getter pushes one value, and a setter reads the new
 * value from index 3 and pushes nothing. Register must run on a Lua state before scripts on that
 * state can build or index PlayerSoldier objects.
 */
using LuaInterface;
using System;
using System.Collections.Generic;

/// <summary>
/// Stateless apart from the cached Type. Every member is static, so one set of callbacks serves all
/// PlayerSoldier instances and all Lua states it is registered on.
/// </summary>
public class PlayerSoldierWrap
{

	/// <summary>
	/// Cached once when the wrapper class is first used. GetClassType pushes this same Type object
	/// on every call instead of evaluating typeof each time.
	/// </summary>
	private static Type classType = typeof(PlayerSoldier);

	/// <summary>
	/// Builds the method and field tables and registers them in one call. The strings are the names
	/// Lua code uses, so renaming a C# callback does not change the script-facing API, while
	/// renaming a string here breaks every script that uses the old name.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry pairs a Lua-visible name with the callback that services it. "New" maps to
		// _CreatePlayerSoldier, which calls a constructor. "Create" maps to the static
		// PlayerSoldier.Create factory overloads. The two are separate entry points with different
		// accepted argument shapes.
		LuaMethod[] s_regs = new LuaMethod[]
		{
			new LuaMethod("Create", Create),
			new LuaMethod("Init", Init),
			new LuaMethod("InitAddition", InitAddition),
			new LuaMethod("PutOnEquipment", PutOnEquipment),
			new LuaMethod("PutOffEquipment", PutOffEquipment),
			new LuaMethod("Reset", Reset),
			new LuaMethod("CalculateAttAddition", CalculateAttAddition),
			new LuaMethod("CalculateSkillInfo", CalculateSkillInfo),
			new LuaMethod("CalculateAddition", CalculateAddition),
			new LuaMethod("GetBaseData", GetBaseData),
			new LuaMethod("CalculateFamilyInfo", CalculateFamilyInfo),
			new LuaMethod("CalculateFamilyAddition", CalculateFamilyAddition),
			new LuaMethod("GetSoldierAddInfo", GetSoldierAddInfo),
			new LuaMethod("GetOwnTeamKeyIdList", GetOwnTeamKeyIdList),
			new LuaMethod("CompareList", CompareList),
			new LuaMethod("GetModelData", GetModelData),
			new LuaMethod("Clone", Clone),
			new LuaMethod("Destroy", Destroy),
			new LuaMethod("New", _CreatePlayerSoldier),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each LuaField pairs a getter with a setter. Where the setter is null (maxExp and all the
		// Soldier-prefixed stats), no write callback is registered, so Lua can only read those
		// values. The plain stat names (Atk, HP, ...) and the Add-prefixed ones have both
		// directions.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("id", get_id, set_id),
			new LuaField("keyId", get_keyId, set_keyId),
			new LuaField("baseID", get_baseID, set_baseID),
			new LuaField("maxLv", get_maxLv, set_maxLv),
			new LuaField("lv", get_lv, set_lv),
			new LuaField("star", get_star, set_star),
			new LuaField("curExp", get_curExp, set_curExp),
			new LuaField("evolve", get_evolve, set_evolve),
			new LuaField("openS", get_openS, set_openS),
			new LuaField("mark", get_mark, set_mark),
			new LuaField("teamPos", get_teamPos, set_teamPos),
			new LuaField("locked", get_locked, set_locked),
			new LuaField("maxExp", get_maxExp, null),
			new LuaField("sk1Info", get_sk1Info, set_sk1Info),
			new LuaField("sk2Info", get_sk2Info, set_sk2Info),
			new LuaField("sk3Info", get_sk3Info, set_sk3Info),
			new LuaField("sk4Info", get_sk4Info, set_sk4Info),
			new LuaField("SoldierAtk", get_SoldierAtk, null),
			new LuaField("SoldierHP", get_SoldierHP, null),
			new LuaField("SoldierAtkSpeed", get_SoldierAtkSpeed, null),
			new LuaField("SoldierMoveSpeed", get_SoldierMoveSpeed, null),
			new LuaField("SoldierAtkRange", get_SoldierAtkRange, null),
			new LuaField("SoldierAtkDistance", get_SoldierAtkDistance, null),
			new LuaField("SoldierCrit", get_SoldierCrit, null),
			new LuaField("SoldierCritHurt", get_SoldierCritHurt, null),
			new LuaField("SoldierDodge", get_SoldierDodge, null),
			new LuaField("SoldierFood", get_SoldierFood, null),
			new LuaField("SoldierCD", get_SoldierCD, null),
			new LuaField("Atk", get_Atk, set_Atk),
			new LuaField("HP", get_HP, set_HP),
			new LuaField("AtkSpeed", get_AtkSpeed, set_AtkSpeed),
			new LuaField("MoveSpeed", get_MoveSpeed, set_MoveSpeed),
			new LuaField("AtkRange", get_AtkRange, set_AtkRange),
			new LuaField("AtkDistance", get_AtkDistance, set_AtkDistance),
			new LuaField("Crit", get_Crit, set_Crit),
			new LuaField("CritHurt", get_CritHurt, set_CritHurt),
			new LuaField("Dodge", get_Dodge, set_Dodge),
			new LuaField("Food", get_Food, set_Food),
			new LuaField("CD", get_CD, set_CD),
			new LuaField("AddAtk", get_AddAtk, set_AddAtk),
			new LuaField("AddHP", get_AddHP, set_AddHP),
			new LuaField("AddAtkSpeed", get_AddAtkSpeed, set_AddAtkSpeed),
			new LuaField("AddMoveSpeed", get_AddMoveSpeed, set_AddMoveSpeed),
			new LuaField("AddAtkRange", get_AddAtkRange, set_AddAtkRange),
			new LuaField("AddAtkDistance", get_AddAtkDistance, set_AddAtkDistance),
			new LuaField("AddCrit", get_AddCrit, set_AddCrit),
			new LuaField("AddCritHurt", get_AddCritHurt, set_AddCritHurt),
			new LuaField("AddDodge", get_AddDodge, set_AddDodge),
			new LuaField("AddFoodChance", get_AddFoodChance, set_AddFoodChance),
			new LuaField("AddCDChance", get_AddCDChance, set_AddCDChance),
			new LuaField("weapon", get_weapon, set_weapon),
			new LuaField("armor", get_armor, set_armor),
			new LuaField("ornament", get_ornament, set_ornament),
			new LuaField("shoes", get_shoes, set_shoes),
		};

		// Registers both tables under "PlayerSoldier" with System.Object as the base type passed
		// to RegisterLib. The Type argument ties Lua userdata of this class to these callbacks.
		LuaScriptMgr.RegisterLib(L, "PlayerSoldier", typeof(PlayerSoldier), s_regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// Backs PlayerSoldier.New in Lua. It chooses a constructor purely by argument count: zero
	/// arguments call the parameterless constructor, two call the (int, int) constructor, and any
	/// other count raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePlayerSoldier(IntPtr L)
	{
		// For a constructor call there is no receiver on the stack, so the count is exactly the
		// number of script arguments; PlayerSoldier.New(5, 2) gives 2.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			PlayerSoldier obj = new PlayerSoldier();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 2)
		{
			// Both arguments are read as Lua numbers and cast to Int32, which truncates toward
			// zero; passing 7.8 yields 7 and passing -1.5 yields -1. No type check is made first,
			// unlike the object overloads in Create.
			System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
			PlayerSoldier obj = new PlayerSoldier(arg0, arg1);
			// The new instance is wrapped and left on the Lua stack; returning 1 tells Lua there
			// is one result to hand back to the script.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return normally, so the following return
			// 0 only satisfies the C# compiler.
			LuaDLL.luaL_error(L, "invalid arguments to method: PlayerSoldier.New");
			return 0;
		}
	}

	/// <summary>
	/// Lets scripts obtain the System.Type of PlayerSoldier, for example to pass to other bound
	/// APIs that expect a Type argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Getter for id. All getters below follow the same steps. Fetch the receiver at index 1. Raise
	/// a Lua error if it is not a PlayerSoldier. Push the field and return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_id(IntPtr L)
	{
		// Index 1 holds the object being indexed; for a script read such as s.id the stack is (s,
		// "id").
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// A C# cast of a null reference yields null and never throws. If index 1 wraps some other
		// C# type, the cast throws InvalidCastException instead of reaching the null check below.
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			// The Lua type of index 1 only chooses the error text. A Lua table there gives
			// "unknown member name", and anything else, such as nil, gives the nil-index message.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// Reached only with a real receiver, because luaL_error on the null path does not return
		// normally. The Int32 id is pushed as a Lua number.
		LuaScriptMgr.Push(L, obj.id);
		return 1;
	}

	/// <summary>
	/// Reads keyId. The receiver check and messages match get_id; set_keyId is the write path and
	/// truncates to Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name keyId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index keyId on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.keyId);
		return 1;
	}

	/// <summary>
	/// Reads baseID as a number. The writable counterpart is set_baseID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_baseID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name baseID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index baseID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.baseID);
		return 1;
	}

	/// <summary>
	/// Reads maxLv. Both maxLv and lv are writable from Lua, and nothing in this wrapper keeps lv
	/// within maxLv when either is assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxLv(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxLv");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxLv on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.maxLv);
		return 1;
	}

	/// <summary>
	/// Reads lv as a Lua number; set_lv stores it back after Int32 truncation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lv(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lv");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lv on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.lv);
		return 1;
	}

	/// <summary>
	/// Reads star. The setter stores it as Int32, so scripts see whole numbers after any write
	/// through set_star.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_star(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name star");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index star on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.star);
		return 1;
	}

	/// <summary>
	/// Reads curExp. Unlike maxExp, curExp has a registered setter, so scripts can assign it
	/// directly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curExp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curExp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curExp on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.curExp);
		return 1;
	}

	/// <summary>
	/// Reads evolve with the standard index-1 receiver check; set_evolve is its write side.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_evolve(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name evolve");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index evolve on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.evolve);
		return 1;
	}

	/// <summary>
	/// Reads openS. The name is kept as it stands in PlayerSoldier and in the Lua field table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_openS(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name openS");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index openS on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.openS);
		return 1;
	}

	/// <summary>
	/// Reads mark as a number; set_mark writes it back as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mark(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mark");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mark on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.mark);
		return 1;
	}

	/// <summary>
	/// Reads teamPos. The setter stores whatever integer Lua supplies; this wrapper does no range
	/// check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_teamPos(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name teamPos");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index teamPos on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.teamPos);
		return 1;
	}

	/// <summary>
	/// Reads locked. set_locked stores it as Int32, so Lua receives a number here rather than a
	/// boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_locked(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name locked");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index locked on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.locked);
		return 1;
	}

	/// <summary>
	/// Reads maxExp. The field table registers no setter for maxExp, so this getter is the only way
	/// Lua reaches the value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxExp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxExp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxExp on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.maxExp);
		return 1;
	}

	/// <summary>
	/// Reads sk1Info. Because it is a SkillData reference rather than a number, it goes through
	/// PushObject, and Lua receives a wrapped object that shares the C# instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sk1Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk1Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk1Info on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.sk1Info);
		return 1;
	}

	/// <summary>
	/// Reads sk2Info with PushObject, the same way as get_sk1Info; set_sk2Info replaces the
	/// reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sk2Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk2Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk2Info on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.sk2Info);
		return 1;
	}

	/// <summary>
	/// Reads sk3Info as a wrapped SkillData object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sk3Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk3Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk3Info on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.sk3Info);
		return 1;
	}

	/// <summary>
	/// Reads sk4Info, the last of the four skill slots that share this getter shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sk4Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk4Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk4Info on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.sk4Info);
		return 1;
	}

	/// <summary>
	/// Reads SoldierAtk. It is the first of eleven read-only Soldier-prefixed stats, and none of
	/// them has a setter in the field table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierAtk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierAtk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierAtk on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierAtk);
		return 1;
	}

	/// <summary>
	/// Reads SoldierHP; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierHP(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierHP");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierHP on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierHP);
		return 1;
	}

	/// <summary>
	/// Reads SoldierAtkSpeed; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierAtkSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierAtkSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierAtkSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierAtkSpeed);
		return 1;
	}

	/// <summary>
	/// Reads SoldierMoveSpeed; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierMoveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierMoveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierMoveSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierMoveSpeed);
		return 1;
	}

	/// <summary>
	/// Reads SoldierAtkRange; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierAtkRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierAtkRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierAtkRange on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierAtkRange);
		return 1;
	}

	/// <summary>
	/// Reads SoldierAtkDistance; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierAtkDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierAtkDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierAtkDistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierAtkDistance);
		return 1;
	}

	/// <summary>
	/// Reads SoldierCrit; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierCrit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierCrit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierCrit on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierCrit);
		return 1;
	}

	/// <summary>
	/// Reads SoldierCritHurt; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierCritHurt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierCritHurt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierCritHurt on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierCritHurt);
		return 1;
	}

	/// <summary>
	/// Reads SoldierDodge; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierDodge(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierDodge");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierDodge on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierDodge);
		return 1;
	}

	/// <summary>
	/// Reads SoldierFood; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierFood(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierFood");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierFood on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierFood);
		return 1;
	}

	/// <summary>
	/// Reads SoldierCD, the last read-only Soldier-prefixed stat.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SoldierCD(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SoldierCD");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SoldierCD on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SoldierCD);
		return 1;
	}

	/// <summary>
	/// Reads Atk. Unlike SoldierAtk it has a setter, which stores an Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Atk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Atk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Atk on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Atk);
		return 1;
	}

	/// <summary>
	/// Reads HP; set_HP writes it back as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HP(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name HP");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index HP on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.HP);
		return 1;
	}

	/// <summary>
	/// Reads AtkSpeed. set_AtkSpeed stores a Single, so fractions written from Lua survive.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AtkSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AtkSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AtkSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AtkSpeed);
		return 1;
	}

	/// <summary>
	/// Reads MoveSpeed, which is stored as a Single by its setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MoveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MoveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MoveSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.MoveSpeed);
		return 1;
	}

	/// <summary>
	/// Reads AtkRange. Its setter stores a Single, unlike AtkDistance, which is truncated to Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AtkRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AtkRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AtkRange on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AtkRange);
		return 1;
	}

	/// <summary>
	/// Reads AtkDistance. Its setter is one of only two stat setters (with Atk and HP making three)
	/// that cast to Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AtkDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AtkDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AtkDistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AtkDistance);
		return 1;
	}

	/// <summary>
	/// Reads Crit, written back as a Single by set_Crit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Crit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Crit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Crit on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Crit);
		return 1;
	}

	/// <summary>
	/// Reads CritHurt, written back as a Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CritHurt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CritHurt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CritHurt on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CritHurt);
		return 1;
	}

	/// <summary>
	/// Reads Dodge, written back as a Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Dodge(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Dodge");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Dodge on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Dodge);
		return 1;
	}

	/// <summary>
	/// Reads Food, written back as a Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Food(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Food");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Food on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Food);
		return 1;
	}

	/// <summary>
	/// Reads CD, the last plain stat, written back as a Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CD(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CD");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CD on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CD);
		return 1;
	}

	/// <summary>
	/// Reads AddAtk. All eleven Add-prefixed fields are readable and writable, and every one of
	/// their setters casts to Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddAtk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtk on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddAtk);
		return 1;
	}

	/// <summary>
	/// Reads AddHP; set_AddHP stores a Single even though HP itself is stored as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddHP(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddHP");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddHP on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddHP);
		return 1;
	}

	/// <summary>
	/// Reads AddAtkSpeed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddAtkSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtkSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtkSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddAtkSpeed);
		return 1;
	}

	/// <summary>
	/// Reads AddMoveSpeed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddMoveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddMoveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddMoveSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddMoveSpeed);
		return 1;
	}

	/// <summary>
	/// Reads AddAtkRange.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddAtkRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtkRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtkRange on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddAtkRange);
		return 1;
	}

	/// <summary>
	/// Reads AddAtkDistance. Its setter stores a Single, while AtkDistance is stored as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddAtkDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtkDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtkDistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddAtkDistance);
		return 1;
	}

	/// <summary>
	/// Reads AddCrit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddCrit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddCrit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddCrit on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddCrit);
		return 1;
	}

	/// <summary>
	/// Reads AddCritHurt.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddCritHurt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddCritHurt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddCritHurt on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddCritHurt);
		return 1;
	}

	/// <summary>
	/// Reads AddDodge.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddDodge(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddDodge");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddDodge on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddDodge);
		return 1;
	}

	/// <summary>
	/// Reads AddFoodChance, the Add-prefixed field paired by name with Food.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddFoodChance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddFoodChance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddFoodChance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddFoodChance);
		return 1;
	}

	/// <summary>
	/// Reads AddCDChance, the last Add-prefixed field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddCDChance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddCDChance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddCDChance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AddCDChance);
		return 1;
	}

	/// <summary>
	/// Reads the weapon slot. It is an EquipmentData reference, so it goes through PushObject and
	/// arrives in Lua as a wrapped object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_weapon(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name weapon");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.weapon);
		return 1;
	}

	/// <summary>
	/// Reads the armor slot as a wrapped EquipmentData object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_armor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name armor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index armor on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.armor);
		return 1;
	}

	/// <summary>
	/// Reads the ornament slot as a wrapped EquipmentData object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ornament(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ornament");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ornament on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.ornament);
		return 1;
	}

	/// <summary>
	/// Reads the shoes slot, the last of the four equipment slots exposed as fields.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shoes(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shoes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shoes on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.shoes);
		return 1;
	}

	/// <summary>
	/// Setter for id, the model for every setter below. On assignment Lua passes (object, field
	/// name, new value), so the receiver is at index 1, the name at index 2 and the value at index
	/// 3. Returning 0 means nothing is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_id(IntPtr L)
	{
		// Same receiver fetch as the getters. A script write s.id = 10 puts s at index 1.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// The new value comes from index 3 and is truncated toward zero; s.id = 10.9 stores 10.
		obj.id = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes keyId from index 3 as Int32; 4.99 becomes 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name keyId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index keyId on a nil value");
			}
		}

		obj.keyId = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes baseID from index 3 as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_baseID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name baseID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index baseID on a nil value");
			}
		}

		obj.baseID = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes maxLv as Int32. lv is a separate field, and this setter does not adjust it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxLv(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxLv");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxLv on a nil value");
			}
		}

		obj.maxLv = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes lv as Int32; this wrapper does not compare it with maxLv.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lv(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lv");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lv on a nil value");
			}
		}

		obj.lv = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes star as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_star(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name star");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index star on a nil value");
			}
		}

		obj.star = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes curExp as Int32. maxExp has no setter, so only curExp can be changed from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curExp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curExp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curExp on a nil value");
			}
		}

		obj.curExp = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes evolve as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_evolve(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name evolve");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index evolve on a nil value");
			}
		}

		obj.evolve = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes openS as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_openS(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name openS");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index openS on a nil value");
			}
		}

		obj.openS = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes mark as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mark(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mark");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mark on a nil value");
			}
		}

		obj.mark = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes teamPos as Int32, with no range check in this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_teamPos(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name teamPos");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index teamPos on a nil value");
			}
		}

		obj.teamPos = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes locked as Int32, so scripts pass a number; 1.5 is stored as 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_locked(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name locked");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index locked on a nil value");
			}
		}

		obj.locked = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes sk1Info. Instead of a number, the value at index 3 is fetched as a C# object expected
	/// to be a SkillData and stored by reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sk1Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk1Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk1Info on a nil value");
			}
		}

		// GetNetObject is given typeof(SkillData) so the binding knows which C# type it must
		// obtain from the Lua value at index 3; the explicit cast then types the result for the
		// assignment.
		obj.sk1Info = (SkillData)LuaScriptMgr.GetNetObject(L, 3, typeof(SkillData));
		return 0;
	}

	/// <summary>
	/// Writes sk2Info from a SkillData at index 3, the same way as set_sk1Info.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sk2Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk2Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk2Info on a nil value");
			}
		}

		obj.sk2Info = (SkillData)LuaScriptMgr.GetNetObject(L, 3, typeof(SkillData));
		return 0;
	}

	/// <summary>
	/// Writes sk3Info from a SkillData at index 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sk3Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk3Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk3Info on a nil value");
			}
		}

		obj.sk3Info = (SkillData)LuaScriptMgr.GetNetObject(L, 3, typeof(SkillData));
		return 0;
	}

	/// <summary>
	/// Writes sk4Info from a SkillData at index 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sk4Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sk4Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sk4Info on a nil value");
			}
		}

		obj.sk4Info = (SkillData)LuaScriptMgr.GetNetObject(L, 3, typeof(SkillData));
		return 0;
	}

	/// <summary>
	/// Writes Atk as Int32; 120.7 becomes 120.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Atk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Atk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Atk on a nil value");
			}
		}

		obj.Atk = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes HP as Int32.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HP(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name HP");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index HP on a nil value");
			}
		}

		obj.HP = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AtkSpeed. The cast to Single keeps fractions, so 1.25 is stored as 1.25, though a Lua
	/// number with more than about seven significant digits loses precision.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AtkSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AtkSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AtkSpeed on a nil value");
			}
		}

		obj.AtkSpeed = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes MoveSpeed as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MoveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MoveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MoveSpeed on a nil value");
			}
		}

		obj.MoveSpeed = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AtkRange as Single, unlike AtkDistance below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AtkRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AtkRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AtkRange on a nil value");
			}
		}

		obj.AtkRange = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AtkDistance as Int32, so 2.5 becomes 2, while AtkRange would keep 2.5.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AtkDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AtkDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AtkDistance on a nil value");
			}
		}

		obj.AtkDistance = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes Crit as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Crit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Crit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Crit on a nil value");
			}
		}

		obj.Crit = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes CritHurt as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CritHurt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CritHurt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CritHurt on a nil value");
			}
		}

		obj.CritHurt = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes Dodge as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Dodge(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Dodge");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Dodge on a nil value");
			}
		}

		obj.Dodge = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes Food as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Food(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Food");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Food on a nil value");
			}
		}

		obj.Food = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes CD as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CD(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CD");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CD on a nil value");
			}
		}

		obj.CD = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddAtk as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddAtk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtk on a nil value");
			}
		}

		obj.AddAtk = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddHP as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddHP(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddHP");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddHP on a nil value");
			}
		}

		obj.AddHP = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddAtkSpeed as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddAtkSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtkSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtkSpeed on a nil value");
			}
		}

		obj.AddAtkSpeed = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddMoveSpeed as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddMoveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddMoveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddMoveSpeed on a nil value");
			}
		}

		obj.AddMoveSpeed = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddAtkRange as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddAtkRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtkRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtkRange on a nil value");
			}
		}

		obj.AddAtkRange = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddAtkDistance as Single, keeping fractions that AtkDistance's own setter would drop.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddAtkDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddAtkDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddAtkDistance on a nil value");
			}
		}

		obj.AddAtkDistance = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddCrit as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddCrit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddCrit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddCrit on a nil value");
			}
		}

		obj.AddCrit = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddCritHurt as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddCritHurt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddCritHurt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddCritHurt on a nil value");
			}
		}

		obj.AddCritHurt = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddDodge as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddDodge(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddDodge");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddDodge on a nil value");
			}
		}

		obj.AddDodge = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddFoodChance as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddFoodChance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddFoodChance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddFoodChance on a nil value");
			}
		}

		obj.AddFoodChance = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes AddCDChance as Single.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddCDChance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AddCDChance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AddCDChance on a nil value");
			}
		}

		obj.AddCDChance = (System.Single)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes the weapon slot from an EquipmentData object at index 3, stored by reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_weapon(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name weapon");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index weapon on a nil value");
			}
		}

		obj.weapon = (EquipmentData)LuaScriptMgr.GetNetObject(L, 3, typeof(EquipmentData));
		return 0;
	}

	/// <summary>
	/// Writes the armor slot from an EquipmentData object at index 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_armor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name armor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index armor on a nil value");
			}
		}

		obj.armor = (EquipmentData)LuaScriptMgr.GetNetObject(L, 3, typeof(EquipmentData));
		return 0;
	}

	/// <summary>
	/// Writes the ornament slot from an EquipmentData object at index 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ornament(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ornament");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ornament on a nil value");
			}
		}

		obj.ornament = (EquipmentData)LuaScriptMgr.GetNetObject(L, 3, typeof(EquipmentData));
		return 0;
	}

	/// <summary>
	/// Writes the shoes slot from an EquipmentData object at index 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shoes(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PlayerSoldier obj = (PlayerSoldier)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shoes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shoes on a nil value");
			}
		}

		obj.shoes = (EquipmentData)LuaScriptMgr.GetNetObject(L, 3, typeof(EquipmentData));
		return 0;
	}

	/// <summary>
	/// Backs PlayerSoldier.Create. This static call takes no receiver, and the matching overload is
	/// picked at runtime. One argument is tested against NetOtherSoldier, then NetFriendSoldier,
	/// then NetPlayerSoldier, and the first match wins. Two arguments are always read as numbers.
	/// Any other shape raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		// Counts only script arguments, because Create is static: PlayerSoldier.Create(net) gives
		// 1, PlayerSoldier.Create(3, 1) gives 2.
		int count = LuaDLL.lua_gettop(L);

		// Order of these checks matters: should a value pass more than one type test, the earliest
		// branch wins, so reordering them changes which Create overload runs.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(NetOtherSoldier)))
		{
			// CheckTypes has already confirmed the type, so the cast from GetLuaObject matches the
			// checked class.
			NetOtherSoldier arg0 = (NetOtherSoldier)LuaScriptMgr.GetLuaObject(L, 1);
			// Calls the NetOtherSoldier overload of PlayerSoldier.Create; the result is pushed
			// whatever it is.
			PlayerSoldier obj = PlayerSoldier.Create(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(NetFriendSoldier)))
		{
			// Taken only when index 1 failed the NetOtherSoldier test but passed the
			// NetFriendSoldier one.
			NetFriendSoldier arg0 = (NetFriendSoldier)LuaScriptMgr.GetLuaObject(L, 1);
			PlayerSoldier obj = PlayerSoldier.Create(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(NetPlayerSoldier)))
		{
			// Last single-argument shape. A lone argument of any other type falls through to the
			// error, because the two-number branch needs exactly two values.
			NetPlayerSoldier arg0 = (NetPlayerSoldier)LuaScriptMgr.GetLuaObject(L, 1);
			PlayerSoldier obj = PlayerSoldier.Create(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 2)
		{
			// No type test guards this pair; both values go through GetNumber and are truncated to
			// Int32, so Create(12.6, 3) calls Create(12, 3).
			System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
			PlayerSoldier obj = PlayerSoldier.Create(arg0, arg1);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Reached for zero or three or more arguments, or for one argument of an unlisted
			// type.
			LuaDLL.luaL_error(L, "invalid arguments to method: PlayerSoldier.Create");
			return 0;
		}
	}

	/// <summary>
	/// Backs s:Init(...). The Lua colon syntax passes s as the first argument, so the stack count
	/// includes the receiver. Two values select one of the three network-data overloads, three
	/// values select Init(int, int), and each overload's bool result is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// Includes the receiver: s:Init(net) gives 2 and s:Init(5, 1) gives 3.
		int count = LuaDLL.lua_gettop(L);

		// Checks index 1 against PlayerSoldier and index 2 against NetOtherSoldier. The network
		// type is tried in the same order as in Create, and the first match wins.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(PlayerSoldier), typeof(NetOtherSoldier)))
		{
			// GetNetObjectSelf reads the receiver from index 1, named "PlayerSoldier".
			PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
			NetOtherSoldier arg0 = (NetOtherSoldier)LuaScriptMgr.GetLuaObject(L, 2);
			// The bool result is pushed so scripts can test the outcome, as in if s:Init(net) then
			// ... end.
			bool o = obj.Init(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(PlayerSoldier), typeof(NetFriendSoldier)))
		{
			// NetFriendSoldier overload, tried only after the NetOtherSoldier test fails.
			PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
			NetFriendSoldier arg0 = (NetFriendSoldier)LuaScriptMgr.GetLuaObject(L, 2);
			bool o = obj.Init(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(PlayerSoldier), typeof(NetPlayerSoldier)))
		{
			// NetPlayerSoldier overload, the last two-argument shape; any other second argument
			// falls through to the error.
			PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
			NetPlayerSoldier arg0 = (NetPlayerSoldier)LuaScriptMgr.GetLuaObject(L, 2);
			bool o = obj.Init(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3)
		{
			// Unlike the two-argument branches, the three-argument branch does no type test;
			// indices 2 and 3 are read as numbers.
			PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
			System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
			// Both numbers are truncated to Int32 before the call, so s:Init(9.9, 2) becomes
			// Init(9, 2).
			bool o = obj.Init(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			// Reached for a wrong argument count, or for two arguments whose types match none of
			// the three checks.
			LuaDLL.luaL_error(L, "invalid arguments to method: PlayerSoldier.Init");
			return 0;
		}
	}

	/// <summary>
	/// Backs s:InitAddition(). CheckArgsCount(L, 1) allows only the receiver, so any extra script
	/// argument is rejected before the call. Nothing is pushed, so the callback returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitAddition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		obj.InitAddition();
		return 0;
	}

	/// <summary>
	/// Backs s:PutOnEquipment(equip). The count of 2 is receiver plus one EquipmentData. The Int32
	/// result of the C# method is pushed as the single return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PutOnEquipment(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		// The equipment argument is fetched as a C# object expected to be an EquipmentData, the
		// same type the weapon, armor, ornament and shoes fields hold.
		EquipmentData arg0 = (EquipmentData)LuaScriptMgr.GetNetObject(L, 2, typeof(EquipmentData));
		System.Int32 o = obj.PutOnEquipment(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:PutOffEquipment(n). The argument is numeric and truncated, so 2.7 is passed as 2.
	/// The Int32 result is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PutOffEquipment(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		System.Int32 o = obj.PutOffEquipment(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:Reset(other). The second argument must be another PlayerSoldier, fetched from index
	/// 2. Reset returns nothing, so 0 values are pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		PlayerSoldier arg0 = (PlayerSoldier)LuaScriptMgr.GetNetObject(L, 2, typeof(PlayerSoldier));
		obj.Reset(arg0);
		return 0;
	}

	/// <summary>
	/// Backs s:CalculateAttAddition(), a receiver-only call with no return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateAttAddition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		obj.CalculateAttAddition();
		return 0;
	}

	/// <summary>
	/// Backs s:CalculateSkillInfo(), a receiver-only call with no return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateSkillInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		obj.CalculateSkillInfo();
		return 0;
	}

	/// <summary>
	/// Backs s:CalculateAddition(), a receiver-only call with no return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateAddition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		obj.CalculateAddition();
		return 0;
	}

	/// <summary>
	/// Backs s:GetBaseData(). The SoldierBase reference is pushed as a wrapped object through
	/// PushObject, so one value is returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBaseData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		SoldierBase o = obj.GetBaseData();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:CalculateFamilyInfo(), a receiver-only call with no return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateFamilyInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		obj.CalculateFamilyInfo();
		return 0;
	}

	/// <summary>
	/// Backs s:CalculateFamilyAddition(), a receiver-only call with no return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateFamilyAddition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		obj.CalculateFamilyAddition();
		return 0;
	}

	/// <summary>
	/// Backs s:GetSoldierAddInfo(). The List&lt;SoldierFamilyInfo&gt; is pushed as one value
	/// through PushObject, so the script gets the list object as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSoldierAddInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		List<SoldierFamilyInfo> o = obj.GetSoldierAddInfo();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:GetOwnTeamKeyIdList(). The List&lt;Int32&gt; is pushed as one wrapped value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetOwnTeamKeyIdList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		List<System.Int32> o = obj.GetOwnTeamKeyIdList();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:CompareList(a, b). The count of 3 is the receiver plus two lists, both fetched as
	/// List&lt;Int32&gt; from indices 2 and 3. The list returned by the C# method is pushed as the
	/// one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CompareList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		// The receiver's list arguments come from positions 2 and 3 in call order, so
		// s:CompareList(a, b) passes a as the first argument and b as the second; swapping them in
		// the script swaps them here.
		List<System.Int32> arg0 = (List<System.Int32>)LuaScriptMgr.GetNetObject(L, 2, typeof(List<System.Int32>));
		List<System.Int32> arg1 = (List<System.Int32>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<System.Int32>));
		List<System.Int32> o = obj.CompareList(arg0,arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:GetModelData(). The SoldierModel reference is pushed as a wrapped object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetModelData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		SoldierModel o = obj.GetModelData();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:Clone(). Clone's static return type is object, so the result goes through
	/// PushVarObject rather than the typed PushObject used by the other object-returning callbacks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clone(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		object o = obj.Clone();
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}

	/// <summary>
	/// Backs s:Destroy(), a receiver-only call that pushes nothing. The wrapped object stays
	/// reachable from Lua afterwards unless the script drops its reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier obj = (PlayerSoldier)LuaScriptMgr.GetNetObjectSelf(L, 1, "PlayerSoldier");
		obj.Destroy();
		return 0;
	}
}
