-- The Instance scene's panel.
InstancePanel = {}
