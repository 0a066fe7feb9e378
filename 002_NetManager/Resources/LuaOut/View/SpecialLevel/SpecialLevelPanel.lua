-- The SpecialLevel scene's panel: a row for each special copy, with its name, the entries used
-- today and those bought; a tap on a row picks that copy as a special fight and asks for the
-- helping friends, whose reply (InstanceScene) opens the battle prepare. A row's Buy buys entries
-- (CommonDataReq.SendRequestBuySpecialTimes); the buy's reply fires refresh_money, which shows the
-- diamonds and the rows again; a refused buy shows why.
SpecialLevelPanel = {}

function SpecialLevelPanel.Start()
    local lua = SpecialLevelPanel.gameObject:GetComponent(LuaBehaviour)
    local rows = SpecialLevelPanel.transform:FindChild("SpecialCopies")
    local function show()
        SpecialLevelPanel.transform:FindChild("DiamondLabel"):GetComponent(UILabel).text = tostring(LuaHelper.GetGameDataManager():GetPlayerInfo().Diamond)
        for i = 0, rows.childCount - 1 do
            local row = rows:GetChild(i)
            local entry = PlayerDataManager.GetInstance():GetSpecialCopiesData(tonumber(string.sub(row.name, 5)))
            row:FindChild("Entry"):GetComponent(UILabel).text = tostring(entry == nil and 0 or entry.hasEnt)
            row:FindChild("Bought"):GetComponent(UILabel).text = tostring(entry == nil and 0 or entry.buyCount)
        end
    end
    for i = 0, rows.childCount - 1 do
        local row = rows:GetChild(i)
        local id = tonumber(string.sub(row.name, 5))
        row:FindChild("Name"):GetComponent(UILabel).text = SQLiteDataManager.GetInstance():GetCopiesDBData(id).Name
        lua:AddClick(row.gameObject, function()
            PlayerDataManager.GetInstance():SetBattleStageID(id)
            FightDataManager.Instance():SetBattle("SpecialFight")
            FightDataManager.Instance().CurrentBattle:Reset(id)
            CommonDataReq.SendRequestGetFriendInfoData()
        end)
        lua:AddClick(row:FindChild("BuyButton").gameObject, function() CommonDataReq.SendRequestBuySpecialTimes(id) end)
    end
    lua:AddMessage("refresh_money", show)
    lua:AddMessage("connector.battleHandler.buyEntrySpecialCopies", function(name, ev)
        if ev:GetInt("ErrCode") ~= -1 then UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
    end)
    show()
end
