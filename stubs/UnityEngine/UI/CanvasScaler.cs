// Stand-in for uGUI's CanvasScaler: the component that would scale a canvas to the screen (nothing is scaled).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
    }
}
