-- The InstancePVP scene's panel.
InstancePVPPanel = {}
