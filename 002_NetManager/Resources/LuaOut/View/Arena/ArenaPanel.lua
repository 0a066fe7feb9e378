-- The Arena scene's panel.
ArenaPanel = {}
