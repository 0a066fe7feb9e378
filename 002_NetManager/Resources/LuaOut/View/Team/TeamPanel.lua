-- The Team scene's panel.
TeamPanel = {}
