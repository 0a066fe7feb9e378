-- The Login scene's panel.
LoginPanel = {}
