-- 岛屿配置: IslandManager.InitIslandConfig / InitIslandData 逐行读取 (岛屿区域 60x60 格, 每边 20 个, 区域ID = 1 + 列 + 行 * 20)
-- 岛屿类型 {id, basex, basey, path 模型(资源池路径), basepath}
cfg_island_type = {
    [1] = { id = 1, basex = 0, basey = 0, path = "Prefabs/World/Island/island_1", basepath = "" },
}
-- 岛屿位置 {id, areaid, posx/posy 区域内的格坐标, landtype 岛屿类型}
cfg_island_pos = {
    [1] = { id = 1, areaid = 1, posx = 20, posy = 30, landtype = 1 },
    [2] = { id = 2, areaid = 106, posx = 10, posy = 20, landtype = 1 },
    [3] = { id = 3, areaid = 87, posx = 30, posy = 40, landtype = 1 },
    [4] = { id = 4, areaid = 109, posx = 20, posy = 10, landtype = 1 },
}
