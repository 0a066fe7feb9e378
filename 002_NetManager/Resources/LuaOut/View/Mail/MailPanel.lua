-- The mail panel, opened over the Lobby: the mails of GameDataManager.GetMailDataList, a row each
-- (Mail_Item) in the Mails grid with a receive button (LuaNetworkHelper.SendRequestReceiveMail), a
-- receive-all button (SendRequestReceiveAllMail), and a close button that redraws the Lobby's
-- mailbox. A refused receive shows why and leaves the list.
MailPanel = {}

function MailPanel.Start()
    -- Opening the panel again runs this file anew; the panel keeps its own transform.
    local root = MailPanel.transform
    local lua = root.gameObject:GetComponent(LuaBehaviour)
    local function tap(button, func)
        lua:AddClick(root:FindChild(button).gameObject, func)
    end
    tap("ReceiveAllButton", function() LuaNetworkHelper.SendRequestReceiveAllMail() end)
    tap("CloseButton", function()
        LobbyController.instince:UpdateMailBoxState()
        GameObject.Destroy(root.gameObject)
    end)
    lua:AddMessage("connector.mailHandler.receiveMail", function(name, ev)
        if ev:GetInt("ErrCode") == -1 then MailPanel.Show(root, lua) else UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode")) end
    end)
    MailPanel.Show(root, lua)
end

function MailPanel.Show(root, lua)
    local grid = root:FindChild("Mails")
    for i = grid.childCount - 1, 0, -1 do
        GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
    end
    local mails = LuaHelper.GetGameDataManager():GetMailDataList()
    for i = 0, mails.Count - 1 do
        local mail = mails:get_Item(i)
        local row = PublicTools.NewGameObject(lua:GetGameObject("Mail_Item"), Vector3.zero, grid.gameObject).transform
        row:FindChild("Icon"):GetComponent(UISprite).spriteName = "MailReward_" .. mail.ItemType
        row:FindChild("Num"):GetComponent(UILabel).text = tostring(mail.Num)
        lua:AddClick(row:FindChild("ReceiveButton").gameObject, function() LuaNetworkHelper.SendRequestReceiveMail(mail.Id) end)
    end
    grid:GetComponent(UIGrid):Reposition()
end
