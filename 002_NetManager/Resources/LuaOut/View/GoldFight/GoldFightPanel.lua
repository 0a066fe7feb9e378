-- The GoldFight scene's panel.
GoldFightPanel = {}
