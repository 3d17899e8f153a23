// Stand-in for Unity's Mesh and MeshFilter: vertices (with the bounds they span) and vertex colours,
// kept as set; MeshFilter.mesh gives the filter its own copy of a shared mesh, as the engine does.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Color[] m_Colors = new Color[0];

        // The filter whose own copy this is (see MeshFilter.mesh).
        internal MeshFilter m_Owner;

        // The box around the vertices, worked out again whenever they are set.
        public Bounds bounds { get; set; }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set
            {
                m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        // Empty, or one colour per vertex.
        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set
            {
                if (value != null && value.Length != 0 && value.Length != m_Vertices.Length)
                {
                    Debug.LogError("Mesh.colors is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                    return;
                }
                m_Colors = value == null ? new Color[0] : (Color[])value.Clone();
            }
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (var v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }

        internal Mesh CopyMesh()
        {
            var m = new Mesh();
            m.name = name + " Instance";
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.m_Colors = (Color[])m_Colors.Clone();
            m.bounds = bounds;
            return m;
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;

        // This filter's own mesh: a shared one is copied on first use, none gives a new empty mesh.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) m_Mesh = new Mesh();
                else if (!ReferenceEquals(m_Mesh.m_Owner, this)) m_Mesh = m_Mesh.CopyMesh();
                m_Mesh.m_Owner = this;
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                if (value != null) value.m_Owner = this;
            }
        }
    }
}
