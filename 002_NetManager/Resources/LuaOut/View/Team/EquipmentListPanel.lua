-- The equipment list, for the soldier it is given: an EquipmentItem row an equipment in Grid, with
-- its name and level (Name) and the name of its wearer (Wearer). WearButton puts the row's
-- equipment on the soldier, or takes it off when the soldier wears it; UpgradeButton upgrades it;
-- SellButton sells it; TransferButton, tapped on one row and then on another, moves the first's
-- level onto the second. The rows follow each reply; CloseButton closes the list.
EquipmentListPanel = {}

local panel
local soldierId
local from

function EquipmentListPanel.Init(go, id)
    panel, soldierId, from = go, id, nil
    local lua = go:GetComponent(LuaBehaviour)
    lua:AddClick(go.transform:FindChild("CloseButton").gameObject, function() GameObject.Destroy(go) end)
    for _, route in ipairs({ "sell", "putOn", "putOff", "upgrade", "transfer" }) do
        lua:AddMessage("connector.equipmentHandler." .. route, function(name, ev)
            if ev:GetInt("ErrCode") == -1 then EquipmentListPanel.Show() else UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
        end)
    end
    EquipmentListPanel.Show()
end

function EquipmentListPanel.Show()
    local lua = panel:GetComponent(LuaBehaviour)
    local data = LuaHelper.GetGameDataManager()
    local grid = panel.transform:FindChild("Grid")
    for i = grid.childCount - 1, 0, -1 do
        GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
    end
    local list = data:GetEquipmentList()
    for i = 0, list.Count - 1 do
        local equipment = list:get_Item(i)
        local row = NGUITools.AddChild(grid.gameObject, lua:GetGameObject("EquipmentItem"))
        local wearer = data:GetPlayerSoldier(equipment.SoldierId)
        row.transform:FindChild("Name"):GetComponent(UILabel).text = equipment:GetBaseData().Name .. " Lv" .. equipment.Level
        row.transform:FindChild("Wearer"):GetComponent(UILabel).text = wearer and wearer:GetBaseData().Name or ""
        local function tap(button, func)
            lua:AddClick(row.transform:FindChild(button).gameObject, func)
        end
        tap("WearButton", function()
            if equipment.SoldierId == soldierId then
                LuaNetworkHelper.SendRequestPutOffEquipment(soldierId, equipment.Id)
            else
                LuaNetworkHelper.SendRequestPutOnEquipment(soldierId, equipment.Id)
            end
        end)
        tap("UpgradeButton", function() LuaNetworkHelper.SendRequestUpgradeEquipment(equipment.Id) end)
        tap("SellButton", function() LuaNetworkHelper.SendRequestSellEquipment(equipment.Id) end)
        tap("TransferButton", function()
            if from == nil or from == equipment.Id then
                from = equipment.Id
            else
                LuaNetworkHelper.SendRequestTransferEquipment(from, equipment.Id)
                from = nil
            end
        end)
    end
    grid:GetComponent(UIGrid):Reposition()
end
