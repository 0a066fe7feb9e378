-- The guide, opened on the Lobby after loading: it starts the first guide not yet done
-- (GameDataManager.StartGuide), which runs while the player plays on: the Guide layer takes taps
-- beside the UI, and the game's guide hooks act while a guide runs. It shows the guide's step from
-- the guide tables; a tap on the step (LuaHelper.AddButtonLisenter, one tap a hook) shows the next,
-- and after the last the guide finishes (FinishGuide) and the server is told (GuideSendReq). Until
-- then it stays on screen over the scenes: it leaves the scene's camera and is kept across loads.
GuidePanel = {}

function GuidePanel.Start()
    local data = LuaHelper.GetGameDataManager()
    local guides = data:GetCurrentGuide()
    if guides.Count == 0 then
        GameObject.Destroy(GuidePanel.gameObject)
        return
    end
    GuidePanel.guide = guides:GetRange(0, 1)
    data:StartGuide(guides:get_Item(0))
    GuidePanel.steps = LuaHelper.GetDBDataManager():GetGuideChildListByGuide(guides:get_Item(0))
    GuidePanel.step = 0
    PublicTools.ChangeLayersRecursively(GuidePanel.transform, "Guide")
    GuidePanel.transform.parent = nil
    GameObject.DontDestroyOnLoad(GuidePanel.gameObject)
    LuaHelper.SetCameraEventReceiverMask({ "UI", "Guide" })
    GuidePanel.Show()
end

function GuidePanel.Show()
    local step = GuidePanel.transform:FindChild("Step")
    step:GetComponent(UILabel).text = tostring(GuidePanel.steps:get_Item(GuidePanel.step).Id)
    LuaHelper.AddButtonLisenter(step.gameObject, GuidePanel.Next)
end

function GuidePanel.Next()
    GuidePanel.step = GuidePanel.step + 1
    if GuidePanel.step < GuidePanel.steps.Count then
        GuidePanel.Show()
    else
        LuaHelper.GetGameDataManager():FinishGuide()
        GuideSendReq.SendRequestGuideData(GuidePanel.guide)
        GameObject.Destroy(GuidePanel.gameObject)
    end
end
