-- 世界地图: 岛屿配置、实体数据行与世界实体的资源池 (game_data_init.lua 以 require "world.World" 载入)
require "world.cfg_island"
require "world.WorldEntityData"
require "world.WorldPreload"
