/*
 * Relays a string to Lua as an "animEnd" message and prints it to the console.
 */
using UnityEngine;

public class AnimGuide : MonoBehaviour {

    void Start () {
	
	}
    void AnimEnd(string typeString)
    {
        uGUI_LuaManager.GetInstance().SendMessageToLua("animEnd", typeString);
        print("-------------------------------------------------anim end>>>" + typeString);
    }
}
