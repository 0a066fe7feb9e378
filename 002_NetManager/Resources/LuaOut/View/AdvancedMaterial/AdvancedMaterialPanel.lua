-- The AdvancedMaterial scene, opened by the evolve screen's materials button: a row (MaterialData)
-- an item of GameDataManager.GetItemList in Grid, with its name from the item table (Name), its
-- count (Num) and a SellButton that sells one (ItemDataReq.SendRequestSellItem); Gold shows the
-- player's gold. The sale's reply takes the item off and adds the gold gained
-- (PlayerDataManager.sellGetGold), as the screens do after their sales; a refusal shows its box.
-- ReturnButton goes back to the scene before (SceneManager.ChangeLastScene).
AdvancedMaterialPanel = {}

local lua
local sold

function AdvancedMaterialPanel.Start()
    lua = AdvancedMaterialPanel.gameObject:GetComponent(LuaBehaviour)
    lua:AddClick(AdvancedMaterialPanel.transform:FindChild("ReturnButton").gameObject, function() SceneManager.ChangeLastScene() end)
    lua:AddMessage("connector.itemHandler.sellItem", function(name, ev)
        if ev:GetInt("ErrCode") ~= -1 then
            UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode"))
            return
        end
        local players = PlayerDataManager.GetInstance()
        players:AddPlayerItemCount(sold, -1)
        players:AddPlayerGold(players.sellGetGold.Value)
        AdvancedMaterialPanel.Show()
    end)
    AdvancedMaterialPanel.Show()
end

function AdvancedMaterialPanel.Show()
    local root = AdvancedMaterialPanel.transform
    root:FindChild("Gold"):GetComponent(UILabel).text = tostring(LuaHelper.GetGameDataManager():GetPlayerInfo().Gold)
    local grid = root:FindChild("Grid")
    for i = grid.childCount - 1, 0, -1 do
        GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
    end
    local items = LuaHelper.GetGameDataManager():GetItemList()
    for i = 0, items.Count - 1 do
        local item = items:get_Item(i)
        local row = NGUITools.AddChild(grid.gameObject, lua:GetGameObject("MaterialData"))
        row.transform:FindChild("Name"):GetComponent(UILabel).text = LuaHelper.GetDBDataManager():GetItemBase(item.ItemId).Name
        row.transform:FindChild("Num"):GetComponent(UILabel).text = tostring(item.Num)
        lua:AddClick(row.transform:FindChild("SellButton").gameObject, function()
            sold = item.ItemId
            ItemDataReq.SendRequestSellItem(item.ItemId, 1)
        end)
    end
    grid:GetComponent(UIGrid):Reposition()
end
