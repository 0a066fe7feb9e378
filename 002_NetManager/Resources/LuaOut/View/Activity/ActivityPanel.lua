-- The Activity panel.
ActivityPanel = {}
