-- The Treasure scene's panel.
TreasurePanel = {}
