-- The GoldFight scene's panel: the fight starts at the normal speed.
GoldFightPanel = {}

function GoldFightPanel.Start()
    LuaHelper.SetTimeScale(1)
end
