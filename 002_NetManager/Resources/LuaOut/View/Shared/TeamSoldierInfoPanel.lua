-- The TeamSoldierInfo panel.
TeamSoldierInfoPanel = {}
