-- The RageBattle panel.
RageBattlePanel = {}
