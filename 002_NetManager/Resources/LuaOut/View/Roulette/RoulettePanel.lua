-- The Roulette scene's panel.
RoulettePanel = {}
