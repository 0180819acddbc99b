// Stand-in for Unity's Material: a named placeholder (read from *.mat); nothing is rendered.
namespace UnityEngine
{
    public partial class Material : Object
    {
        internal Material()
        {
        }
    }
}
