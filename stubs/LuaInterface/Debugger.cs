// Stand-in for uLua's Debugger: composite-format logging onto UnityEngine.Debug.
public static class Debugger
{
    public static void LogError(string format, params object[] args)
    {
        UnityEngine.Debug.LogError(Format(format, args));
    }

    /// <summary>
    /// Without arguments the text is logged as it is, so braces in a Lua error need no escaping.
    /// </summary>
    static string Format(string format, object[] args)
    {
        return args == null || args.Length == 0 ? format : string.Format(format, args);
    }
}
