// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaFunction, a Lua function kept in the
// registry. Call runs it protected and gives back its results (a Lua error is thrown as
// LuaScriptException); BeginPCall/PCall/EndPCall let the caller push the arguments itself.
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction
    {
        internal readonly ObjectTranslator translator;
        internal int reference;

        internal LuaFunction(ObjectTranslator translator, int reference)
        {
            this.translator = translator;
            this.reference = reference;
        }

        public object[] Call(params object[] args)
        {
            int oldTop = BeginPCall();
            if (args != null)
            {
                foreach (object arg in args) translator.PushVarObject(translator.state, arg);
            }
            PCall(oldTop, args == null ? 0 : args.Length);
            Lua l = translator.state;
            object[] results = new object[l.GetTop() - oldTop - 1];
            for (int i = 0; i < results.Length; i++) results[i] = translator.ToObject(l, oldTop + 2 + i);
            EndPCall(oldTop);
            return results;
        }

        /// <summary>Pushes the error handler and the function; returns the stack top to restore.</summary>
        public int BeginPCall()
        {
            Lua l = translator.state;
            int oldTop = l.GetTop();
            l.GetGlobal("debug");
            l.GetField(-1, "traceback");
            l.Remove(-2);
            l.RawGetInteger(LuaRegistry.Index, reference);
            return oldTop;
        }

        /// <summary>Calls the function with the args pushed after BeginPCall; results stay on the stack.</summary>
        public bool PCall(int oldTop, int args)
        {
            Lua l = translator.state;
            if (l.PCall(args, -1, oldTop + 1) != LuaStatus.OK)
            {
                string message = l.ToString(-1, false);
                l.SetTop(oldTop);
                throw new LuaScriptException(message);
            }
            return true;
        }

        public void EndPCall(int oldTop)
        {
            translator.state.SetTop(oldTop);
        }

        public void Dispose()
        {
            if (reference != 0) translator.state.Unref(LuaRegistry.Index, reference);
            reference = 0;
        }
    }
}
