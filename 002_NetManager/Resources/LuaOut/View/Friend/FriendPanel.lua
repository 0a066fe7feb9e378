-- The Friend scene's panel.
FriendPanel = {}
