-- The guide, opened on the Lobby after loading: it starts the first guide not yet done
-- (GameDataManager.StartGuide), shows its steps from the guide tables one tap at a time, and
-- finishes it (FinishGuide) after the last. While it runs only the Guide layer takes taps.
GuidePanel = {}

function GuidePanel.Start()
    local data = LuaHelper.GetGameDataManager()
    local guides = data:GetCurrentGuide()
    if guides.Count == 0 then
        GameObject.Destroy(GuidePanel.gameObject)
        return
    end
    data:StartGuide(guides:get_Item(0))
    GuidePanel.steps = LuaHelper.GetDBDataManager():GetGuideChildListByGuide(guides:get_Item(0))
    GuidePanel.step = 0
    PublicTools.ChangeLayersRecursively(GuidePanel.transform, "Guide")
    LuaHelper.SetCameraEventReceiverMask({ "Guide" })
    GuidePanel.Show()
end

function GuidePanel.Show()
    GuidePanel.transform:FindChild("Step"):GetComponent(UILabel).text = tostring(GuidePanel.steps:get_Item(GuidePanel.step).Id)
end

function GuidePanel.OnClick()
    GuidePanel.step = GuidePanel.step + 1
    if GuidePanel.step < GuidePanel.steps.Count then
        GuidePanel.Show()
    else
        LuaHelper.GetGameDataManager():FinishGuide()
        LuaHelper.SetCameraEventReceiverMask({ "UI", "Guide" })
        GameObject.Destroy(GuidePanel.gameObject)
    end
end
