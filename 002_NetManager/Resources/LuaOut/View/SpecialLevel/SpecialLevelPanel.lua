-- The SpecialLevel scene's panel.
SpecialLevelPanel = {}
