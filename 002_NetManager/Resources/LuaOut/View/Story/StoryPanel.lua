-- The Story scene's panel. The story's animation shows its background and step 0 at once, then
-- steps 1 to 8 in turn (LoginAniPlay shows a step a second after it is called, so they are called
-- a second and a half apart); LoginAniPlay ends the story after the last step. The skip button
-- (LoginAniStart.JumpAnima) is wired in the prefab.
StoryPanel = {}

function StoryPanel.Start()
    local story = StoryPanel.gameObject:GetComponent(LoginAniPlay)
    local step = 0
    story:backGroundPlay()
    story:AniPlay0()
    StoryPanel.gameObject:GetComponent(LuaBehaviour):AddTimer(1.5, 8, function()
        step = step + 1
        story["AniPlay" .. step](story)
    end)
end
