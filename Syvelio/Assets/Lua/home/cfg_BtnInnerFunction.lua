-- 主城建筑槽位配置: BuildingManager.InitBuildingListAsync 逐行读取
-- id 槽位, posx/posy/posz 建筑在 BuildRoot 下的本地坐标, material 建筑预制体(资源池路径), islandBuild 1=岛上 其他=船上
cfg_BtnInnerFunction = {
    [1] = { id = 1, posx = 0, posy = 0, posz = -100, material = "Prefabs/World/Home/Buildings/Building", islandBuild = 0 },
    [2] = { id = 2, posx = 60, posy = 0, posz = -160, material = "Prefabs/World/Home/Buildings/Building", islandBuild = 0 },
    [3] = { id = 3, posx = -60, posy = 0, posz = -220, material = "Prefabs/World/Home/Buildings/Building", islandBuild = 1 },
}
