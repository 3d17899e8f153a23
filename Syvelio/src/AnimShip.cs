/*
 * Drives two Animators, the bridge effect's and this object's own. Init looks up the bridge by a
 * fixed scene path once and caches both. OperateBridge opens the bridge for argument 1 and closes
 * it for any other value. OnDisable closes the bridge and clears the ship's moveIn flag.
 */
using UnityEngine;

public class AnimShip : MonoBehaviour {
    protected GameObject objBridgeAnim = null;
    protected Animator anmBridge = null;
    protected Animator anmShip = null;
	// Use this for initialization
	void Start () {
        Init();
	}
    void Init()
    {
        if (objBridgeAnim)
        {
            return;
        }
        objBridgeAnim = GameObject.Find("HomeScene/island_l_02/island_l_02/bridge/FX_Brige");
        anmBridge = objBridgeAnim.GetComponent<Animator>();
        anmShip = transform.GetComponent<Animator>();
    }
    void OnDisable()
    {
        if (!objBridgeAnim)
        {
            Init();
        }
        anmBridge.SetBool("open", false);
        anmShip.SetBool("moveIn", false);
    }
    void OperateBridge(int isOpen)
    {
        if (!objBridgeAnim)
        {
            Init();
        }
        anmBridge.SetBool("open", isOpen == 1);    
    }
}
