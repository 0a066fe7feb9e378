-- The ArenaIntroduce panel.
ArenaIntroducePanel = {}
