-- The mail panel, opened over the Lobby: the mails of GameDataManager.GetMailDataList with a
-- receive button each (LuaNetworkHelper.SendRequestReceiveMail), a receive-all button
-- (SendRequestReceiveAllMail), and a close button that redraws the Lobby's mailbox.
MailPanel = {}

function MailPanel.Start()
    -- Opening the panel again runs this file anew; the panel keeps its own transform.
    local t = MailPanel.transform
    local lua = t.gameObject:GetComponent(LuaBehaviour)
    local function tap(button, func)
        lua:AddClick(t:FindChild(button).gameObject, func)
    end
    for i = 0, 2 do
        tap("Mails/Mail" .. i .. "/ReceiveButton", function()
            LuaNetworkHelper.SendRequestReceiveMail(LuaHelper.GetGameDataManager():GetMailDataList():get_Item(i).Id)
        end)
    end
    tap("ReceiveAllButton", function() LuaNetworkHelper.SendRequestReceiveAllMail() end)
    tap("CloseButton", function()
        LobbyController.instince:UpdateMailBoxState()
        GameObject.Destroy(t.gameObject)
    end)
    lua:AddOnSocket("connector.mailHandler.receiveMail", function() MailPanel.Show(t) end)
    MailPanel.Show(t)
end

function MailPanel.Show(t)
    local mails = LuaHelper.GetGameDataManager():GetMailDataList()
    for i = 0, 2 do
        local row = t:FindChild("Mails/Mail" .. i)
        row.gameObject:SetActive(i < mails.Count)
        if i < mails.Count then
            local mail = mails:get_Item(i)
            row:FindChild("Icon"):GetComponent(UISprite).spriteName = "MailReward_" .. mail.ItemType
            row:FindChild("Num"):GetComponent(UILabel).text = tostring(mail.Num)
        end
    end
end
