-- The BattleSettle scene's panel.
BattleSettlePanel = {}
