// Stand-in for uGUI's HorizontalOrVerticalLayoutGroup: keeps the spacing between children.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing = 0f;

        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }
}
