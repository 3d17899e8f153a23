// Stand-in for Unity's Material: a shader and the properties set on it (floats, colours, textures,
// texture offsets), kept in dictionaries by property name, and the render queue. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();
        int m_RenderQueue = -1;

        // The renderer whose own instance this is (see Renderer.material).
        internal Renderer m_Owner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_RenderQueue = source.m_RenderQueue;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_TextureOffsets = new Dictionary<string, Vector2>(source.m_TextureOffsets);
        }

        public Shader shader { get; set; }

        // -1 (the default) means the shader's own queue.
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 || shader == null ? m_RenderQueue : shader.renderQueue; }
            set { m_RenderQueue = value; }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        public void SetColor(string name, Color value) { m_Colors[name] = value; }

        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Texture GetTexture(string name) { Texture v; return m_Textures.TryGetValue(name, out v) ? v : null; }

        public void SetTextureOffset(string name, Vector2 value) { m_TextureOffsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return m_TextureOffsets.TryGetValue(name, out v) ? v : Vector2.zero; }
    }
}
