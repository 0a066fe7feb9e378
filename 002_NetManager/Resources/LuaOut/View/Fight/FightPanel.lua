-- The Fight scene's panel.
FightPanel = {}
