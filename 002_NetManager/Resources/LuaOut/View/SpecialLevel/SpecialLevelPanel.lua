-- The SpecialLevel scene's panel: a row for each special copy, with its name and the entries used
-- today; a tap on a row picks that copy as a special fight and asks for the helping friends, whose
-- reply (InstanceScene) opens the battle prepare.
SpecialLevelPanel = {}

function SpecialLevelPanel.Start()
    local lua = SpecialLevelPanel.gameObject:GetComponent(LuaBehaviour)
    local rows = SpecialLevelPanel.transform:FindChild("SpecialCopies")
    for i = 0, rows.childCount - 1 do
        local row = rows:GetChild(i)
        local id = tonumber(string.sub(row.name, 5))
        local entry = PlayerDataManager.GetInstance():GetSpecialCopiesData(id)
        row:FindChild("Name"):GetComponent(UILabel).text = SQLiteDataManager.GetInstance():GetCopiesDBData(id).Name
        row:FindChild("Entry"):GetComponent(UILabel).text = tostring(entry == nil and 0 or entry.hasEnt)
        lua:AddClick(row.gameObject, function()
            PlayerDataManager.GetInstance():SetBattleStageID(id)
            FightDataManager.Instance():SetBattle("SpecialFight")
            FightDataManager.Instance().CurrentBattle:Reset(id)
            CommonDataReq.SendRequestGetFriendInfoData()
        end)
    end
end
