-- The SoldierCompound scene's panel.
SoldierCompoundPanel = {}
