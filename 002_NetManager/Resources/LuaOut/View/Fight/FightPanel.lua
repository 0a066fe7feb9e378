-- The Fight scene's panel: the HUD's taps that the code leaves to Lua. The speed button doubles the
-- fight's time scale and back, the food button buys the food upgrade, the team button sends team B
-- from the barracks and, after its ten-second lock, team A again (the banner fades in the team),
-- and a prop-skill button plays a skill brought from the prepare screen, once; the wave and score
-- widgets show what the battle sends. A friend's help (the entry reply's soldiers) takes the first
-- empty barracks of team A.
FightPanel = {}

function FightPanel.Start()
    local lua = FightPanel.gameObject:GetComponent(LuaBehaviour)
    local root = FightPanel.transform
    local function tap(path, func)
        lua:AddClick(root:FindChild(path).gameObject, func)
    end
    local support = FightData.GetInstance().LocalPlayer.SupportList
    for i = 0, support.Count - 1 do
        LuaHelper.AddFightSoldierToTeam(support:get_Item(i).keyId)
    end
    BattleUIController.Instance:RefreshBarrackList(LocalPlayer.Instance.UseATeam)
    local speed = root:FindChild("SpeedButton"):GetComponent(UILabel)
    speed.text = "x1"
    LuaHelper.SetTimeScale(1)
    tap("SpeedButton", function()
        local scale = LuaHelper.GetTimeScale() == 1 and 2 or 1
        LuaHelper.SetTimeScale(scale)
        speed.text = "x" .. scale
    end)
    tap("FoodButton", function() LuaHelper.ReadyBattleFoodUpgrade() end)
    tap("TeamButton", function()
        local mask = root:FindChild("TeamButton/TeamChangeMask")
        if mask.gameObject.activeSelf then
            return
        end
        local player = LocalPlayer.Instance
        if player.UseATeam then
            for i = 0, 4 do
                LuaHelper.FightSoldierChangeTeam(i)
            end
        else
            BattleUIController.Instance:RefreshBarrackList(true)
        end
        player.UseATeam = not player.UseATeam
        mask.gameObject:SetActive(true)
        mask:GetComponent(TeamChangeMask):Reset()
        local change = root:FindChild("Change"):GetComponent(Change)
        change:SetTeam(player.UseATeam)
        change:Reset()
        change.gameObject:SetActive(true)
    end)
    -- The mode's wave and score as the battle sends them (EventHelper's Battle events).
    lua:AddMessage("Battle", function(name, ev)
        local kind = ev:GetString("EventName")
        if kind == "Wave" or kind == "Integral" then
            local widget = kind == "Wave" and "m_WaveObject/Label" or "m_IntegalObject/Label"
            root:FindChild(widget):GetComponent(UILabel).text = tostring(ev:GetInt(kind))
        end
    end)
    local skills = FightDataManager.Instance().CurrentBattle.PropSkills
    for i = 1, math.min(skills.Count, 4) do
        local id = skills:get_Item(i - 1)
        local button = root:FindChild("PropSkill" .. i).gameObject
        button:SetActive(true)
        button.transform:FindChild("Name"):GetComponent(UILabel).text = LuaHelper.GetDBDataManager():GetPropSkillData(id).Name
        lua:AddClick(button, function()
            LocalPlayer.Instance:UsePropSkill(id)
            button:SetActive(false)
        end)
    end
end
