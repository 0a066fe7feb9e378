-- The Roulette scene: the wheel's items from GameDataManager.GetRouletteData, a turn
-- (LuaNetworkHelper.SendRequestTurnOneRoulette) that shows the won item and the diamonds left (a
-- refused turn shows why), and a return to the Lobby (SendRequestVersionWithScene, as the
-- screens' return buttons do).
RoulettePanel = {}

function RoulettePanel.Start()
    local lua = RoulettePanel.gameObject:GetComponent(LuaBehaviour)
    local root = RoulettePanel.transform
    local items = LuaHelper.GetGameDataManager():GetRouletteData().Items
    for i = 0, items.Count - 1 do
        local item = items:get_Item(i)
        root:FindChild("Items/Item" .. i .. "/Icon"):GetComponent(UISprite).spriteName = "MailReward_" .. item.ItemType
        root:FindChild("Items/Item" .. i .. "/Num"):GetComponent(UILabel).text = tostring(item.ItemNum)
    end
    lua:AddClick(root:FindChild("TurnButton").gameObject, function() LuaNetworkHelper.SendRequestTurnOneRoulette() end)
    lua:AddClick(root:FindChild("ReturnButton").gameObject, function() LuaNetworkHelper.SendRequestVersionWithScene() end)
    lua:AddMessage("connector.rouletteHandler.turnOne", function(name, ev)
        if ev:GetInt("ErrCode") == -1 then RoulettePanel.ShowWon() else UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
    end)
    RoulettePanel.ShowDiamond()
end

function RoulettePanel.ShowDiamond()
    RoulettePanel.transform:FindChild("Diamond"):GetComponent(UILabel).text = tostring(LuaHelper.GetGameDataManager():GetPlayerInfo().Diamond)
end

function RoulettePanel.ShowWon()
    local wheel = LuaHelper.GetGameDataManager():GetRouletteData()
    if wheel.GetItems.Count > 0 then
        local won = wheel.GetItems:get_Item(wheel.GetItems.Count - 1)
        for i = 0, wheel.Items.Count - 1 do
            if wheel.Items:get_Item(i).Id == won then
                local slot = RoulettePanel.transform:FindChild("Items/Item" .. i)
                RoulettePanel.transform:FindChild("Won/Icon"):GetComponent(UISprite).spriteName = slot:FindChild("Icon"):GetComponent(UISprite).spriteName
                RoulettePanel.transform:FindChild("Won/Num"):GetComponent(UILabel).text = slot:FindChild("Num"):GetComponent(UILabel).text
            end
        end
    end
    RoulettePanel.ShowDiamond()
end
