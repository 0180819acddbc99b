// Stand-in for Unity's Application. persistentDataPath comes from the environment variable
// GAME_PERSISTENT_DATA_PATH, else <working folder>/PersistentData, and is created on first use.
// platform is the desktop player of this machine. Quit asks the frame loop to stop. There are no
// scenes: LoadLevelAsync only reports progress.
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static partial class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = System.Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// The desktop player of the machine's operating system.
        /// </summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>
        /// Kept only; the frame loop is paced by Time.fixedDeltaTime.
        /// </summary>
        public static int targetFrameRate { get; set; }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return new LevelLoadOperation();
        }

        /// <summary>
        /// Progress climbs 0.3 a frame up to 0.9, where it stays while allowSceneActivation is
        /// false; the next frame after that it is done.
        /// </summary>
        sealed class LevelLoadOperation : AsyncOperation
        {
            internal override void Tick()
            {
                if (m_progress < 0.9f)
                {
                    m_progress = System.Math.Min(0.9f, m_progress + 0.3f);
                }
                else if (allowSceneActivation)
                {
                    m_progress = 1f;
                    m_isDone = true;
                }
            }
        }
    }
}
