-- CreateCtrl(module, name, ...) opens the panel <module>/<name>Panel through PanelManager and hands
-- it its arguments: the panel table's Init(go, ...), when it has one. A panel that closed by hiding
-- itself (the activity set) is shown again.
CtrlManager = {}

function CtrlManager.Start()
end

function CtrlManager.CreateCtrl(module, name, ...)
    local hidden = LuaHelper.GetPanelManager().Parent:FindChild(name .. "Panel")
    if hidden ~= nil and not hidden.gameObject.activeSelf then
        hidden.gameObject:SetActive(true)
        return
    end
    local args = { ... }
    LuaHelper.GetPanelManager():CreatePanel(module, name, function(go)
        local panel = _G[name .. "Panel"]
        if panel.Init ~= nil then
            panel.Init(go, table.unpack(args))
        end
    end)
end
