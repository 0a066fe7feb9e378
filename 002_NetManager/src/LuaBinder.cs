using System;

/// <summary>
/// Registers the generated wraps with Lua; LuaScriptMgr.Start calls it.
/// </summary>
public static class LuaBinder
{
    public static void Bind(IntPtr L)
    {
        PlayerSoldierWrap.Register(L);
        SoldierFamilyInfoWrap.Register(L);
        LuaFramework_Manager_ResourcesManagerWrap.Register(L);
    }
}
