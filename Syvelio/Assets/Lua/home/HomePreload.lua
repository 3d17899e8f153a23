-- 主城建筑(及其功能按钮、时间条)与宝箱的资源池: 加到 cfg_res_preload (ResourcePoolManager.CreatePoolEx 按 path 建池)
cfg_res_preload = cfg_res_preload or {}

table.insert(cfg_res_preload, { name = "HomeBuilding", path = "Prefabs/World/Home/Buildings/Building", number = 3, realactive = 0, fixedsize = 0 })
table.insert(cfg_res_preload, { name = "HomeFunctionBtn", path = "Prefabs/World/Home/UI_InnerCityFunctionBtn", number = 3, realactive = 0, fixedsize = 0 })
table.insert(cfg_res_preload, { name = "HomeTimeBarGroup", path = "Prefabs/World/Home/UI_TimeBarGroup", number = 3, realactive = 0, fixedsize = 0 })
table.insert(cfg_res_preload, { name = "HomeChest", path = "Prefabs/World/Home/Chest/Chest", number = 1, realactive = 1, fixedsize = 0 })
