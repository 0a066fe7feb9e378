-- The soldier info popup: shows the soldier it is given and tells the scene's panel (an
-- ISoldierInfoView) what the player did on it.
TeamSoldierInfoPanel = {}

function TeamSoldierInfoPanel.Init(go, soldierId)
    local soldier = LuaHelper.GetGameDataManager():GetPlayerSoldier(soldierId)
    local scene = go.transform.parent:FindChild(SceneManager.GetCurScene() .. "Panel")
    go:GetComponent(SoldierInfoView):UpdateSoldier(soldier, scene:GetComponent(ISoldierInfoView))
end
