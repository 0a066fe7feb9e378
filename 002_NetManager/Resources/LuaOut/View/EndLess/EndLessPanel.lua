-- The EndLess scene's panel.
EndLessPanel = {}
