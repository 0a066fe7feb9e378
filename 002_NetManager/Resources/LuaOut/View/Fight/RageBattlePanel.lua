-- The rage panel, opened when the rage timer runs out: the rage readies the tower skill at once,
-- and a tap closes the panel.
RageBattlePanel = {}

function RageBattlePanel.Init(go)
    LuaHelper.ClearBattleTowerCD()
end

function RageBattlePanel.OnClick()
    GameObject.Destroy(RageBattlePanel.gameObject)
end
