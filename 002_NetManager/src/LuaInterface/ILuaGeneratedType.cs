/*
 * Requires implementers to return a LuaTable from __luaInterface_getLuaTable.
 */
namespace LuaInterface
{
    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }
}
