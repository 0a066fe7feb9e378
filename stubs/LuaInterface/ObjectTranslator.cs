// Part of the uLua stand-in (stubs/LuaInterface): stands in for uLua's ObjectTranslator. C# objects
// reach Lua as userdata holding a handle. A type registered by a generated wrap (RegisterLib) gets
// the wrap's methods and fields; any other member, and any other type, is reached by reflection
// (obj:Method(args), obj.Field, Class.StaticMethod(args)); a Lua function given where a delegate is
// taken becomes a delegate that calls it. A global name that Lua does not define resolves to the
// game, engine or NGUI class of that name (LuaHelper, GameObject, UILabel...).
// C# functions are wrapped so that a C# exception (luaL_error included) becomes a Lua error, and
// every delegate handed to native code is kept alive here.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    internal class ObjectTranslator
    {
        /// <summary>A class itself (its static members), as a Lua value.</summary>
        sealed class StaticClass
        {
            public Type type;
        }

        const string Bootstrap = @"
local E, index, newindex, findType = ...
local function check(...)
    if ... == E then error(select(2, ...), 2) end
    return ...
end
local function wrap(f)
    return function(...) return check(f(...)) end
end
index, newindex, findType = wrap(index), wrap(newindex), wrap(findType)
local function class(lib, getters, setters, mt)
    mt.__index = function(o, k)
        local v = lib[k]
        if v ~= nil then return v end
        local g = getters[k]
        if g then return g(o) end
        return index(o, k)
    end
    mt.__newindex = function(o, k, v)
        local s = setters[k]
        if s then s(o, k, v) else newindex(o, k, v) end
    end
end
setmetatable(_G, { __index = findType })
return wrap, class
";
        const BindingFlags Members = BindingFlags.Public | BindingFlags.FlattenHierarchy;

        static readonly Dictionary<IntPtr, ObjectTranslator> s_Translators = new Dictionary<IntPtr, ObjectTranslator>();
        static Dictionary<string, Type> s_Types;

        internal readonly Lua state;
        readonly Dictionary<int, object> m_Objects = new Dictionary<int, object>();
        readonly Dictionary<Type, int> m_Metatables = new Dictionary<Type, int>();
        readonly List<KeraLua.LuaFunction> m_Alive = new List<KeraLua.LuaFunction>();
        readonly KeraLua.LuaFunction m_CallMethod;
        int m_NextHandle = 1;
        int m_ErrorRef, m_WrapRef, m_ClassRef, m_ObjectMeta;

        internal ObjectTranslator(Lua state)
        {
            this.state = state;
            s_Translators[state.Handle] = this;
            state.NewTable();
            m_ErrorRef = state.Ref(LuaRegistry.Index);

            // The wrapper is made by the bootstrap, which wraps these three itself.
            state.LoadString(Bootstrap, "LuaInterface");
            state.RawGetInteger(LuaRegistry.Index, m_ErrorRef);
            m_CallMethod = Keep(CallMethod);
            state.PushCFunction(Keep(Index));
            state.PushCFunction(Keep(NewIndex));
            state.PushCFunction(Keep(FindType));
            state.Call(4, 2);
            m_ClassRef = state.Ref(LuaRegistry.Index);
            m_WrapRef = state.Ref(LuaRegistry.Index);

            state.NewTable();
            SetMetaFunctions(state);
            PushFunction(state, Index);
            state.SetField(-2, "__index");
            PushFunction(state, NewIndex);
            state.SetField(-2, "__newindex");
            m_ObjectMeta = state.Ref(LuaRegistry.Index);
        }

        internal static ObjectTranslator Get(IntPtr L)
        {
            return s_Translators[Lua.FromIntPtr(L).MainThread.Handle];
        }

        /// <summary>Turns a C# exception into the error marker the Lua wrapper raises.</summary>
        KeraLua.LuaFunction Keep(LuaCSFunction func)
        {
            KeraLua.LuaFunction trampoline = delegate (IntPtr L)
            {
                try
                {
                    return func(L);
                }
                catch (Exception e)
                {
                    while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    Lua l = Lua.FromIntPtr(L);
                    l.SetTop(0);
                    l.RawGetInteger(LuaRegistry.Index, m_ErrorRef);
                    l.PushString(e.Message);
                    return 2;
                }
            };
            m_Alive.Add(trampoline);
            return trampoline;
        }

        internal void PushFunction(Lua l, LuaCSFunction func)
        {
            PushFunction(l, Keep(func), 0);
        }

        /// <summary>Pushes a kept C# function, a closure over the `upvalues` values pushed before it.</summary>
        void PushFunction(Lua l, KeraLua.LuaFunction trampoline, int upvalues)
        {
            l.RawGetInteger(LuaRegistry.Index, m_WrapRef);
            l.Insert(-(upvalues + 1));
            l.PushCClosure(trampoline, upvalues);
            l.Call(1, 1);
        }

        void SetMetaFunctions(Lua l)
        {
            PushFunction(l, Collect);
            l.SetField(-2, "__gc");
            PushFunction(l, Equal);
            l.SetField(-2, "__eq");
            PushFunction(l, ToText);
            l.SetField(-2, "__tostring");
        }

        /// <summary>Creates the global table `name` (dotted) with the wrap's members; its objects use them.</summary>
        internal void RegisterLib(Lua l, string name, Type type, LuaMethod[] regs, LuaField[] fields)
        {
            l.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                l.PushString(part);
                l.RawGet(-2);
                if (l.Type(-1) != LuaType.Table)
                {
                    l.Pop(1);
                    l.NewTable();
                    l.PushString(part);
                    l.PushCopy(-2);
                    l.RawSet(-4);
                }
                l.Remove(-2);
            }
            foreach (LuaMethod method in regs)
            {
                PushFunction(l, method.func);
                l.SetField(-2, method.name);
            }
            l.RawGetInteger(LuaRegistry.Index, m_ClassRef);
            l.Insert(-2);
            l.NewTable();
            l.NewTable();
            foreach (LuaField field in fields)
            {
                if (field.getter != null)
                {
                    PushFunction(l, field.getter);
                    l.SetField(-3, field.name);
                }
                if (field.setter != null)
                {
                    PushFunction(l, field.setter);
                    l.SetField(-2, field.name);
                }
            }
            l.NewTable();
            SetMetaFunctions(l);
            foreach (LuaMethod method in regs)
            {
                if (method.name.StartsWith("__"))
                {
                    PushFunction(l, method.func);
                    l.SetField(-2, method.name);
                }
            }
            l.PushCopy(-1);
            m_Metatables[type] = l.Ref(LuaRegistry.Index);
            l.Call(4, 0);
        }

        internal void PushObject(Lua l, object o)
        {
            if (o == null)
            {
                l.PushNil();
                return;
            }
            // Every push makes a fresh handle and userdata, so the same object pushed twice gives
            // two distinct Lua values. rawequal and table keys tell them apart, and only __eq
            // (Equal) matches them. uLua keeps one userdata per object through a cache.
            int handle = m_NextHandle++;
            m_Objects[handle] = o;
            Marshal.WriteInt32(l.NewUserData(4), handle);
            int meta = m_ObjectMeta;
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                if (m_Metatables.TryGetValue(t, out meta)) break;
                meta = m_ObjectMeta;
            }
            l.RawGetInteger(LuaRegistry.Index, meta);
            l.SetMetaTable(-2);
        }

        internal void PushVarObject(Lua l, object o)
        {
            if (o == null) l.PushNil();
            else if (o is string) l.PushString((string)o);
            else if (o is bool) l.PushBoolean((bool)o);
            else if (o is float || o is double || o is decimal) l.PushNumber(System.Convert.ToDouble(o));
            else if (o.GetType().IsPrimitive || o is Enum) l.PushInteger(System.Convert.ToInt64(o));
            else if (o is LuaFunction) l.RawGetInteger(LuaRegistry.Index, ((LuaFunction)o).reference);
            else if (o is LuaTable) l.RawGetInteger(LuaRegistry.Index, ((LuaTable)o).reference);
            else PushObject(l, o);
        }

        internal object ToObject(Lua l, int index)
        {
            switch (l.Type(index))
            {
                case LuaType.Boolean:
                    return l.ToBoolean(index);
                case LuaType.Number:
                    return l.ToNumber(index);
                case LuaType.String:
                    return l.ToString(index, false);
                case LuaType.UserData:
                    object o;
                    m_Objects.TryGetValue(Marshal.ReadInt32(l.ToUserData(index)), out o);
                    return o;
                case LuaType.Function:
                    l.PushCopy(index);
                    return new LuaFunction(this, l.Ref(LuaRegistry.Index));
                case LuaType.Table:
                    l.PushCopy(index);
                    return new LuaTable(l.Ref(LuaRegistry.Index));
                default:
                    return null;
            }
        }

        /// <summary>The userdata's object, or null for any other value.</summary>
        internal object GetObject(Lua l, int index)
        {
            return l.Type(index) == LuaType.UserData ? ToObject(l, index) : null;
        }

        internal bool CanConvert(Lua l, int index, Type type)
        {
            if (type == typeof(object)) return true;
            switch (l.Type(index))
            {
                case LuaType.Nil:
                case LuaType.None:
                    return !type.IsValueType;
                case LuaType.Boolean:
                    return type == typeof(bool);
                case LuaType.Number:
                    return (type.IsPrimitive && type != typeof(bool)) || type.IsEnum;
                case LuaType.String:
                    return type == typeof(string);
                case LuaType.Function:
                    return type == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(type);
                case LuaType.Table:
                    return type == typeof(LuaTable) || type.IsArray;
                case LuaType.UserData:
                    object o = GetObject(l, index);
                    return type.IsInstanceOfType(o) || (type == typeof(Type) && o is StaticClass);
                default:
                    return false;
            }
        }

        internal object Convert(Lua l, int index, Type type)
        {
            LuaType luaType = l.Type(index);
            if (luaType == LuaType.Number && type != typeof(object))
            {
                double d = l.ToNumber(index);
                if (type.IsEnum) return Enum.ToObject(type, (long)d);
                return System.Convert.ChangeType(type == typeof(float) || type == typeof(double) ? d : Math.Truncate(d), type);
            }
            if (luaType == LuaType.Table && type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, (int)l.RawLen(index));
                for (int i = 0; i < array.Length; i++)
                {
                    l.RawGetInteger(index, i + 1);
                    array.SetValue(Convert(l, -1, element), i);
                    l.Pop(1);
                }
                return array;
            }
            object o = ToObject(l, index);
            if (o is StaticClass && type == typeof(Type)) return ((StaticClass)o).type;
            if (o is LuaFunction && typeof(Delegate).IsAssignableFrom(type)) return ToDelegate((LuaFunction)o, type);
            return o;
        }

        /// <summary>A delegate of the type (returning nothing) that calls the Lua function with its arguments.</summary>
        static Delegate ToDelegate(LuaFunction func, Type type)
        {
            ParameterExpression[] ps = Array.ConvertAll(type.GetMethod("Invoke").GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
            Expression args = Expression.NewArrayInit(typeof(object), Array.ConvertAll(ps, p => (Expression)Expression.Convert(p, typeof(object))));
            return Expression.Lambda(type, Expression.Call(Expression.Constant(func), typeof(LuaFunction).GetMethod("Call"), args), ps).Compile();
        }

        /// <summary>Target and type of a member access: an object, or a class's static side.</summary>
        static Type Target(object o, out object target, out BindingFlags flags)
        {
            StaticClass cls = o as StaticClass;
            target = cls == null ? o : null;
            flags = Members | (cls == null ? BindingFlags.Instance : BindingFlags.Static);
            return cls == null ? o.GetType() : cls.type;
        }

        int Index(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            object target;
            BindingFlags flags;
            Type type = Target(GetObject(l, 1), out target, out flags);
            string name = l.ToString(2, false);
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
            {
                PushVarObject(l, field.GetValue(target));
                return 1;
            }
            foreach (PropertyInfo property in type.GetProperties(flags))
            {
                if (property.Name == name && property.GetIndexParameters().Length == 0)
                {
                    PushVarObject(l, property.GetValue(target, null));
                    return 1;
                }
            }
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                if (method.Name == name)
                {
                    l.PushCopy(1);
                    l.PushString(name);
                    PushFunction(l, m_CallMethod, 2);
                    return 1;
                }
            }
            l.PushNil();
            return 1;
        }

        int NewIndex(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            object target;
            BindingFlags flags;
            Type type = Target(GetObject(l, 1), out target, out flags);
            string name = l.ToString(2, false);
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
            {
                field.SetValue(target, Convert(l, 3, field.FieldType));
                return 0;
            }
            PropertyInfo property = type.GetProperty(name, flags);
            if (property == null) throw new LuaScriptException("unknown member name " + name);
            property.SetValue(target, Convert(l, 3, property.PropertyType), null);
            return 0;
        }

        /// <summary>
        /// A method reached by reflection: obj:Method(args) (the object comes as argument 1) or
        /// Class.Method(args). The first overload whose parameters take the arguments is called;
        /// missing optional arguments take their defaults.
        /// </summary>
        int CallMethod(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            object target;
            BindingFlags flags;
            Type type = Target(GetObject(l, Lua.UpValueIndex(1)), out target, out flags);
            string name = l.ToString(Lua.UpValueIndex(2), false);
            int first = target == null ? 1 : 2;
            int count = l.GetTop() - first + 1;
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                ParameterInfo[] ps = method.GetParameters();
                if (method.Name != name || method.IsGenericMethodDefinition || count > ps.Length) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                {
                    fits = i < count ? CanConvert(l, first + i, ps[i].ParameterType) : ps[i].IsOptional;
                }
                if (!fits) continue;
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    args[i] = i < count ? Convert(l, first + i, ps[i].ParameterType) : ps[i].DefaultValue;
                }
                object result = method.Invoke(target, args);
                if (method.ReturnType == typeof(void)) return 0;
                PushVarObject(l, result);
                return 1;
            }
            throw new LuaScriptException("no method " + type.Name + "." + name + " takes these arguments");
        }

        int FindType(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            if (s_Types == null)
            {
                s_Types = new Dictionary<string, Type>();
                Assembly[] assemblies = { typeof(ObjectTranslator).Assembly, typeof(UnityEngine.GameObject).Assembly, typeof(UILabel).Assembly };
                foreach (Assembly assembly in assemblies)
                {
                    foreach (Type t in assembly.GetTypes())
                    {
                        if (t.IsPublic && !s_Types.ContainsKey(t.Name)) s_Types[t.Name] = t;
                    }
                }
            }
            Type type;
            if (l.Type(2) == LuaType.String && s_Types.TryGetValue(l.ToString(2, false), out type))
            {
                StaticClass cls = new StaticClass();
                cls.type = type;
                PushObject(l, cls);
                l.PushCopy(2);
                l.PushCopy(-2);
                l.RawSet(1);
                return 1;
            }
            l.PushNil();
            return 1;
        }

        int Collect(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            m_Objects.Remove(Marshal.ReadInt32(l.ToUserData(1)));
            return 0;
        }

        int Equal(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            object a = GetObject(l, 1);
            object b = GetObject(l, 2);
            l.PushBoolean(a == null ? b == null : a.Equals(b));
            return 1;
        }

        int ToText(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            object o = GetObject(l, 1);
            l.PushString(o == null ? "nil" : o.ToString());
            return 1;
        }
    }
}
