// Stand-in for Unity's Random: integer Range excludes max.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        public static float value
        {
            // Never 1 here; Unity's value includes 1.
            get { return (float)s_random.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }
    }
}
