// Stand-in for Unity's Renderer and SkinnedMeshRenderer, the Material members the code uses, and
// Component.renderer: nothing is drawn. As in Unity, a renderer's material is its own copy of the
// shared material, made on first use, while sharedMaterial is the material itself.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_sharedMaterial;
        [System.NonSerialized]
        bool m_instanced;

        public Material sharedMaterial
        {
            get { return m_sharedMaterial; }
            set
            {
                m_sharedMaterial = value;
                m_instanced = false;
            }
        }

        public Material material
        {
            get
            {
                if (!m_instanced && (object)m_sharedMaterial != null)
                {
                    m_sharedMaterial = new Material(m_sharedMaterial);
                    m_sharedMaterial.name += " (Instance)";
                    m_instanced = true;
                }
                return m_sharedMaterial;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public partial class Material
    {
        int m_renderQueue = 2000;

        /// <summary>
        /// A material made from shader source; the source is not compiled here.
        /// </summary>
        public Material(string contents)
        {
        }

        public Material(Material source)
        {
            name = source.name;
            m_renderQueue = source.m_renderQueue;
        }

        /// <summary>
        /// 2000 (Unity's Geometry queue) until set.
        /// </summary>
        public int renderQueue
        {
            get { return m_renderQueue; }
            set { m_renderQueue = value; }
        }
    }

    public partial class Component
    {
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }
    }
}
