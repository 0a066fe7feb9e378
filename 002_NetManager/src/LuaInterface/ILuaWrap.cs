/*
 * Wrapper contract with one parameterless Register method and no return value.
 */
namespace LuaInterface
{
    public interface ILuaWrap
    {
        void Register();
    }
}
