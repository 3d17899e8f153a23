-- 主城: 建筑配置、建筑脚本对象、宝箱点击、主城预加载的资源池
require "home.cfg_BtnInnerFunction"
require "home.HomeEntityManager"
require "home.ChestManager"
require "home.HomePreload"
