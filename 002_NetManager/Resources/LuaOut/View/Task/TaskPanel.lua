-- The Task panel.
TaskPanel = {}
