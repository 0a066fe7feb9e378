-- The Instance scene's panel: the chapter reward panel (opened by InstanceScene) shows the rewards
-- of the first chapter whose reward is not taken (the one its glow tells of); Get is offered while
-- its 45 stars are won, and a taken reward marks the chapter claimed; Close hides the panel.
InstancePanel = {}

function InstancePanel.Start()
    local lua = InstancePanel.gameObject:GetComponent(LuaBehaviour)
    local panel = InstancePanel.transform:FindChild("m_uiChapterRewardPanel")
    local copies = PlayerDataManager.GetInstance()
    local chapter = 1
    while chapter < SQLiteDataManager.GetInstance():GetMiscellData(23).Value and copies:GetNormalCopiesChapterData():Contains(chapter) do
        chapter = chapter + 1
    end
    local reward = SQLiteDataManager.GetInstance():GetChapterReward(chapter)
    for i = 0, 3 do
        panel:FindChild("Reward" .. i):GetComponent(ChapterRewardEveryInfo):SetEveryInfoShow(reward, i)
    end
    local get = panel:FindChild("GetButton").gameObject
    get:SetActive(not copies:GetNormalCopiesChapterData():Contains(chapter) and copies:GetNormalCopiesTotalStarData(chapter) == 45)
    lua:AddClick(get, function() ChapterRewardDataReq.SendRequestChapterReward(chapter) end)
    lua:AddMessage("connector.activityHandler.getChapterReward", function(route, ev)
        if ev:GetInt("ErrCode") ~= -1 then
            UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode"))
            return
        end
        copies:SetNormalCopiesChapterData(chapter)
        get:SetActive(false)
    end)
    lua:AddClick(panel:FindChild("CloseButton").gameObject, function() panel.gameObject:SetActive(false) end)
end
