-- 各管理器: C# 调用或读取的全局表与函数, initManagers 由 ManagerInitState 调用

-- 网关登录成功 (NETMSG.S2C_RET_SERVERLOGINSUCCESS)
local MSG_SERVER_LOGIN_SUCCESS = 1128

AccountManager = {}

function AccountManager.Init()
    Event.AddListener(tostring(MSG_SERVER_LOGIN_SUCCESS), AccountManager.OnServerLoginSuccess)
end

-- 登录成功: 进入主世界
function AccountManager.OnServerLoginSuccess(data)
    Syvelio.Common.CSharpInterface.ChangeState(Syvelio.GameState.GameStateEnum.GameWorld)
end

-- CheckServerStatusState: 服务器状态 (1 为正常) 的提示文本
function AccountManager.GetServerStatusText(state)
    local text = cfg_text["serverstatus" .. tostring(state)]
    if text == nil then
        text = TextUtil.getText("serverstatus")
    end
    return text
end

-- PlatformManager: 支付结果
function AccountManager.OnRetPay(errCode, orderID)
end

-- 玩家: posx/posy 为坐标 * 100 (WorldSceneManager.InitPlayerPos)
PlayerManager = {
    charId = 0,
    posx = 0,
    posy = 0,
}

function PlayerManager.getCharId()
    return PlayerManager.charId
end

-- WorldSceneManager.InitMapAsync: 世界场景已载入; 打开世界界面 (UIWorldViewComp), 首次切换场景进入主城
function PlayerManager.OnGameWorldLoaded()
    local ui = uGUI_LuaManager.GetInstance()
    ui:createWindow(ui:findObject("MainUIRoot"), "UIPrefab/World/UI_WorldView", "0")
    Syvelio.Scene.GameSceneManager.Instance:SwitchScene(Syvelio.Scene.SceneIDEnum.Home)
end

-- ServerEntryManager: 公告
function PlayerManager.ShowBroadNoticeWindow(version, title, content, date)
    PlayerManager.SetBroadNoticeData(version, title, content, date)
end

function PlayerManager.SetBroadNoticeData(version, title, content, date)
    PlayerManager.broadNotice = { version = version, title = title, content = content, date = date }
end

function PlayerManager.BroadErrorCallBack()
    PlayerManager.broadNotice = nil
end

-- 地图: 区块宽高 (格) (WorldSceneModel.InitModel)
MapManager = {
    AreaWidth = 60,
    AreaHeight = 60,
}

-- 联盟要塞区域 {x, y, size, allianceID} 与玩家联盟: 服务器下发时更新, 并交给 C# 显示
MapManager.fortAreas = {}
MapManager.allianceID = 0

function MapManager.UpdateFortArea(uid, buildTimeStamp, cellX, cellY, size, allianceID)
    MapManager.fortAreas[uid] = { x = cellX, y = cellY, size = size, allianceID = allianceID }
    Syvelio.Common.CSharpInterface.UpdateFortArea(uid, buildTimeStamp, cellX, cellY, size, allianceID)
end

function MapManager.RemoveFortArea(uid)
    MapManager.fortAreas[uid] = nil
    Syvelio.Common.CSharpInterface.RemoveFortArea(uid)
end

function MapManager.UpdateUserAllianceID(allianceID)
    MapManager.allianceID = allianceID
    Syvelio.Common.CSharpInterface.UpdateUserAllianceID(allianceID)
end

-- PutSetSuperPit: "IN" 表示格子在自己联盟的要塞区域 (以 x, y 为中心, 边长 size 格) 内
function MapManager.IsPosInSelfFortIsland(x, y)
    for _, area in pairs(MapManager.fortAreas) do
        local half = area.size / 2
        if area.allianceID == MapManager.allianceID and math.abs(x - area.x) <= half and math.abs(y - area.y) <= half then
            return "IN"
        end
    end
    return "OUT"
end

-- AtlantisManager: 亚特兰蒂斯的模型已创建
function MapManager.OnAtlantisModelReady(id, go)
end

-- 实体: C# 组件对应的 Lua 对象, C# 以 CallFunc 调 Update / Ready / Select
local Entity = {}
Entity.__index = Entity

function Entity:Update(data)
end

function Entity:Ready()
end

function Entity:Select(selected)
end

WorldEntityManager = {
    entities = {},
}

function WorldEntityManager.CreateEntity(entityType, id, entity)
    local obj = setmetatable({ type = entityType, id = id, entity = entity }, Entity)
    WorldEntityManager.entities[entityType .. "_" .. id] = obj
    return obj
end

function WorldEntityManager.RemoveEntity(entityType, id)
    WorldEntityManager.entities[entityType .. "_" .. id] = nil
end

-- 语音聊天 (VoiceUploadListener)
ChatManager = {}

function ChatManager.OnRecordCompleteWhithOutConvertToWords(fileName, url, time)
end

function ChatManager.OnUploadFail(msg)
end

-- 推送 (PushManager)
GTSDKManager = {}

function GTSDKManager.OnRecvClientID(clientID, platformID)
end

function initManagers()
    AccountManager.Init()
end
