-- The ActivitySet panel.
ActivitySetPanel = {}
