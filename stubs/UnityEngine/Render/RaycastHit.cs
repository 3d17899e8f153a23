// Stand-in for Unity's RaycastHit: what a physics ray test found (point, normal, distance, the collider
// and the hit object's transform).
namespace UnityEngine
{
    public struct RaycastHit
    {
        Vector3 m_Point;
        Vector3 m_Normal;
        float m_Distance;
        Transform m_Transform;
        Collider m_Collider;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }

        // The hit collider; setting it also sets transform to the collider's.
        public Collider collider
        {
            get { return m_Collider; }
            set { m_Collider = value; m_Transform = value != null ? value.transform : null; }
        }

        public Transform transform { get { return m_Transform; } set { m_Transform = value; } }
    }
}
