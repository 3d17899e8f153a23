-- 全局: 事件分发 (Event) 与网络消息入口 (Network)

Event = {}

local listeners = {}

function Event.AddListener(name, func)
    local list = listeners[name]
    if list == nil then
        list = {}
        listeners[name] = list
    end
    list[#list + 1] = func
end

-- uGUI_Init: Event.Brocast("UI_BACK_PRESS")
function Event.Brocast(name, ...)
    local list = listeners[name]
    if list == nil then
        return
    end
    -- 监听者可在回调里增删监听, 故先复制
    local copy = { table.unpack(list) }
    for i = 1, #copy do
        copy[i](...)
    end
end

Network = {}

-- NetManager.RecvToLua: 消息号 与 消息体 (LuaByteBuffer); 以消息号为事件名分发
function Network.OnSocket(msgId, data)
    Event.Brocast(tostring(msgId), data)
end
