/// <summary>
/// Result codes the platform SDK passes to its callbacks. Success is OK (0) for every call
/// except the version check, which answers CheckVersionSucceed; any other value is a failure.
/// </summary>
public enum CalvotorSDKStatusCode
{
	InitSuccess = 0,
	CheckVersionSucceed = 1,
}

public enum LoginCode
{
	OK = 0,
}

public enum LogoutCode
{
	OK = 0,
}

public enum CreateRoleCode
{
	OK = 0,
}

public enum CheckLocalPayCode
{
	OK = 0,
}

public enum PayCode
{
	OK = 0,
}

public enum ShareCode
{
	OK = 0,
}
