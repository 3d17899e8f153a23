// Stand-in for uGUI's CanvasUpdateRegistry: no layout is ever being rebuilt.
namespace UnityEngine.UI
{
    public class CanvasUpdateRegistry
    {
        public static bool IsRebuildingLayout() { return false; }
    }
}
