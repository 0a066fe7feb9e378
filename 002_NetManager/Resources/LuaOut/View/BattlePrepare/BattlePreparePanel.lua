-- The BattlePrepare scene's panel.
BattlePreparePanel = {}
