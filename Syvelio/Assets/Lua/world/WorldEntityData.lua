-- 世界实体数据行: C# (EntityData) 读 id, type, areaid, cellX, cellY, tid ... 并调 row:getResPath() 取模型池名
-- type 与 C# WorldEntityType 一致: 1 Home, 2 Resource, 3 Monster, 4 IsLand, 5 eAllianceFortress,
-- 6 eUndergroundPalace, 7 MonsterBoss, 8 IslandFort, 9 SuperPit
WorldEntityData = WorldEntityData or {}

WorldEntityData.ResPath = {
    [1] = "Prefabs/World/Building/home",
    [2] = "Prefabs/World/Building/resource",
    [3] = "Prefabs/World/Building/monster",
    [4] = "Prefabs/World/Island/island_1",
    [5] = "Prefabs/World/Building/allianceFortress",
    [6] = "Prefabs/World/Building/undergroundPalace",
    [7] = "Prefabs/World/MonsterBoss/monsterBoss",
    [8] = "Prefabs/World/Building/islandFort",
    [9] = "Prefabs/World/Building/superPit",
}

local Row = {}
Row.__index = Row

function Row:getResPath()
    return WorldEntityData.ResPath[self.type] or ""
end

-- 服务器下发的一组同类实体 -> 交给 WorldSceneManager:OnRetUpdateEntityData 的列表
function WorldEntityData.NewList(rows)
    local list = {}
    for i, row in ipairs(rows) do
        list[i] = setmetatable(row, Row)
    end
    return list
end
