-- The story animation calls End when it is over (or skipped): the game goes on to the Lobby.
StoryAnimationCtrl = {}

function StoryAnimationCtrl.End()
    SceneManager.ChangeScene("Lobby")
end
