-- uGUI_LuaManager.SendMessageToLua 的 Lua 端: 以消息号为事件名分发 (args 为 C# 的 object[])

function SendMessgageToLua(msgId, args)
    Event.Brocast(msgId, args)
end
