-- The Recipe scene's panel.
RecipePanel = {}
