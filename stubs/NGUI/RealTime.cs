// Replaces NGUI's RealTime: time that ignores the game's time scale. The stand-in has no time
// scale, so a frame's real delta is Time.deltaTime; time is the real clock since start.
using UnityEngine;

public class RealTime : MonoBehaviour
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }

    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }
}
