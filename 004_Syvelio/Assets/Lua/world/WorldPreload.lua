-- 世界实体模型的资源池: 加到 cfg_res_preload (ResourcePoolManager.CreatePoolEx 按 path 建池)
cfg_res_preload = cfg_res_preload or {}

table.insert(cfg_res_preload, { name = "WorldHome", path = "Prefabs/World/Building/home", number = 4, realactive = 1, fixedsize = 0 })
table.insert(cfg_res_preload, { name = "WorldResource", path = "Prefabs/World/Building/resource", number = 4, realactive = 1, fixedsize = 0 })
table.insert(cfg_res_preload, { name = "WorldFortArea", path = "Prefabs/World/fortArea", number = 2, realactive = 1, fixedsize = 0 })
table.insert(cfg_res_preload, { name = "WorldIsland1", path = "Prefabs/World/Island/island_1", number = 2, realactive = 1, fixedsize = 0 })
