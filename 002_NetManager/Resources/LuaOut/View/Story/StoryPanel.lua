-- The Story scene's panel.
StoryPanel = {}
