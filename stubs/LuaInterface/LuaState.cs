// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaState, the Lua state (L) with a string
// indexer over dotted global paths: lua["LoginPanel.transform"] = transform sets a field of the
// global table LoginPanel (nothing is set when that table does not exist).
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaState
    {
        public IntPtr L;
        internal readonly ObjectTranslator translator;

        internal LuaState(ObjectTranslator translator)
        {
            this.translator = translator;
            L = translator.state.Handle;
        }

        public object this[string fullPath]
        {
            get
            {
                Lua l = translator.state;
                int oldTop = l.GetTop();
                object value = Find(l, fullPath.Split('.'), 0) ? translator.ToObject(l, -1) : null;
                l.SetTop(oldTop);
                return value;
            }
            set
            {
                Lua l = translator.state;
                int oldTop = l.GetTop();
                string[] path = fullPath.Split('.');
                if (Find(l, path, 1) && l.Type(-1) == LuaType.Table)
                {
                    l.PushString(path[path.Length - 1]);
                    translator.PushVarObject(l, value);
                    l.RawSet(-3);
                }
                l.SetTop(oldTop);
            }
        }

        /// <summary>Pushes the value at the path less its last `skip` names; false when a step is not a table.</summary>
        bool Find(Lua l, string[] path, int skip)
        {
            l.PushGlobalTable();
            for (int i = 0; i < path.Length - skip; i++)
            {
                if (l.Type(-1) != LuaType.Table) return false;
                l.PushString(path[i]);
                l.RawGet(-2);
                l.Remove(-2);
            }
            return true;
        }

        /// <summary>The function at the path, or null.</summary>
        internal LuaFunction GetFunction(string fullPath)
        {
            Lua l = translator.state;
            int oldTop = l.GetTop();
            LuaFunction func = null;
            if (Find(l, fullPath.Split('.'), 0) && l.Type(-1) == LuaType.Function)
            {
                func = new LuaFunction(translator, l.Ref(LuaRegistry.Index));
            }
            l.SetTop(oldTop);
            return func;
        }
    }
}
