-- The Upgrade scene's panel: the technology levels, a row each (Option1 to 8, by
-- UpgradeOptionType) with its level (Level) and its UpgradeButton, and the player's gold
-- (GoldLabel). An upgrade asks the server (upgradeHandler.clickUpgrade); its reply raises that
-- level and gives the gold left. ReturnButton goes back to the Lobby.
UpgradePanel = {}

local upgrading

function UpgradePanel.Start()
    local lua = UpgradePanel.gameObject:GetComponent(LuaBehaviour)
    local players = PlayerDataManager.GetInstance()
    for t = 1, 8 do
        lua:AddClick(UpgradePanel.transform:FindChild("Option" .. t .. "/UpgradeButton").gameObject, function()
            upgrading = t
            LuaNetworkHelper.SendRequest("connector.upgradeHandler.clickUpgrade", '{"GUID":"' .. players:GetPlayerGUID() .. '","TYPE":' .. t .. '}')
        end)
    end
    lua:AddClick(UpgradePanel.transform:FindChild("ReturnButton").gameObject, function() LuaNetworkHelper.SendRequestVersionWithScene() end)
    lua:AddMessage("connector.upgradeHandler.clickUpgrade", function(name, ev)
        if ev:GetInt("ErrCode") ~= -1 then
            UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode"))
            return
        end
        players:AddUpgradeOptionLevel(upgrading)
        LuaHelper.GetGameDataManager():GetPlayerInfo().Gold = players.UpgradeData.Value.Gold
        UpgradePanel.Show()
    end)
    UpgradePanel.Show()
end

function UpgradePanel.Show()
    for t = 1, 8 do
        UpgradePanel.transform:FindChild("Option" .. t .. "/Level"):GetComponent(UILabel).text = tostring(PlayerDataManager.GetInstance():GetUpgradeOptionLevel(t))
    end
    UpgradePanel.transform:FindChild("GoldLabel"):GetComponent(UILabel).text = tostring(LuaHelper.GetGameDataManager():GetPlayerInfo().Gold)
end
