-- 主城建筑的脚本对象: BuildingEntity.Init 时 C# 调 HomeEntityManager.CreateEntity(slotID, comp) 取得,
-- 之后对它调 Select(bool) (选中/取消) 和 Update() (建筑列表加载完后)
HomeEntityManager = HomeEntityManager or {}
HomeEntityManager.entities = HomeEntityManager.entities or {}

local HomeEntity = {}
HomeEntity.__index = HomeEntity

function HomeEntityManager.CreateEntity(slotID, comp)
    local entity = setmetatable({ slotID = slotID, comp = comp }, HomeEntity)
    HomeEntityManager.entities[slotID] = entity
    return entity
end

function HomeEntity:Select(isSelect)
end

function HomeEntity:Update()
end
