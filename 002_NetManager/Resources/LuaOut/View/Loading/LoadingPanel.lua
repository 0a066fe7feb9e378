-- The Loading scene's panel.
LoadingPanel = {}
