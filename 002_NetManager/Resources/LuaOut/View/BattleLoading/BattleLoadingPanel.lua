-- The BattleLoading scene's panel.
BattleLoadingPanel = {}
