// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaTable, a Lua table kept in the
// registry (what a Lua table argument becomes in C#).
using KeraLua;

namespace LuaInterface
{
    public class LuaTable
    {
        internal readonly ObjectTranslator translator;
        internal int reference;

        internal LuaTable(ObjectTranslator translator, int reference)
        {
            this.translator = translator;
            this.reference = reference;
        }

        public void Dispose()
        {
            if (reference != 0) translator.state.Unref(LuaRegistry.Index, reference);
            reference = 0;
        }
    }
}
