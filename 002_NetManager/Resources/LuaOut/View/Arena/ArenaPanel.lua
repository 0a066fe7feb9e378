-- The Arena scene's panel. ArenaController runs the screen; its fight button, which has no C#
-- handler, is wired here: it asks for opponents (getArenaOpponent) and lists them in the match
-- panel. A tap on an opponent's head learns that player (realizePlayerInfo), which makes it the
-- fight's opponent; then, as after a revenge, the friends are fetched and ArenaController goes on
-- to the prepare screen. ReturnButton leaves the arena for the PVP hub, as the other modes' returns do.
ArenaPanel = {}

function ArenaPanel.Start()
    local lua = ArenaPanel.gameObject:GetComponent(LuaBehaviour)
    local match = ArenaPanel.transform:FindChild("MatchPanel")
    local grid = match:FindChild("Grid")
    lua:AddClick(ArenaPanel.transform:FindChild("FightButton").gameObject, function()
        PVPDataReq.SendRequestPvpMatch(0)
    end)
    lua:AddClick(match:FindChild("CloseButton").gameObject, function() match.gameObject:SetActive(false) end)
    lua:AddClick(ArenaPanel.transform:FindChild("ReturnButton").gameObject, function()
        FightDataManager.Instance():SetBattle(NoneFight.Name)
        SceneManager.ChangeSceneWithAnim("InstancePVP")
    end)
    lua:AddMessage("connector.battleHandler.getArenaOpponent", function(name, ev)
        if ev:GetInt("ErrCode") ~= -1 then
            UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode"))
            return
        end
        for i = grid.childCount - 1, 0, -1 do
            GameObject.DestroyImmediate(grid:GetChild(i).gameObject)
        end
        local opponents = PlayerDataManager.GetInstance().PVPMatch.Value.opponent
        for i = 0, opponents.Count - 1 do
            local opponent = opponents:get_Item(i)
            local row = PublicTools.NewGameObject(lua:GetGameObject("ArenaPlayerInfo"), Vector3.zero, grid.gameObject).transform
            row:FindChild("m_headIcon"):GetComponent(UITexture).mainTexture = PublicTools.GetPlayerHeadImageNew(opponent.HeadId)
            row:FindChild("m_rankName"):GetComponent(UILabel).text = opponent.Nick
            row:FindChild("m_RankScore"):GetComponent(UILabel).text = tostring(opponent.Score)
            lua:AddClick(row:FindChild("m_headIcon").gameObject, function()
                PVPDataReq.SendRequestPvpOtherData(opponent.PlayerId)
            end)
        end
        grid:GetComponent(UIGrid):Reposition()
        match.gameObject:SetActive(true)
    end)
    lua:AddMessage("connector.arenaHandler.realizePlayerInfo", function(name, ev)
        if ev:GetInt("ErrCode") ~= -1 then
            UIMessageBox.ShowErrorCodeBox(ev:GetInt("ErrCode"))
            return
        end
        FightDataManager.Instance():SetBattle(PVPFight.Name)
        CommonDataReq.SendRequestGetFriendInfoData()
    end)
end
