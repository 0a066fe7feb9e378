-- The Team scene's panel: the player's soldiers (a card each in RosterGrid) and teams A and B (the
-- soldiers' names in TeamA/Slot1..5 and TeamB/Slot1..5). A card's tap chooses its soldier
-- (SceneShardData "SoldierId") and opens its info; a slot's tap puts the chosen soldier there, or
-- takes it out when it is there. MainButton picks the main team, SaveButton saves the teams,
-- EquipButton opens the chosen soldier's equipment; the slots and EquipButton do nothing till a
-- soldier is chosen (none on entry, none after a sale). The cards follow a sale, a lock and a save.
-- The player's data holds no main team, so the saved one is kept (SceneShardData "MainTeam") for
-- the next visit.
TeamPanel = {}

local lua
local teams
local main = 1

function TeamPanel.Start()
    lua = TeamPanel.gameObject:GetComponent(LuaBehaviour)
    local shard = SceneShardData.GetInstance()
    shard:SetInt("SoldierId", 0)
    TeamPanel.Load()
    for i = 1, 5 do
        lua:AddClick(TeamPanel.transform:FindChild("TeamA/Slot" .. i).gameObject, function() TeamPanel.Place(1, i) end)
        lua:AddClick(TeamPanel.transform:FindChild("TeamB/Slot" .. i).gameObject, function() TeamPanel.Place(2, i) end)
    end
    local function tap(button, func)
        lua:AddClick(TeamPanel.transform:FindChild(button).gameObject, func)
    end
    tap("MainButton", function() main = 3 - main TeamPanel.Show() end)
    tap("SaveButton", function() LuaNetworkHelper.SendRequestSaveFormation(main, teams[1], teams[2]) end)
    tap("EquipButton", function()
        local id = SceneShardData.GetInstance():GetInt("SoldierId")
        if id ~= 0 then CtrlManager.CreateCtrl("Team", "EquipmentList", id) end
    end)
    tap("ReturnButton", function() LuaNetworkHelper.SendRequestVersionWithScene() end)
    for _, route in ipairs({ "sellSoldier", "saveFormation" }) do
        lua:AddMessage("connector.soldierHandler." .. route, function(name, ev)
            if ev:GetInt("ErrCode") ~= -1 then
                -- A refused save shows why and puts back the saved teams.
                if route == "saveFormation" then
                    UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode"))
                    TeamPanel.Load()
                    TeamPanel.Show()
                end
                return
            end
            if route == "sellSoldier" then shard:SetInt("SoldierId", 0) else shard:SetInt("MainTeam", main) end
            TeamPanel.Show()
        end)
    end
    lua:AddMessage("connector.soldierHandler.lockSoldier", function()
        local grid = TeamPanel.transform:FindChild("RosterGrid")
        for i = 0, grid.childCount - 1 do
            grid:GetChild(i):GetComponent(SoldierCard):UpdateTag()
        end
    end)
    TeamPanel.Show()
end

-- The saved teams and main team.
function TeamPanel.Load()
    local info = LuaHelper.GetGameDataManager():GetPlayerInfo()
    main = math.max(SceneShardData.GetInstance():GetInt("MainTeam"), 1)
    teams = { {}, {} }
    for i = 1, 5 do
        teams[1][i] = info.ATeamList:get_Item(i - 1)
        teams[2][i] = info.BTeamList:get_Item(i - 1)
    end
end

function TeamPanel.Place(team, slot)
    local id = SceneShardData.GetInstance():GetInt("SoldierId")
    if id == 0 then return end
    local there = teams[team][slot] == id
    for t = 1, 2 do
        for i = 1, 5 do
            if teams[t][i] == id then teams[t][i] = -1 end
        end
    end
    if not there then teams[team][slot] = id end
    TeamPanel.Show()
end

function TeamPanel.Show()
    local grid = TeamPanel.transform:FindChild("RosterGrid")
    for i = grid.childCount - 1, 0, -1 do
        GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
    end
    local soldiers = PlayerDataManager.GetInstance():GetPlayerSoldiers()
    for i = 0, soldiers.Count - 1 do
        local soldier = soldiers:get_Item(i)
        lua:AddClick(SoldierCard.Create(grid.gameObject, soldier).gameObject, function()
            SceneShardData.GetInstance():SetInt("SoldierId", soldier.id)
            CtrlManager.CreateCtrl("Shared", "TeamSoldierInfo", soldier.id)
        end)
    end
    grid:GetComponent(UIGrid):Reposition()
    for t, name in ipairs({ "TeamA", "TeamB" }) do
        for i = 1, 5 do
            local soldier = LuaHelper.GetGameDataManager():GetPlayerSoldier(teams[t][i])
            TeamPanel.transform:FindChild(name .. "/Slot" .. i):GetComponent(UILabel).text = soldier and soldier:GetBaseData().Name or ""
        end
    end
    TeamPanel.transform:FindChild("MainButton"):GetComponent(UILabel).text = main == 1 and "A" or "B"
end
