using UnityEngine;

/// <summary>
/// Settings asset loaded from Resources/ServerConfig; SDKConfig names the text asset whose
/// contents are handed to the platform SDK before it starts.
/// </summary>
public class ServerConfig : ScriptableObject
{
	public string SDKConfig;
}
