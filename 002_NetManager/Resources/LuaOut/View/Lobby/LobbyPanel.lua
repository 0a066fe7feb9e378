-- The Lobby scene's panel.
LobbyPanel = {}
