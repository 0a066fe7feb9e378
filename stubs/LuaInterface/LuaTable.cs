// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaTable, a Lua table kept in the
// registry (what a Lua table argument becomes in C#).
namespace LuaInterface
{
    public class LuaTable
    {
        internal readonly int reference;

        internal LuaTable(int reference)
        {
            this.reference = reference;
        }
    }
}
