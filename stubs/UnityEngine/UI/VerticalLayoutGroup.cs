// Stand-in for uGUI's VerticalLayoutGroup: a column layout (children are not arranged).
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
