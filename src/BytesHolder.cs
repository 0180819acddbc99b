using UnityEngine;

/// <summary>
/// Main asset of the Lua and table bundles: Info holds the bundle's files in BinaryHelper layout.
/// </summary>
public class BytesHolder : ScriptableObject
{
    public byte[] Info;
}
