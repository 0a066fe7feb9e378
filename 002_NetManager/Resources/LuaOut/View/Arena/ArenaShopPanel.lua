-- The arena shop, opened by the arena screen's and the PVP hub's shop buttons with the time left
-- until the goods change: the goods by name (a soldier, item or equipment from its table) with their
-- price (sold ones marked), the arena currency and the refresh price (the reply's cost).
-- Refresh asks for new goods at that price (SendRequestPvpShop(1)), a row's Buy buys it
-- (SendRequestPvpBuy), and both replies show the shop again (a refused buy shows why); Close
-- closes it. (Each shop reply opens the shop again, which runs this file again: the open panel
-- keeps its own locals.)
ArenaShopPanel = {}

local function name(item)
    local row
    if item.ItemType == 5 then row = SQLiteDataManager.GetInstance():GetSoldierData(item.ItemId)
    elseif item.ItemType == 7 then row = ManagerHelper.GetDBDataManager():GetItemBase(item.ItemId)
    elseif item.ItemType == 13 then row = ManagerHelper.GetDBDataManager():GetEquipmentData(item.ItemId) end
    return row and row.Name or ""
end

local function show(panel, lua)
    local grid = panel:FindChild("Grid")
    for i = grid.childCount - 1, 0, -1 do
        GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
    end
    local goods = ManagerHelper.GetGameDataManager():GetArenaShopList()
    for i = 0, goods.Count - 1 do
        local item = goods:get_Item(i)
        local row = PublicTools.NewGameObject(lua:GetGameObject("Arena_Item"), Vector3.zero, grid.gameObject).transform
        row:FindChild("Name"):GetComponent(UILabel).text = name(item)
        row:FindChild("Num"):GetComponent(UILabel).text = "x" .. item.ItemNum
        row:FindChild("Cost"):GetComponent(UILabel).text = tostring(item.CostNum)
        row:FindChild("Sold").gameObject:SetActive(item.State == 1)
        row:FindChild("BuyButton").gameObject:SetActive(item.State ~= 1)
        lua:AddClick(row:FindChild("BuyButton").gameObject, function() LuaNetworkHelper.SendRequestPvpBuy(item.Id) end)
    end
    grid:GetComponent(UIGrid):Reposition()
    local player = ManagerHelper.GetGameDataManager():GetPlayerInfo()
    panel:FindChild("CurrencyLabel"):GetComponent(UILabel).text = tostring(player.ArenaCurrency)
    panel:FindChild("CostLabel"):GetComponent(UILabel).text = tostring(ManagerHelper.GetGameDataManager():GetArenaShopLocal().cost)
end

function ArenaShopPanel.Init(go, time)
    go.transform:FindChild("TimeLabel"):GetComponent(UILabel).text = time
end

function ArenaShopPanel.Start()
    local panel = ArenaShopPanel.transform
    local lua = panel.gameObject:GetComponent(LuaBehaviour)
    lua:AddClick(panel:FindChild("RefreshButton").gameObject, function() LuaNetworkHelper.SendRequestPvpShop(1) end)
    lua:AddClick(panel:FindChild("CloseButton").gameObject, function() GameObject.Destroy(panel.gameObject) end)
    lua:AddMessage("connector.shopHandler.getArenaShopData", function() show(panel, lua) end)
    lua:AddMessage("connector.shopHandler.buyArenaGoods", function(name, ev)
        if ev:GetInt("ErrCode") == -1 then show(panel, lua) else UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
    end)
    show(panel, lua)
end
