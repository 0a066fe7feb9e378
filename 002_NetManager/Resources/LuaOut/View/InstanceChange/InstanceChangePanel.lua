-- The InstanceChange scene's panel.
InstanceChangePanel = {}
