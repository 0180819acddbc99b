// Stand-in for Unity's Time: game time advances by fixedDeltaTime each frame of the frame loop;
// realtimeSinceStartup is the real clock.
namespace UnityEngine
{
    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();
        static double s_time;

        static Time()
        {
            fixedDeltaTime = 0.02f;
        }

        public static float time
        {
            get { return (float)s_time; }
        }

        public static float deltaTime
        {
            get { return fixedDeltaTime; }
        }

        public static float fixedDeltaTime { get; set; }

        public static float realtimeSinceStartup
        {
            get { return (float)s_clock.Elapsed.TotalSeconds; }
        }

        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            s_time += fixedDeltaTime;
            frameCount++;
        }

        /// <summary>
        /// Whether game time has reached moment, allowing for float rounding far below one frame.
        /// </summary>
        internal static bool Reached(float moment)
        {
            return s_time + 1e-4 >= moment;
        }
    }
}
