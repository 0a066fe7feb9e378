-- The BossFight scene's panel.
BossFightPanel = {}
