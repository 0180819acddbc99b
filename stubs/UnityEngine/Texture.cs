// Stand-in for Unity's Texture and Texture2D: named placeholders (read from *.png); no pixels.
namespace UnityEngine
{
    public partial class Texture : Object
    {
        internal Texture()
        {
        }
    }

    public partial class Texture2D : Texture
    {
        internal Texture2D()
        {
        }
    }
}
