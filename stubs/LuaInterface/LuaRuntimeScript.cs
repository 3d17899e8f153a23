// Stand-in for the Lua half of tolua#'s native runtime (tolua.c): class tables with getters,
// setters and a base chain, the wrapper that turns a C# error report into a Lua error (so no
// longjmp ever crosses a C# frame), and the protected helpers LuaState uses to read Lua values.
namespace LuaInterface
{
    internal static class LuaRuntimeScript
    {
        // Called with (ERR, GC): ERR is the table a C# function returns first to report an error,
        // GC the C# function that frees an object's slot. Returns the helper table.
        internal const string Source = @"
local ERR, GC = ...
local rawget, setmetatable, error, select, type, tostring = rawget, setmetatable, error, select, type, tostring
local gmatch = string.gmatch
local G = _G
local R = {}

local function check(...)
    if (...) == ERR then
        error((select(2, ...)), 2)
    end
    return ...
end

function R.wrap(cf)
    return function(...)
        return check(cf(...))
    end
end

local function lookup(cls, self, k)
    local c = cls
    while c do
        local v = rawget(c, k)
        if v ~= nil then
            return v
        end
        local g = rawget(c, '.get')[k]
        if g then
            return g(self)
        end
        c = rawget(c, '.base')
    end
    return nil
end

local function assign(cls, self, k, v)
    local c = cls
    while c do
        local s = rawget(c, '.set')[k]
        if s then
            s(self, v)
            return
        end
        c = rawget(c, '.base')
    end
    error('field or property ' .. tostring(k) .. ' does not exist or is read-only', 3)
end

function R.newclass()
    local cls = {}
    cls['.get'] = {}
    cls['.set'] = {}
    cls.__gc = GC
    cls.__index = function(self, k) return lookup(cls, self, k) end
    cls.__newindex = function(self, k, v) assign(cls, self, k, v) end
    setmetatable(cls, { __index = cls.__index, __newindex = cls.__newindex })
    return cls
end

function R.getpath(name)
    local v = G
    for part in gmatch(name, '[^%.]+') do
        local t = type(v)
        if t ~= 'table' and t ~= 'userdata' then
            return nil
        end
        v = v[part]
    end
    return v
end

function R.setpath(name, value)
    local t, key = G, nil
    for part in gmatch(name, '[^%.]+') do
        if key ~= nil then
            t = t[key]
        end
        key = part
    end
    t[key] = value
end

function R.get(t, k)
    return t[k]
end

function R.callfunc(t, name, ...)
    return t[name](t, ...)
end

R.traceback = debug.traceback
return R
";
    }
}
