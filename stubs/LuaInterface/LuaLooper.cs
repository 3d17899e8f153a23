// Stand-in for tolua#'s LuaLooper: every frame it calls the Lua globals Update(deltaTime,
// unscaledDeltaTime), LateUpdate() and FixedUpdate(fixedDeltaTime), as tolua's looper drives its
// scripts, when the scripts define them; after LateUpdate it frees the references of collected
// LuaFunction/LuaTable handles.
using LuaInterface;
using UnityEngine;

public class LuaLooper : MonoBehaviour
{
    public LuaState luaState = null;

    void Update()
    {
        if (luaState != null)
        {
            luaState.CallGlobal("Update", Time.deltaTime, Time.unscaledDeltaTime);
        }
    }

    void LateUpdate()
    {
        if (luaState != null)
        {
            luaState.CallGlobal("LateUpdate");
            luaState.Collect();
        }
    }

    void FixedUpdate()
    {
        if (luaState != null)
        {
            luaState.CallGlobal("FixedUpdate", Time.fixedDeltaTime);
        }
    }
}
