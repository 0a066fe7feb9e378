-- Scenes are logical: the C# SceneManager loads the level, then CreateScene opens the scene's
-- panel (scene "Lobby": module Lobby, prefab Lobby/LobbyPanel) and closes the one before.
SceneManager = {}

local curScene = ""
local lastScene = ""

function SceneManager.Start()
end

function SceneManager.ChangeScene(name)
    lastScene = curScene
    curScene = name
    LuaHelper.LoadScene()
end

function SceneManager.ChangeSceneImmediate(name)
    SceneManager.ChangeScene(name)
end

function SceneManager.ChangeSceneWithAnim(name)
    SceneManager.ChangeScene(name)
end

function SceneManager.ChangeLastScene()
    SceneManager.ChangeScene(lastScene)
end

function SceneManager.GetCurScene()
    return curScene
end

function SceneManager.GetLastScene()
    return lastScene
end

function SceneManager.CreateScene()
    local panelMgr = LuaHelper.GetPanelManager()
    if lastScene ~= "" then
        local old = panelMgr.Parent:FindChild(lastScene .. "Panel")
        if old ~= nil then
            old.parent = nil
            GameObject.Destroy(old.gameObject)
        end
    end
    panelMgr:CreatePanel(curScene, curScene)
end
