-- The GoldFightPrepare scene's panel.
GoldFightPreparePanel = {}
