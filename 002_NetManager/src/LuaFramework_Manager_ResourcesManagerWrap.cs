/*
 * Exposes the resource manager to Lua scripts. Register builds a table of named callbacks and one
 * read-only field, then hands them to LuaScriptMgr.RegisterLib under the full type name along with
 * typeof(View). Each callback reads its arguments from the Lua stack L, where slot 1 holds the
 * manager instance for methods, calls the matching manager method, and returns how many values it
 * pushed back. Scripts cannot create instances, so they only work with managers handed to them
 * from C#.
 */
using LuaInterface;

public class LuaFramework_Manager_ResourcesManagerWrap
{
	/// <summary>
	/// Computed once and returned by GetClassType, so repeated calls push the same Type object.
	/// </summary>
	private static System.Type _clsType = typeof(LuaFramework.Manager.ResourcesManager);
	
	public static void Register(System.IntPtr L)
	{
		// Pairs each Lua-visible name with its callback; "New" is bound to a function that only
		// raises an error, and "__eq" supplies the equality metamethod.
		LuaMethod[] reg = new LuaMethod[] 
		{
			new LuaMethod("initialize", initialize),
			new LuaMethod("GetLuaFile", GetLuaFile),
			new LuaMethod("GetDBConfigText", GetDBConfigText),
			new LuaMethod("LoadGameObject", LoadGameObject),
			new LuaMethod("LoadBatchGameObject", LoadBatchGameObject),
			new LuaMethod("LoadPlayerHeadTexture", LoadPlayerHeadTexture),
			new LuaMethod("LoadBundle", LoadBundle),
			new LuaMethod("UnLoadBundle", UnLoadBundle),
			new LuaMethod("UnLoadConfigBundle", UnLoadConfigBundle),
			new LuaMethod("UnLoadAllBundle", UnLoadAllBundle),
			new LuaMethod("GetSharedGameObject", GetSharedGameObject),
			new LuaMethod("LoadTexture", LoadTexture),
			new LuaMethod("New", _CreateLuaFramework_Manager_ResourcesManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		
		// The setter slot is null, so SharedBundle is exposed for reading only.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("SharedBundle", get_SharedBundle, null),
		};

		LuaScriptMgr.RegisterLib(L, "LuaFramework.Manager.ResourcesManager", typeof(LuaFramework.Manager.ResourcesManager), reg, fields, typeof(View));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLuaFramework_Manager_ResourcesManager(System.IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so the return below only
		// satisfies the delegate signature.
		LuaDLL.luaL_error(L, "LuaFramework.Manager.ResourcesManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// The return value must match the number of values pushed, here one.
		LuaScriptMgr.Push(L, _clsType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SharedBundle(System.IntPtr L)
	{
		// GetLuaObject is used instead of GetUnityObjectSelf so a missing instance can be reported
		// with a field-specific message.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)o;
		// A null here means argument 1 is a plain table or nil rather than a wrapped manager. The
		// error message differs by case, and the push below is reached only with a real instance.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SharedBundle");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SharedBundle on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.SharedBundle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initialize(System.IntPtr L)
	{
		// Two arguments are required, the manager and the completion callback.
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		System.Action arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);
		// Anything other than a Lua function is converted as an existing System.Action object; a
		// Lua function is wrapped so C# can invoke it as an Action.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The closure keeps the LuaFunction reference, and each time the Action runs it calls
			// into Lua with no arguments.
			arg0 = () =>
			{
				func.Call();
			};
		}
		
		obj.initialize(arg0);
		// Nothing is pushed, so Lua receives no return values.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLuaFile(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		// The second argument is read as a string and passed unchanged; the resulting TextAsset is
		// pushed back as the single result.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.TextAsset o = obj.GetLuaFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDBConfigText(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Same shape as GetLuaFile, but it calls GetDBConfigText with the name.
		UnityEngine.TextAsset o = obj.GetDBConfigText(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadGameObject(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject o = obj.LoadGameObject(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadBatchGameObject(System.IntPtr L)
	{
		// Three arguments are required: the manager and two strings, passed to LoadBatchGameObject
		// in the same order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.GameObject o = obj.LoadBatchGameObject(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadPlayerHeadTexture(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Texture o = obj.LoadPlayerHeadTexture(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadBundle(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The loaded AssetBundle is returned to Lua, which can later pass the same name to
		// UnLoadBundle.
		UnityEngine.AssetBundle o = obj.LoadBundle(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnLoadBundle(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// This is a call made only for its effect, so zero results are reported.
		obj.UnLoadBundle(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnLoadConfigBundle(System.IntPtr L)
	{
		// Only the manager itself is expected; any extra argument fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		obj.UnLoadConfigBundle();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnLoadAllBundle(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		// Like UnLoadConfigBundle, it takes no arguments beyond the manager and returns nothing.
		obj.UnLoadAllBundle();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSharedGameObject(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// GetSharedGameObject receives the name string unchanged, and its GameObject is the single
		// result.
		UnityEngine.GameObject o = obj.GetSharedGameObject(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadTexture(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.Manager.ResourcesManager obj = (LuaFramework.Manager.ResourcesManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.Manager.ResourcesManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// LoadTexture follows the same single-string pattern as LoadPlayerHeadTexture.
		UnityEngine.Texture o = obj.LoadTexture(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as-casts turn any value that is not a UnityEngine.Object into null. Unity's
		// overloaded == is then applied, so two such non-Unity arguments both become null and
		// compare true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
