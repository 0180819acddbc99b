// Stand-in for Unity's AudioClip: a named sound (read from *.wav) with its length in seconds; no
// sound is played.
namespace UnityEngine
{
    public sealed partial class AudioClip : Object
    {
        internal float m_length;

        internal AudioClip()
        {
        }

        public float length
        {
            get { return m_length; }
        }
    }
}
