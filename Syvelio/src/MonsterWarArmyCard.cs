/*
 * 0.3 s after enabling, recentres the card on its parent and sets the local yaw so the world yaw
 * is 225 when the parent turns only about y, e.g. a parent at 90 gives a local 135.
 */
using UnityEngine;

public class MonsterWarArmyCard : MonoBehaviour
{

    protected void OnEnable()
    {
        Invoke("AdEuler", 0.3f);
    }

    protected void AdEuler()
    {
        Vector3 parentEuler = transform.parent.eulerAngles;
        Vector3 thisEuler = transform.eulerAngles;

        transform.localEulerAngles = new Vector3(thisEuler.x, 225 - parentEuler.y, thisEuler.z);
        transform.localPosition = Vector3.zero;

        transform.FindChild("UI_Root/UIS/BaseInfo/LvBg").localPosition = new Vector3(-1, 0, 0);
        transform.FindChild("UI_Root/UIS/BaseInfo/Name").localPosition = Vector3.zero;

    }
}
