-- The SpecialLevel scene's panel.
SpecialLevelPanel = {}

-- Buying entries of the special copies: a row per special copy (from the hidden Entry row) with
-- the entries used and bought and its Buy button (CommonDataReq.SendRequestBuySpecialTimes); the
-- buy's reply fires refresh_money, which shows the diamonds and the rows again.
function SpecialLevelPanel.Awake(go)
    local lua = go:GetComponent(LuaBehaviour)
    local grid = go.transform:FindChild("EntryGrid")
    local template = grid:FindChild("Entry").gameObject
    local rows = {}
    local chapters = ManagerHelper.GetGameDataManager():GetSpecialCopiesList()
    for c = 0, chapters.Count - 1 do
        local entries = chapters:get_Item(c).entry
        for e = 0, entries.Count - 1 do
            local data = entries:get_Item(e)
            local row = PublicTools.NewGameObject(template, Vector3.zero, grid.gameObject)
            row:SetActive(true)
            lua:AddClick(row.transform:FindChild("BuyButton").gameObject, function()
                CommonDataReq.SendRequestBuySpecialTimes(data.copiesId)
            end)
            rows[#rows + 1] = { row = row.transform, data = data }
        end
    end
    local function show()
        local player = ManagerHelper.GetGameDataManager():GetPlayerInfo()
        go.transform:FindChild("DiamondLabel"):GetComponent(UILabel).text = tostring(player.Diamond)
        for _, r in ipairs(rows) do
            r.row:FindChild("Copy"):GetComponent(UILabel).text = tostring(r.data.copiesId)
            r.row:FindChild("Entries"):GetComponent(UILabel).text = tostring(r.data.hasEnt)
            r.row:FindChild("Bought"):GetComponent(UILabel).text = tostring(r.data.buyCount)
        end
    end
    lua:AddMessage("refresh_money", show)
    show()
end
