/*
 * Delegate that maps a name string to a byte array.
 */
namespace LuaInterface
{
    public delegate byte[] ReadLuaFile(string name);
}
