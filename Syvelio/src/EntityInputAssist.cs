/*
 * Lazily created singleton holding a press flag that EntityPopUI sets on pointer down; the flag is
 * cleared in the frame the first touch ends.
 */
using UnityEngine;

public class EntityInputAssist : MonoBehaviour
{
    static EntityInputAssist _instance = null;
    public static EntityInputAssist Instance
    {
        get {
            if (_instance == null)
            {
                // The first access builds its own GameObject to host the component.
                GameObject nInputAssistObj = new GameObject("EntityInputAssist");
                _instance = nInputAssistObj.AddComponent<EntityInputAssist>();
            }
            return _instance;
        }
    }

    public bool clickDownOnPopUI = false;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch nTouch = Input.GetTouch(0);
            if (nTouch.phase == TouchPhase.Ended)
            {
                clickDownOnPopUI = false;
            }
        }
    }
}
