-- 1.0.1 热更: 主城多一个岛上建筑槽位
cfg_BtnInnerFunction = {
    [1] = { id = 1, posx = 0, posy = 0, posz = -100, material = "Prefabs/World/Home/Buildings/Building", islandBuild = 0 },
    [2] = { id = 2, posx = 60, posy = 0, posz = -160, material = "Prefabs/World/Home/Buildings/Building", islandBuild = 0 },
    [3] = { id = 3, posx = -60, posy = 0, posz = -220, material = "Prefabs/World/Home/Buildings/Building", islandBuild = 1 },
    [4] = { id = 4, posx = -120, posy = 0, posz = -280, material = "Prefabs/World/Home/Buildings/Building", islandBuild = 1 },
}
