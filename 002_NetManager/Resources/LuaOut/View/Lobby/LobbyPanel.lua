-- The Lobby scene's panel. LobbyController runs the Lobby; its buttons with no C# handler are
-- wired here: the Team, Upgrade and Treasure scenes, the mail button (as the mailbox) and the
-- recharge offer; the player's head opens the profile (rename through the name box, a head, a
-- country) and the Option panel offers a CDK and logout; the stamina shows with the time to its
-- next point. The guide left to the player starts here, once loading is done.
LobbyPanel = {}

function LobbyPanel.Start()
    local lua = LobbyPanel.gameObject:GetComponent(LuaBehaviour)
    local function tap(button, func)
        lua:AddClick(LobbyPanel.transform:FindChild(button).gameObject, func)
    end
    tap("mBtnTeam", function() SceneManager.ChangeSceneWithAnim("Team") end)
    tap("mBtnUpgrade", function() SceneManager.ChangeSceneWithAnim("Upgrade") end)
    tap("mBtnTreasure", function() SceneManager.ChangeSceneWithAnim("Treasure") end)
    tap("mBtnMail", function() LobbyController.instince:OnMailBoxClick() end)
    tap("m_ReCharge", function() CtrlManager.CreateCtrl("Activity", "ActivityCharge") end)

    local profile = LobbyPanel.transform:FindChild("ProfilePanel").gameObject
    local option = LobbyController.instince.OptionPanel
    local head = 0
    tap("playerImage", function() profile:SetActive(true) end)
    tap("ProfilePanel/CloseButton", function() profile:SetActive(false) end)
    tap("ProfilePanel/RenameButton", function()
        UIMessageBox.ShowInputFieldPlayerName("", function(ok, name)
            if not ok or name == "" then return end
            -- A name with a shielded word is refused here, as the login refuses one.
            if not LuaHelper.isNotError(name) then
                UIMessageBox.ShowInfoBox("@warn_name_shieldingwords")
                return
            end
            LuaNetworkHelper.SendRequestPlayerNameData(name)
        end)
    end)
    -- The profile holds a button a head and a button a country, each named by its id.
    local function each(list, send)
        local parent = profile.transform:FindChild(list)
        for i = 0, parent.childCount - 1 do
            local id = tonumber(parent:GetChild(i).name)
            lua:AddClick(parent:GetChild(i).gameObject, function() send(id) end)
        end
    end
    each("Heads", function(id)
        head = id
        PlayerDataReq.SendRequestPlayerHeadData(id)
    end)
    each("Countries", function(id) PlayerDataReq.SendRequestPlayerCountryData(id) end)
    -- The server's yes to a head keeps it and shows it.
    lua:AddMessage("connector.playerHandler.resetHead", function(route, ev)
        if ev:GetInt("ErrCode") ~= -1 then
            UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode"))
            return
        end
        PlayerDataManager.GetInstance():SetPlayerHeadInfo(head)
        LobbyController.instince.playerImage.mainTexture = PublicTools.GetPlayerHeadImageNew(head)
    end)

    lua:AddMessage("connector.playerHandler.resetCountry", function(route, ev)
        if ev:GetInt("ErrCode") ~= -1 then UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
    end)

    -- The stamina the stages spend, and the time to its next point while below the most.
    local power = LobbyPanel.transform:FindChild("PowerLabel"):GetComponent(UILabel)
    local function showPower()
        local player = LuaHelper.GetGameDataManager():GetPlayerInfo()
        power.text = player.CurPower .. "/" .. player.MaxPower
        if player.CurPower < player.MaxPower then
            power.text = power.text .. " " .. LuaHelper.TimeToString(LuaHelper.GetPowerNextTime())
        end
    end
    showPower()
    lua:AddTimer(0.5, showPower)

    tap("OptionPanel/CloseButton", function() option:SetActive(false) end)
    tap("OptionPanel/CDKButton", function()
        UIMessageBox.ShowInputField("", function(ok, cdk)
            if ok then PlayerDataReq.SendRequestCDKData(cdk) end
        end)
    end)
    tap("OptionPanel/LogoutButton", function() GameExitReq.SendRequestGameExit() end)

    -- A running guide stays over the scenes; the Lobby opens the next only when none runs.
    if GuideHelpManager.GetInstance().currentId == 0 then
        CtrlManager.CreateCtrl("Guide", "Guide")
    end
end
