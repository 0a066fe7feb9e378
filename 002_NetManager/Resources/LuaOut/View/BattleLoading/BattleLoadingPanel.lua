-- The BattleLoading scene's panel: the loading screen on the way from the Lobby to the stage map.
BattleLoadingPanel = {}

function BattleLoadingPanel.Start()
    SceneManager.ChangeScene("Instance")
end
