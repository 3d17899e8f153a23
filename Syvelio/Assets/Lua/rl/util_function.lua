-- 工具函数: 文本 (TextUtil) 与 通用 (CommonUtility)

TextUtil = {}

-- LocalizationManager / UILoadingManager: 取本地化文本, 没有的键原样返回
function TextUtil.getText(key)
    local text = cfg_text[key]
    if text == nil then
        return key
    end
    return text
end

CommonUtility = {}

-- LuaManager.GetGlobalTableLength: 全局表的条目数
function CommonUtility.GetGlobalTableLength(name)
    local count = 0
    local t = _G[name]
    if type(t) == "table" then
        for _ in pairs(t) do
            count = count + 1
        end
    end
    return count
end
