-- The SoldierEvolve scene's panel.
SoldierEvolvePanel = {}
