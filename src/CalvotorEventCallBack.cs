/*
 * Bridges the native SDK's later callbacks to Unity coroutines by storing each result in static
 * state that coroutines poll once per frame. Init, the version check, alias and role/group
 * selection each keep their own result property. That property is reset to a sentinel before the
 * native call and overwritten by the matching callback, and a Wait coroutine yields until it
 * leaves the sentinel. Other operations go through MethodMap: a caller registers a CalvotorMethod
 * under a name, the named callback stores its code and any decoded key-value pairs through
 * SetCalvotorMethod, and CommonCall waits on that entry and then runs the registered handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;


public class CalvotorEventCallBack 
{
	/// <summary>
	/// Sentinel for "no result yet": the Wait coroutines loop while a stored code equals it, and
	/// any other code ends the wait.
	/// </summary>
	private static readonly int InvalidRetCode = -100;
	/// <summary>
	/// Keyed by the names the callbacks pass to SetCalvotorMethod, such as "Login" or "Pay";
	/// registering a name again replaces its entry.
	/// </summary>
	public static Dictionary<string, CalvotorMethod> MethodMap = new Dictionary<string, CalvotorMethod>();
	public static int InitSDKCode { get; private set; }
	public static bool CheckVersionOK { get; set; }
	public static int SetAliasRetCode { get; private set; }
	public static int SelectRoleAndGroupRetCode { get; private set; }
	public static int PayRetCode { get; private set; }

	// Native code calls these back after the call that took them has returned, so they are kept
	// here instead of being made for each call.
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_initSDKCallBack = InitSDKCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_checkVersionCallBack = CheckVersionCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_setAliasCallBack = SetAliasCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_selectRoleAndGroupCallBack = SelectRoleAndGroupCallBack;

	/// <summary>
	/// Resets every stored result to its not-ready state, then hands the SDK config text to native
	/// code and logs it.
	/// </summary>
	public static void Init()
	{
		InitSDKCode = InvalidRetCode;
		CheckVersionOK = false;
		SetAliasRetCode = InvalidRetCode;
		SelectRoleAndGroupRetCode = InvalidRetCode;
		PayRetCode = InvalidRetCode;

		string sdkConfig = ResMgr.LoadSDKConfig(ResMgr.GetServerConfig().SDKConfig);
		CalvotorDLL.set_config_data(sdkConfig);
		Debug.Log("CalvotorEventCallBack Init Config: " + sdkConfig);
	}

	#region InitSDK
	// 初始化
	public static void InitSDK()
	{
		// Reset first so that WaitForInitSDK waits for this call's callback, not a code left over
		// from an earlier one.
		InitSDKCode = InvalidRetCode;
		CalvotorDLL.init_sdk(m_initSDKCallBack);
	}

	/// <summary>
	/// The code is stored whether it reports success or failure, so WaitForInitSDK ends either way;
	/// callers must check InitSDKCode afterwards.
	/// </summary>
	public static void InitSDKCallBack(int retCode, IntPtr data)
	{
		InitSDKCode = retCode;
		if (retCode == (int)CalvotorSDKStatusCode.InitSuccess)
		{
			Debug.Log("CalvotorEventCallBack InitSDKCallBack: Init Success!");
		}
		else
		{
			Debug.LogError("CalvotorEventCallBack InitSDKCallBack: Init Failed RetCode: " + retCode);
		}
	}

	// 等待初始化
	public static IEnumerator WaitForInitSDK()
	{
		// The loop checks once per frame and has no timeout.
		while (InvalidRetCode == InitSDKCode)
		{
			yield return null;
		}
	}
	#endregion

	#region 版本校验
	// 检查版本
	public static void CheckVersion()
	{
		CheckVersionOK = false;
		// For "1.2.3" the call gets bytes 1, 2 and 3. Fewer than three parts throws
		// IndexOutOfRangeException, a non-numeric part or one above 255 makes byte.Parse throw,
		// and parts beyond the third are ignored.
		string[] versions = ResMgr.GetVersionConfig().Version.Split('.');
		CalvotorDLL.check_version(byte.Parse(versions[0]), byte.Parse(versions[1]), byte.Parse(versions[2]), m_checkVersionCallBack);
	}

	public static void CheckVersionCallBack(int retCode, IntPtr data)
	{
		// Only success sets the flag; on failure it stays false, so WaitForCheckVersion keeps
		// waiting.
		if (retCode == (int)CalvotorSDKStatusCode.CheckVersionSucceed)
		{
			CheckVersionOK = true;
		}
		else
		{
			Debug.LogError("CalvotorEventCallBack CheckVersionCallBack: CheckVersion Failed RetCode: " + retCode);
		}
	}

	// 等待版本校验
	public static IEnumerator WaitForCheckVersion()
	{
		while (false == CheckVersionOK)
		{
			yield return null;
		}
	}
	#endregion

	#region SetAlias
	public static IEnumerator SetAlias(string alias, Action<int> func)
	{
		// Reset before the native call, so the wait ends on this call's result.
		SetAliasRetCode = InvalidRetCode;
		CalvotorDLL.set_alias(alias, m_setAliasCallBack);
		// The wait runs as a nested coroutine on MainGame.Instance, so SetAlias must itself be
		// started as a coroutine.
		yield return MainGame.Instance.StartCoroutine(WaitForSetAlias());
		if (null != func)
		{
			// func receives the raw code, whether it means success or failure.
			func(SetAliasRetCode);
		}
	}

	public static void SetAliasCallBack(int retCode, IntPtr data)
	{
		SetAliasRetCode = retCode;
	}

	// 等待SetAlias
	public static IEnumerator WaitForSetAlias()
	{
		while (InvalidRetCode == SetAliasRetCode)
		{
			yield return null;
		}
	}
	#endregion

	#region SelectRoleAndGroup
	public static IEnumerator SelectRoleAndGroup(uint roleID, int serverID, Action<int, int, int> func)
	{
		// Like SetAlias, the stored result is reset before the native call.
		SelectRoleAndGroupRetCode = InvalidRetCode;
		// The cast wraps negative IDs, for example -1 becomes 4294967295.
		CalvotorDLL.select_role_and_group(roleID, (uint)serverID, m_selectRoleAndGroupCallBack);
		yield return MainGame.Instance.StartCoroutine(WaitForSelectRoleAndGroup());
		if (null != func)
		{
			// roleID and serverID are handed back as given so the handler can tell which selection
			// this result belongs to.
			func(SelectRoleAndGroupRetCode, (int)roleID, serverID);
		}
	}

	public static void SelectRoleAndGroupCallBack(int retCode, IntPtr data)
	{
		SelectRoleAndGroupRetCode = retCode;
	}

	// 等待SelectRoleAndGroup
	public static IEnumerator WaitForSelectRoleAndGroup()
	{
		while (InvalidRetCode == SelectRoleAndGroupRetCode)
		{
			yield return null;
		}
	}
	#endregion

	// 注册方法
	public static void RegisterCalvotorMethod(string methodName, Action<int, Dictionary<string, string>> paramFunc)
	{
		// Removing first lets Add succeed and gives the name a fresh CalvotorMethod whose RetCode
		// is back at its sentinel. Without this, Add would throw on a duplicate name.
		if (true == MethodMap.ContainsKey(methodName))
		{
			MethodMap.Remove(methodName);
		}
		MethodMap.Add(methodName, new CalvotorMethod(methodName, paramFunc));
	}


	// 获取方法
	public static CalvotorMethod GetCalvotorMethod(string methodName)
	{
		// Stays null for names never registered.
		CalvotorMethod method = null;
		MethodMap.TryGetValue(methodName, out method);
		return method;
	}

	// 设置方法
	public static void SetCalvotorMethod(string methodName, int retCode, Dictionary<string, string> paramMap)
	{
		CalvotorMethod method = GetCalvotorMethod(methodName);
		// A callback for an unregistered name is dropped, and a later registration will not see
		// that result.
		if (null != method)
		{
			method.RetCode = retCode;
			method.ParamMap = paramMap;
		}
	}

	// 公共调用方法
	public static IEnumerator CommonCall(string methodName)
	{
		// A registration serves one wait: once a callback has set RetCode, later calls return the
		// stored result at once unless the name is registered again. An unknown name ends the
		// coroutine without calling anything.
		CalvotorMethod method = GetCalvotorMethod(methodName);
		if (null != method)
		{
			yield return MainGame.Instance.StartCoroutine(method.WaitCallBack());
			if (null != method.ParamFunc)
			{
				// The handler receives the code and the map even when the code is not OK; the map
				// may be null.
				method.ParamFunc(method.RetCode, method.ParamMap);
			}
		}
	}

	/// <summary>
	/// The login-style callbacks log a non-OK code but still store it, so a waiting CommonCall is
	/// released on failure too.
	/// </summary>
	public static void CalvotorLoginCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LoginCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack CalvotorLoginCallBack Error: " + retCode);
		}
		SetCalvotorMethod("CalvotorLogin", retCode, null);
	}

	public static void QuickLoginCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LoginCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack QuickLoginCallBack Error: " + retCode);
		}
		SetCalvotorMethod("QuickLogin", retCode, null);
	}

	public static void LoginCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LoginCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack LoginCallBack Error: " + retCode);
		}
		// paramData is read as an array of pointers to KVPair structs ended by a null pointer.
		// Entries are one pointer size apart, so on a 64-bit target entry i is at offset 8*i. With
		// two pairs, offsets 0 and 8 are read and the zero at 16 stops the loop.
		Dictionary<string, string> paramMap = null;
		if (IntPtr.Zero != paramData)
		{
			paramMap = new Dictionary<string, string>();
			for (int i = 0 ;; ++i)
			{
				IntPtr ptr = Marshal.ReadIntPtr(new IntPtr(paramData.ToInt64() + Marshal.SizeOf(typeof(IntPtr)) * i));
				if (IntPtr.Zero == ptr)
				{
					break;
				}
				// PtrToStructure copies the pair into a managed KVPair before its key and value
				// are used.
				KVPair info = (KVPair)Marshal.PtrToStructure(ptr, typeof(KVPair));
				Debug.Log("CalvotorEventCallBack LoginCallBack Param Key: " + info.Key);
				// Add throws ArgumentException if the native list repeats a key.
				paramMap.Add(info.Key, info.Value);
			}
		}
		SetCalvotorMethod("Login", retCode, paramMap);
	}

	public static void AuthLoginCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LoginCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack AuthLoginCallBack Error: " + retCode);
		}
		SetCalvotorMethod("AuthLogin", retCode, null);
	}

	public static void BindLoginCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LoginCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack BindLoginCallBack Error: " + retCode);
		}
		// Decoded the same way as in LoginCallBack.
		Dictionary<string, string> paramMap = null;
		if (IntPtr.Zero != paramData)
		{
			paramMap = new Dictionary<string, string>();
			for (int i = 0 ;; ++i)
			{
				IntPtr ptr = Marshal.ReadIntPtr(new IntPtr(paramData.ToInt64() + Marshal.SizeOf(typeof(IntPtr)) * i));
				if (IntPtr.Zero == ptr)
				{
					break;
				}
				KVPair info = (KVPair)Marshal.PtrToStructure(ptr, typeof(KVPair));
				Debug.Log("CalvotorEventCallBack BindLoginCallBack Param Key: " + info.Key);
				paramMap.Add(info.Key, info.Value);
			}
		}
		SetCalvotorMethod("BindLogin", retCode, paramMap);
	}

	public static void LoginAuthBindCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LoginCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack LoginAuthBindCallBack Error: " + retCode);
		}
		SetCalvotorMethod("LoginAuthBind", retCode, null);
	}

	public static void AuthBindCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LoginCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack AuthBindCallBack Error: " + retCode);
		}
		SetCalvotorMethod("AuthBind", retCode, null);
	}

	public static void LogoutCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LogoutCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack LogoutCallBack Error: " + retCode);
		}
		SetCalvotorMethod("Logout", retCode, null);
	}

	/// <summary>
	/// Only logs a failure and stores nothing, so a CommonCall waiting on "Logout" is not released
	/// by this callback.
	/// </summary>
	public static void LogoutWithoutCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)LogoutCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack LogoutWithoutCallBack Error: " + retCode);
		}
	}
		
	public static void CreateRoleCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)CreateRoleCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack CreateRoleCallBack Error: " + retCode);
		}
		SetCalvotorMethod("CreateRole", retCode, null);
	}
		

	public static void CheckLocalPayCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)CheckLocalPayCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack CheckLocalPayCallBack Error: " + retCode);
		}
		// Same decoding as in LoginCallBack, but both keys and values are logged.
		Dictionary<string, string> paramMap = null;
		if (IntPtr.Zero != paramData)
		{
			paramMap = new Dictionary<string, string>();
			for (int i = 0 ;; ++i)
			{
				IntPtr ptr = Marshal.ReadIntPtr(new IntPtr(paramData.ToInt64() + Marshal.SizeOf(typeof(IntPtr)) * i));
				if (IntPtr.Zero == ptr)
				{
					break;
				}
				KVPair info = (KVPair)Marshal.PtrToStructure(ptr, typeof(KVPair));
				Debug.Log("CalvotorEventCallBack CheckLocalPayCallBack Param Key: " + info.Key + " Value: " + info.Value);
				paramMap.Add(info.Key, info.Value);
			}
		}
		SetCalvotorMethod("CheckLocalPay", retCode, paramMap);
	}

	public static void PayCallBack(int retCode, IntPtr paramData)
	{
		if (retCode != (int)PayCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack PayCallBack Error: " + retCode);
		}
		// Decoded like CheckLocalPayCallBack, with values logged too.
		Dictionary<string, string> paramMap = null;
		if (IntPtr.Zero != paramData)
		{
			paramMap = new Dictionary<string, string>();
			for (int i = 0 ;; ++i)
			{
				IntPtr ptr = Marshal.ReadIntPtr(new IntPtr(paramData.ToInt64() + Marshal.SizeOf(typeof(IntPtr)) * i));
				if (IntPtr.Zero == ptr)
				{
					break;
				}
				KVPair info = (KVPair)Marshal.PtrToStructure(ptr, typeof(KVPair));
				Debug.Log("CalvotorEventCallBack PayCallBack Param Key: " + info.Key + " Value: " + info.Value);
				paramMap.Add(info.Key, info.Value);
			}
		}
		SetCalvotorMethod("Pay", retCode, paramMap);
	}

	public static void ShareCallBack(int retCode, IntPtr paramData)
	{
		// Every code is logged at error level here, OK included, before the check below.
		UnityEngine.Debug.LogError("CalvotorEventCallBack ShareCallBack Error: " + retCode);
		if (retCode != (int)ShareCode.OK)
		{
			Debug.LogError("CalvotorEventCallBack ShareCallBack Error: " + retCode);
		}
		// Same null-terminated KVPair decoding as the other callbacks.
		Dictionary<string, string> paramMap = null;
		if (IntPtr.Zero != paramData)
		{
			paramMap = new Dictionary<string, string>();
			for (int i = 0 ;; ++i)
			{
				IntPtr ptr = Marshal.ReadIntPtr(new IntPtr(paramData.ToInt64() + Marshal.SizeOf(typeof(IntPtr)) * i));
				if (IntPtr.Zero == ptr)
				{
					break;
				}
				KVPair info = (KVPair)Marshal.PtrToStructure(ptr, typeof(KVPair));
				Debug.Log("CalvotorEventCallBack ShareCallBack Param Key: " + info.Key + " Value: " + info.Value);
				paramMap.Add(info.Key, info.Value);
			}
		}
		SetCalvotorMethod("Share", retCode, paramMap);
	}
}
