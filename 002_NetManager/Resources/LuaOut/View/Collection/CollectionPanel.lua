-- The Collection scene's panel.
CollectionPanel = {}
