// Stand-in for Unity's Renderer, MeshRenderer and SpriteRenderer: they keep their materials (with
// the engine's per-renderer material instances), sorting layer and order, shadow settings, sprite
// and colour. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        string m_SortingLayerName = "Default";

        public int sortingOrder { get; set; }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = string.IsNullOrEmpty(value) ? "Default" : value; }
        }

        public int sortingLayerID
        {
            get { return SortingLayers.IdOf(m_SortingLayerName); }
            set { m_SortingLayerName = SortingLayers.NameOf(value); }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetSlot(0, value, false); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // The first material as this renderer's own instance: a shared one is copied on first use.
        public Material material
        {
            get { return m_Materials.Length > 0 ? Instance(0) : null; }
            set { SetSlot(0, value, true); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Instance(i);
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                foreach (var m in m_Materials) if (m != null) m.m_Owner = this;
            }
        }

        // A material this renderer does not own yet is replaced by its own copy.
        Material Instance(int i)
        {
            var m = m_Materials[i];
            if (m != null && !ReferenceEquals(m.m_Owner, this))
            {
                m = new Material(m);
                m.name = m_Materials[i].name + " (Instance)";
                m.m_Owner = this;
                m_Materials[i] = m;
            }
            return m;
        }

        void SetSlot(int i, Material value, bool owned)
        {
            if (m_Materials.Length <= i) System.Array.Resize(ref m_Materials, i + 1);
            m_Materials[i] = value;
            if (owned && value != null) value.m_Owner = this;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    // The project's sorting layers: "Default" is 0; any other name gets an id the first time it is used.
    static class SortingLayers
    {
        static readonly List<string> s_Names = new List<string> { "Default" };

        internal static int IdOf(string name)
        {
            int i = s_Names.IndexOf(name);
            if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
            return i;
        }

        internal static string NameOf(int id)
        {
            return id > 0 && id < s_Names.Count ? s_Names[id] : "Default";
        }
    }
}
