-- 主城宝箱: 点中宝箱时 C# 调 HomeNS.ChestManager.OnChestClick(id); 这里直接打开宝箱
HomeNS = HomeNS or {}
HomeNS.ChestManager = HomeNS.ChestManager or {}

local ChestManager = HomeNS.ChestManager

function ChestManager.OnChestClick(id)
    Syvelio.Scene.HomeSceneManager.Instance:OpenChest(id)
end
