-- Called by the C# NetworkManager (OnInit, Unload). Replies reach the panels through their
-- LuaBehaviour socket handlers.
Network = {}

function Network.Start()
end

function Network.Unload()
end
