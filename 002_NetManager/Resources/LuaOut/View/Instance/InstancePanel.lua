-- The Instance scene's panel: the chapter reward panel (opened by InstanceScene) shows the rewards
-- of the current stage's chapter; Get claims them and Close hides the panel.
InstancePanel = {}

function InstancePanel.Start()
    local lua = InstancePanel.gameObject:GetComponent(LuaBehaviour)
    local panel = InstancePanel.transform:FindChild("m_uiChapterRewardPanel")
    local dupNow = LuaHelper.GetGameDataManager():GetPlayerInfo().DupNow
    local chapter = SQLiteDataManager.GetInstance():GetCopiesDBData(dupNow).DupChap
    local reward = SQLiteDataManager.GetInstance():GetChapterReward(chapter)
    for i = 0, 3 do
        panel:FindChild("Reward" .. i):GetComponent(ChapterRewardEveryInfo):SetEveryInfoShow(reward, i)
    end
    lua:AddClick(panel:FindChild("GetButton").gameObject, function() ChapterRewardDataReq.SendRequestChapterReward(chapter) end)
    lua:AddClick(panel:FindChild("CloseButton").gameObject, function() panel.gameObject:SetActive(false) end)
end
