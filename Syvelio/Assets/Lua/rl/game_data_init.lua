-- 配置表: C# 读取的 cfg_* 全局表

-- 本地化文本 (TextUtil.getText)
cfg_text = {
    serverstatus = "服务器维护中，请稍后再试",
}
for i = 1, 10 do
    cfg_text["loadingtips" .. i] = "正在加载，请稍候"
end

-- MarchConfig.Init: 行军与导弹参数 (取 MarchConfig 构造时的默认值)
cfg_dataconfig = {
    marchconfig = {
        K1 = 22,    -- TrackRoadHeight
        K2 = 30,    -- ArmyHeight
        K3 = 20,    -- BoxColliderSize
        K4 = 2,     -- MarchTurnAroundDelayTime
        K5 = 1,     -- EnableStrikeBack
        K6 = 1,     -- EnableTurnAround
    },
    missileconfig = {
        K1 = 3.0,   -- LaunchInterval
        K2 = 4,     -- LaunchCount
        K3 = 1.0,   -- LaunchTimeMin
        K4 = 5.0,   -- LaunchTimeMax
        K5 = 30,    -- MissileSpeed
        K6 = 0.5,   -- StartPosRandom
        K7 = 0.5,   -- EndPosRandom
        K8 = 1,     -- BoomTime
        K9 = 30,    -- StrikeBackMissileSpeed
        K10 = 0.2,  -- StrikeBackStartPosRandom
        K11 = 15,   -- StrikeBackEndPosDistance
    },
}

-- ResourcePoolManager: 预加载对象池 {name, path, number, realactive, fixedsize}
cfg_res_preload = {}
-- uGUI_LuaManager.CreateFlyAni: 获得/消耗飞行动画
table.insert(cfg_res_preload, { name = "ObtainConsume", path = "UIPrefab/CommonUI/UI_ObtainConsume", number = 2, realactive = 1, fixedsize = 0 })

-- BuildingManager: 主城建筑位 {id, posx, posy, posz, material, islandBuild}
cfg_BtnInnerFunction = {}

-- 世界地图与主城的配置和资源池
require "world.World"
require "home.Home"
