-- The Recipe scene's panel, where the lose screen's forge button leads: the player's equipment, an
-- EquipmentItem row each in Grid with its name and level (Name); a row's UpgradeButton forges it a
-- level up and the rows follow the reply. ReturnButton goes back to the Lobby.
RecipePanel = {}

function RecipePanel.Start()
    local lua = RecipePanel.gameObject:GetComponent(LuaBehaviour)
    lua:AddClick(RecipePanel.transform:FindChild("ReturnButton").gameObject, function() LuaNetworkHelper.SendRequestVersionWithScene() end)
    lua:AddMessage("connector.equipmentHandler.upgrade", function(name, ev)
        if ev:GetInt("ErrCode") == -1 then RecipePanel.Show() else UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
    end)
    RecipePanel.Show()
end

function RecipePanel.Show()
    local lua = RecipePanel.gameObject:GetComponent(LuaBehaviour)
    local grid = RecipePanel.transform:FindChild("Grid")
    for i = grid.childCount - 1, 0, -1 do
        GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
    end
    local list = LuaHelper.GetGameDataManager():GetEquipmentList()
    for i = 0, list.Count - 1 do
        local equipment = list:get_Item(i)
        local row = NGUITools.AddChild(grid.gameObject, lua:GetGameObject("EquipmentItem"))
        row.transform:FindChild("Name"):GetComponent(UILabel).text = equipment:GetBaseData().Name .. " Lv" .. equipment.Level
        lua:AddClick(row.transform:FindChild("UpgradeButton").gameObject, function() LuaNetworkHelper.SendRequestUpgradeEquipment(equipment.Id) end)
    end
    grid:GetComponent(UIGrid):Reposition()
end
