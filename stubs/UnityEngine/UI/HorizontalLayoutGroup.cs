// Stand-in for uGUI's HorizontalLayoutGroup: a row layout (children are not arranged).
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
