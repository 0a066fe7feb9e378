-- The Treasure scene's panel: a row (SingleTrea1) a treasure set in TreasureGrid, the player's, or
-- the friend's when opened from a friend's room. A row shows its three fragments' names (Fragment1
-- to 3, empty where the slot has none), New1 to 3 where a fragment is new, and Num, the set's
-- bonus. A tap on one of the player's rows marks its fragments seen and tells the server
-- (itemHandler.resetTreasureLabel). ReturnButton goes back to the friend's room, or the Lobby.
TreasurePanel = {}

local lua

function TreasurePanel.Start()
    lua = TreasurePanel.gameObject:GetComponent(LuaBehaviour)
    lua:AddClick(TreasurePanel.transform:FindChild("ReturnButton").gameObject, function()
        if SceneManager.GetLastScene() == "FriendFight" then SceneManager.ChangeLastScene() else LuaNetworkHelper.SendRequestVersionWithScene() end
    end)
    lua:AddMessage("connector.itemHandler.resetTreasureLabel", function(name, ev)
        if ev:GetInt("ErrCode") == -1 then TreasurePanel.Show() else UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
    end)
    TreasurePanel.Show()
end

function TreasurePanel.Show()
    local friend = SceneManager.GetLastScene() == "FriendFight"
    local players = PlayerDataManager.GetInstance()
    local treasures = friend and players:GetFriendTreasures() or players:GetTreasures()
    local grid = TreasurePanel.transform:FindChild("TreasureGrid")
    for i = grid.childCount - 1, 0, -1 do
        GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
    end
    for i = 0, treasures.Count - 1 do
        local treasure = treasures:get_Item(i)
        local row = NGUITools.AddChild(grid.gameObject, lua:GetGameObject("SingleTrea1"))
        local slots = { { treasure.Fr1Id, treasure.Label1 }, { treasure.Fr2Id, treasure.Label2 }, { treasure.Fr3Id, treasure.Label3 } }
        for s, slot in ipairs(slots) do
            local fragment = slot[1] ~= -1 and SQLiteDataManager.GetInstance():GetTreasureFragmentData(slot[1]) or nil
            row.transform:FindChild("Fragment" .. s):GetComponent(UILabel).text = fragment and fragment.Name or ""
            row.transform:FindChild("New" .. s).gameObject:SetActive(slot[2] == 1)
        end
        row.transform:FindChild("Num"):GetComponent(UILabel).text = string.format("%g", treasure.Num)
        if not friend then
            lua:AddClick(row, function()
                players:FlushTreasures(treasure.TrId)
                LuaNetworkHelper.SendRequest("connector.itemHandler.resetTreasureLabel", '{"GUID":"' .. players:GetPlayerGUID() .. '","TRID":' .. treasure.TrId .. '}')
            end)
        end
    end
    grid:GetComponent(UIGrid):Reposition()
end
