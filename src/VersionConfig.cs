using UnityEngine;

/// <summary>
/// The game version as "major.minor.revision", each part 0 to 255, as the version check sends it.
/// </summary>
public class VersionConfig : ScriptableObject
{
	public string Version;
}
