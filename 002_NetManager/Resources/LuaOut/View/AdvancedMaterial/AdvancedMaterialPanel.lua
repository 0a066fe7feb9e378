-- The AdvancedMaterial scene's panel.
AdvancedMaterialPanel = {}
