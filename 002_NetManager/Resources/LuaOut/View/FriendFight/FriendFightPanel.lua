-- The FriendFight scene's panel.
FriendFightPanel = {}
