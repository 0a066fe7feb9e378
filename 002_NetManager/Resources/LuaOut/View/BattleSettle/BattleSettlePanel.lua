-- The BattleSettle scene's panel: the fight is over, so time runs at the normal speed again; the
-- settle of an endless, boss, arena or friend fight (OtherSettle, which no C# drives) shows the
-- score and the gold won; a tap on it goes back to the mode's screen.
BattleSettlePanel = {}

function BattleSettlePanel.Start()
    LuaHelper.SetTimeScale(1)
    local other = BattleSettlePanel.transform:FindChild("m_BattleSettle"):GetChild(0)
    if other.name ~= "OtherSettle" then
        return
    end
    local result = PlayerDataManager.GetInstance().BattleResult.Value
    other:FindChild("ScoreLabel"):GetComponent(UILabel).text = tostring(result.Score)
    other:FindChild("GoldLabel"):GetComponent(UILabel).text = tostring(result.RankGold)
    BattleSettlePanel.gameObject:GetComponent(LuaBehaviour):AddClick(other.gameObject, function()
        SceneManager.ChangeSceneWithAnim(FightDataManager.Instance().CurrentBattle.LastScene)
    end)
end
