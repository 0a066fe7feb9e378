// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaScriptMgr (global namespace). It owns
// a real Lua 5.4 state through KeraLua, loads Lua files as LuaOut/<name>.lua through
// ResourcesManager.GetLuaFile, and offers the static Push/Get/Check helpers and RegisterLib that the
// generated wraps and LuaHelper call. Start registers the wraps through the game's LuaBinder.
using System;
using System.Text;
using KeraLua;
using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using UnityEngine;

public class LuaScriptMgr
{
    public LuaState lua;
    readonly ObjectTranslator translator;

    public LuaScriptMgr()
    {
        Lua state = new Lua();
        state.Encoding = Encoding.UTF8;
        translator = new ObjectTranslator(state);
        lua = new LuaState(translator);
    }

    /// <summary>Registers the generated wraps (the game's LuaBinder).</summary>
    public void Start()
    {
        LuaBinder.Bind(lua.L);
    }

    /// <summary>Runs LuaOut/&lt;fileName&gt;.lua and gives back what it returns.</summary>
    public object[] DoFile(string fileName)
    {
        ResourcesManager resManager = AppFacade.Instance.GetManager<ResourcesManager>(ManagerName.Resource);
        TextAsset text = resManager.GetLuaFile(fileName);
        if (text == null) throw new LuaScriptException("cannot open Lua file " + fileName);
        Lua l = translator.state;
        int oldTop = l.GetTop();
        if (l.LoadBuffer(text.bytes, "LuaOut/" + fileName + ".lua") != LuaStatus.OK)
        {
            string message = l.ToString(-1, false);
            l.SetTop(oldTop);
            throw new LuaScriptException(message);
        }
        LuaInterface.LuaFunction chunk = new LuaInterface.LuaFunction(translator, l.Ref(LuaRegistry.Index));
        object[] results = chunk.Call();
        chunk.Dispose();
        return results;
    }

    /// <summary>The function at a dotted global path ("LoginPanel.Awake"), or null.</summary>
    public LuaInterface.LuaFunction GetLuaFunction(string name)
    {
        return lua.GetFunction(name);
    }

    /// <summary>Calls the function at a dotted global path; null when there is no such function.</summary>
    public object[] CallLuaFunction(string name, params object[] args)
    {
        LuaInterface.LuaFunction func = GetLuaFunction(name);
        if (func == null) return null;
        object[] results = func.Call(args);
        func.Dispose();
        return results;
    }

    /// <summary>
    /// baseType is ignored here, whereas uLua links the new class to the members registered for its
    /// base type. In this stub, a pushed object of an unregistered subclass takes the metatable of
    /// its nearest registered ancestor (ObjectTranslator.PushObject), and any other member is
    /// reached by reflection.
    /// </summary>
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        ObjectTranslator.Get(L).RegisterLib(Lua.FromIntPtr(L), libName, t, regs, fields);
    }

    public static void CheckArgsCount(IntPtr L, int count)
    {
        int top = LuaDLL.lua_gettop(L);
        if (top != count) LuaDLL.luaL_error(L, string.Format("no overload for method takes '{0}' arguments", top));
    }

    public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
    {
        ObjectTranslator translator = ObjectTranslator.Get(L);
        Lua l = Lua.FromIntPtr(L);
        for (int i = 0; i < types.Length; i++)
        {
            if (!translator.CanConvert(l, begin + i, types[i])) return false;
        }
        return true;
    }

    public static object GetLuaObject(IntPtr L, int stackPos)
    {
        return ObjectTranslator.Get(L).ToObject(Lua.FromIntPtr(L), stackPos);
    }

    public static string GetLuaString(IntPtr L, int stackPos)
    {
        Lua l = Lua.FromIntPtr(L);
        if (l.Type(stackPos) != KeraLua.LuaType.String && l.Type(stackPos) != KeraLua.LuaType.Number) return null;
        return l.ToString(stackPos, false);
    }

    public static LuaInterface.LuaFunction GetLuaFunction(IntPtr L, int stackPos)
    {
        return GetLuaObject(L, stackPos) as LuaInterface.LuaFunction;
    }

    public static double GetNumber(IntPtr L, int stackPos)
    {
        Lua l = Lua.FromIntPtr(L);
        // Only a Lua number passes this check, so a numeric string such as "5" raises an error
        // here. uLua's GetNumber tests with lua_isnumber, which also accepts such a string.
        if (l.Type(stackPos) != KeraLua.LuaType.Number) LuaDLL.luaL_error(L, string.Format("invalid arguments: number expected at {0}", stackPos));
        return l.ToNumber(stackPos);
    }

    public static object GetNetObject(IntPtr L, int stackPos, Type type)
    {
        ObjectTranslator translator = ObjectTranslator.Get(L);
        Lua l = Lua.FromIntPtr(L);
        if (!translator.CanConvert(l, stackPos, type)) LuaDLL.luaL_error(L, string.Format("invalid arguments: {0} expected at {1}", type.Name, stackPos));
        return translator.Convert(l, stackPos, type);
    }

    public static object GetNetObjectSelf(IntPtr L, int stackPos, string type)
    {
        object o = ObjectTranslator.Get(L).GetObject(Lua.FromIntPtr(L), stackPos);
        if (o == null) LuaDLL.luaL_error(L, string.Format("{0} method called on a nil value (use ':')", type));
        return o;
    }

    public static object GetUnityObjectSelf(IntPtr L, int stackPos, string type)
    {
        return GetNetObjectSelf(L, stackPos, type);
    }

    public static void Push(IntPtr L, int n)
    {
        Lua.FromIntPtr(L).PushInteger(n);
    }

    public static void Push(IntPtr L, float n)
    {
        Lua.FromIntPtr(L).PushNumber(n);
    }

    public static void Push(IntPtr L, bool b)
    {
        Lua.FromIntPtr(L).PushBoolean(b);
    }

    public static void Push(IntPtr L, Type t)
    {
        PushObject(L, t);
    }

    public static void Push(IntPtr L, UnityEngine.Object o)
    {
        PushObject(L, o == null ? null : o);
    }

    public static void PushObject(IntPtr L, object o)
    {
        ObjectTranslator.Get(L).PushObject(Lua.FromIntPtr(L), o);
    }

    public static void PushVarObject(IntPtr L, object o)
    {
        ObjectTranslator.Get(L).PushVarObject(Lua.FromIntPtr(L), o);
    }
}
