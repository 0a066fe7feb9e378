-- The limited-time card shop, opened over the Lobby with its refresh time: the goods of
-- GameDataManager.GetCardShopList (a bought one marked Sold), the price of a paid refresh (the
-- shop's nextCost) and its button (LuaNetworkHelper.SendRequestCardShop(1)), a buy button per good
-- (SendRequestCardBuy; CardShopController then shows the bought cards, and the reply's good is
-- marked bought through ChangeCardShopList) and a close button.
CardShopPanel = {}

function CardShopPanel.Init(go, freshTime)
    go.transform:FindChild("FreshTime"):GetComponent(UILabel).text = freshTime
end

function CardShopPanel.Start()
    -- Opening the panel again runs this file anew; the panel keeps its own transform.
    local root = CardShopPanel.transform
    local lua = root.gameObject:GetComponent(LuaBehaviour)
    local function tap(button, func)
        lua:AddClick(root:FindChild(button).gameObject, func)
    end
    tap("RefreshButton", function() LuaNetworkHelper.SendRequestCardShop(1) end)
    tap("CloseButton", function() GameObject.Destroy(root.gameObject) end)
    for i = 0, 2 do
        tap("Goods/Good" .. i .. "/BuyButton", function()
            LuaNetworkHelper.SendRequestCardBuy(LuaHelper.GetGameDataManager():GetCardShopList():get_Item(i).Id)
        end)
    end
    lua:AddOnSocket("connector.shopHandler.getLimitTimeShop", function() CardShopPanel.Show(root) end)
    lua:AddMessage("connector.shopHandler.buyLimitTimeShop", function(name, ev)
        if ev:GetInt("ErrCode") ~= -1 then return end
        local data = LuaHelper.GetGameDataManager()
        data:ChangeCardShopList(data:GetCardItemData().Id)
        CardShopPanel.Show(root)
    end)
    CardShopPanel.Show(root)
end

function CardShopPanel.Show(root)
    local goods = LuaHelper.GetGameDataManager():GetCardShopList()
    for i = 0, 2 do
        local row = root:FindChild("Goods/Good" .. i)
        row.gameObject:SetActive(i < goods.Count)
        if i < goods.Count then
            local good = goods:get_Item(i)
            row:FindChild("Name"):GetComponent(UILabel).text = good.Name
            row:FindChild("Cost"):GetComponent(UILabel).text = tostring(good.CostNum)
            row:FindChild("Sold").gameObject:SetActive(good.State == 1)
            row:FindChild("BuyButton").gameObject:SetActive(good.State ~= 1)
        end
    end
    root:FindChild("CostLabel"):GetComponent(UILabel).text = tostring(LuaHelper.GetGameDataManager():GetCardShopLocal().nextCost)
end
