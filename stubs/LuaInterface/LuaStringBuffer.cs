// Part of the uLua stand-in (stubs/LuaInterface): uLua's LuaStringBuffer, raw bytes that
// LuaHelper.OnCallLuaFunc hands to Lua as one string (zero bytes included).
namespace LuaInterface
{
    public class LuaStringBuffer
    {
        public byte[] buffer;
    }
}
