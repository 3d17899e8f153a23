// Stand-in for tolua#'s LuaCoroutine: the Lua globals WaitForSeconds(t), WaitForFixedUpdate(),
// WaitForEndOfFrame(), Yield(o), StartCoroutine(f, ...) and StopCoroutine(co). A waiting Lua
// coroutine yields; a Unity coroutine on the given MonoBehaviour waits and then resumes it.
using System;
using System.Collections;
using UnityEngine;

namespace LuaInterface
{
    public static class LuaCoroutine
    {
        private static MonoBehaviour mb;

        private const string script = @"
local wait = __LuaCoroutineWait
__LuaCoroutineWait = nil
local create, running, resume, yield = coroutine.create, coroutine.running, coroutine.resume, coroutine.yield
local traceback, error = debug.traceback, error
local waiting = setmetatable({}, { __mode = 'k' })

local function wake(co)
    return function()
        if waiting[co] then
            waiting[co] = nil
            local ok, msg = resume(co)
            if not ok then
                error(traceback(co, msg), 0)
            end
        end
    end
end

local function pause(kind, arg)
    local co = running()
    waiting[co] = true
    wait(kind, arg, wake(co))
    return yield()
end

function WaitForSeconds(t) return pause(1, t) end
function WaitForFixedUpdate() return pause(2) end
function WaitForEndOfFrame() return pause(3) end
function Yield(o) return pause(4, o) end

function StartCoroutine(f, ...)
    local co = create(f)
    local ok, msg = resume(co, ...)
    if not ok then
        error(traceback(co, msg), 0)
    end
    return co
end

function StopCoroutine(co)
    waiting[co] = nil
end
";

        public static void Register(LuaState state, MonoBehaviour behaviour)
        {
            mb = behaviour;
            state.BeginModule(null);
            state.RegFunction("__LuaCoroutineWait", Wait);
            state.EndModule();
            state.DoString(script, "LuaCoroutine.cs");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int Wait(IntPtr L)
        {
            try
            {
                int kind = (int)LuaDLL.luaL_checknumber(L, 1);
                object arg = ToLua.ToObject(L, 2);
                LuaFunction resume = ToLua.CheckLuaFunction(L, 3);
                mb.StartCoroutine(Resume(kind, arg, resume));
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        private static IEnumerator Resume(int kind, object arg, LuaFunction resume)
        {
            switch (kind)
            {
                case 1:
                    yield return new WaitForSeconds(Convert.ToSingle(arg));
                    break;
                case 2:
                    yield return new WaitForFixedUpdate();
                    break;
                case 3:
                    yield return new WaitForEndOfFrame();
                    break;
                default:
                    yield return arg;
                    break;
            }
            // If Lua's StopCoroutine has cleared the coroutine's waiting mark, this engine
            // coroutine still waits to its end and the call then resumes nothing; tolua#'s
            // StopCoroutine also stops the engine coroutine itself.
            resume.Call();
            resume.Dispose();
        }
    }
}
