-- The Lobby scene's panel. LobbyController runs the Lobby; its buttons with no C# handler are
-- wired here: the Team, Upgrade and Treasure scenes, the mail button (as the mailbox) and the
-- recharge offer.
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
end
