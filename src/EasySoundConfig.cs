using UnityEngine;

/// <summary>
/// Shared sound settings that scripts read and change: how far a sound may be from the listener
/// before it is fully panned, how 3D sounds fade with distance, the sound effect volume, and the
/// settings of the energy and free-lottery notifications. They are static, so every instance sees
/// the same values.
/// </summary>
public class EasySoundConfig
{
    public static float MAX_PAN_DISTANCE = 10f;
    public static AudioRolloffMode ROLLOF_FMODE = AudioRolloffMode.Linear;
    public static float soundVolume = 1f;
    public static float pushGetEnergy = 1f;
    public static float pushFullEnergy = 1f;
    public static float pushFreeRMBLottery = 1f;
}
