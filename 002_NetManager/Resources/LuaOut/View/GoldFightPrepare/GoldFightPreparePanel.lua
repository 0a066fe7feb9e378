-- The GoldFightPrepare scene's panel: the gold copy's fights so far and its best gold and diamonds;
-- Start enters the gold fight (its entry reply opens the GoldFight scene), Return goes back to the
-- stage map.
GoldFightPreparePanel = {}

function GoldFightPreparePanel.Start()
    local lua = GoldFightPreparePanel.gameObject:GetComponent(LuaBehaviour)
    local root = GoldFightPreparePanel.transform
    local data = LuaHelper.GetGameDataManager():GetGoldCopiesData()
    root:FindChild("CountLabel"):GetComponent(UILabel).text = tostring(data.BattleCount)
    root:FindChild("GoldLabel"):GetComponent(UILabel).text = tostring(data.GoldRecord)
    root:FindChild("DiamondLabel"):GetComponent(UILabel).text = tostring(data.DiamondRecord)
    lua:AddMessage("connector.battleHandler.entryCopies", function(name, ev)
        local err = ev:GetInt("ErrCode")
        if err == -1 then
            SceneManager.ChangeSceneWithAnim("GoldFight")
        else
            UIMessageBox.ShowErrorCodeBox(err)
        end
    end)
    lua:AddClick(root:FindChild("StartButton").gameObject, function()
        LuaNetworkHelper.SendRequestEntryGoldFight(PlayerDataManager.GetInstance():GetBattleStageID())
    end)
    lua:AddClick(root:FindChild("ReturnButton").gameObject, function() SceneManager.ChangeSceneWithAnim("Instance") end)
end
