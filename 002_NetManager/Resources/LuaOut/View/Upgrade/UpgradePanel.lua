-- The Upgrade scene's panel.
UpgradePanel = {}
