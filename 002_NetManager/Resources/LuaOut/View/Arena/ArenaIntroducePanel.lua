-- The arena's introduction, opened by the arena screen's IntroduceButton; CloseButton closes it.
ArenaIntroducePanel = {}

function ArenaIntroducePanel.Start()
    local panel = ArenaIntroducePanel.gameObject
    panel:GetComponent(LuaBehaviour):AddClick(panel.transform:FindChild("CloseButton").gameObject, function() GameObject.Destroy(panel) end)
end
