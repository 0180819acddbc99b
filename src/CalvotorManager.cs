using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using LuaInterface;

/// <summary>
/// The game's side of the platform SDK: sign-in, server groups and roles, billing, analytics,
/// share, alias and notifications. Calls go to the native SDK through CalvotorDLL. A call that
/// answers through a callback registers its CalvotorMethod, makes the native call, then waits in
/// a coroutine on MainGame (CalvotorEventCallBack.CommonCall); the handler of the same name below
/// reacts to the result and hands it on to the function of that name in the current state's Lua
/// table, when the table has one.
/// </summary>
public class CalvotorManager
{
	private static CalvotorManager m_instance = null;

	public static CalvotorManager Instance
	{
		get
		{
			if (null == m_instance)
			{
				m_instance = new CalvotorManager();
			}
			return m_instance;
		}
	}

	// Names the SDK takes for languages, sign-in providers, pay channels and analytics SDKs.
	public readonly string LanguageSimplifiedChinese = "zh_CN";
	public readonly string LanguageTraditionalChinese = "zh_TW";
	public readonly string LanguageEnglish = "en";
	public readonly string AuthFaceBook = "facebook";
	public readonly string AuthDrataZo = "dratazo";
	public readonly string AuthDeviceID = "deviceid";
	public readonly string PayGooglePlay = "googleplay";
	public readonly string PayFortumo = "fortumo";
	public readonly string PayMOLPoints = "molpoints";
	public readonly string AnalyticsFaceBook = "facebook";
	public readonly string AnalyticsAppsFlyer = "appsflyer";

	public GameRole RoleInfo; // 当前角色
	public GameVersion CurrentVersion; // 当前版本信息
	public bool ExsitDeviceAccount; // 本机已有设备账号
	public string CurrentLanguage;
	public string CurrentAuth;
	public string CurrentPayChannel;

	public string Account { get; private set; }
	public string Password { get; private set; }

	/// <summary>
	/// Native code may call a callback until the call it was passed to has answered, so each
	/// delegate handed to CalvotorDLL is kept here instead of being made for the call.
	/// </summary>
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_calvotorLoginCallBack = CalvotorEventCallBack.CalvotorLoginCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_quickLoginCallBack = CalvotorEventCallBack.QuickLoginCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_loginCallBack = CalvotorEventCallBack.LoginCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_bindLoginCallBack = CalvotorEventCallBack.BindLoginCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_authLoginCallBack = CalvotorEventCallBack.AuthLoginCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_loginAuthBindCallBack = CalvotorEventCallBack.LoginAuthBindCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_authBindCallBack = CalvotorEventCallBack.AuthBindCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_logoutCallBack = CalvotorEventCallBack.LogoutCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_logoutWithoutCallBack = CalvotorEventCallBack.LogoutWithoutCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_createRoleCallBack = CalvotorEventCallBack.CreateRoleCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_checkLocalPayCallBack = CalvotorEventCallBack.CheckLocalPayCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_payCallBack = CalvotorEventCallBack.PayCallBack;
	private static readonly CalvotorDLL.CalvotorSDK_CallBack m_shareCallBack = CalvotorEventCallBack.ShareCallBack;

	private List<GameGroup> m_groups = new List<GameGroup>();
	private List<GameRole> m_roles = new List<GameRole>();
	private Dictionary<uint, Dictionary<string, string>> m_roleFeatures = new Dictionary<uint, Dictionary<string, string>>();
	private GameGroup m_chooseGroup; // ID 0: none chosen (the SDK's group ids start at 1)
	private bool m_isInstalled = false;
	private bool m_isPaymentBroadcast = false;

	public CalvotorManager()
	{
		CurrentLanguage = LanguageEnglish;
		CurrentAuth = AuthDeviceID;
		CurrentPayChannel = PayGooglePlay;
		LoadData();
	}

	#region 安装与激活
	// 首次启动上报安装
	public void InstallApp()
	{
		if (m_isInstalled)
		{
			return;
		}
		AnalyticsLogEvent(AnalyticsFaceBook, "install");
		AnalyticsLogEvent(AnalyticsAppsFlyer, "install");
		m_isInstalled = true;
		SaveData();
	}

	// 每次启动上报激活
	public void ActiveApp()
	{
		AnalyticsLogEvent(AnalyticsFaceBook, "active");
		AnalyticsLogEvent(AnalyticsAppsFlyer, "active");
	}

	/// <summary>
	/// From now on each successful payment is also reported to every analytics SDK
	/// (PurchaseSucceeded).
	/// </summary>
	public void EnablePaymentBroadcast()
	{
		m_isPaymentBroadcast = true;
	}
	#endregion

	#region 本地数据
	private static string SaveDataPath
	{
		get { return Application.persistentDataPath + "/calvotor.txt"; }
	}

	/// <summary>
	/// Reads the saved sign-in, device-account, language, provider and pay-channel settings
	/// ("key=value" lines); a missing file leaves the current values.
	/// </summary>
	public void LoadData()
	{
		if (!File.Exists(SaveDataPath))
		{
			return;
		}
		foreach (string line in File.ReadAllLines(SaveDataPath))
		{
			int index = line.IndexOf('=');
			if (-1 == index)
			{
				continue;
			}
			string value = line.Substring(index + 1);
			switch (line.Substring(0, index))
			{
			case "Account":
				Account = value;
				break;
			case "Password":
				Password = value;
				break;
			case "ExsitDeviceAccount":
				ExsitDeviceAccount = "1" == value;
				break;
			case "Language":
				CurrentLanguage = value;
				break;
			case "Auth":
				CurrentAuth = value;
				break;
			case "PayChannel":
				CurrentPayChannel = value;
				break;
			case "Installed":
				m_isInstalled = "1" == value;
				break;
			}
		}
	}

	public void SaveData()
	{
		File.WriteAllText(SaveDataPath, MakeInfo(
			"Account", Account,
			"Password", Password,
			"ExsitDeviceAccount", ExsitDeviceAccount ? "1" : "0",
			"Language", CurrentLanguage,
			"Auth", CurrentAuth,
			"PayChannel", CurrentPayChannel,
			"Installed", m_isInstalled ? "1" : "0"));
	}
	#endregion

	#region 初始化与版本
	/// <summary>
	/// Runs once the SDK is up and the version checked: keeps the saved language when the SDK
	/// offers it (else the SDK's first language), passes language, provider and pay channel on,
	/// and reads the server groups.
	/// </summary>
	public void Init()
	{
		List<string> languages = new List<string>();
		foreach (IntPtr ptr in ReadPointers(CalvotorDLL.get_all_langs()))
		{
			languages.Add(Marshal.PtrToStringAnsi(ptr));
		}
		if (!languages.Contains(CurrentLanguage) && languages.Count > 0)
		{
			CurrentLanguage = languages[0];
		}
		int retCode = CalvotorDLL.select_lang(CurrentLanguage);
		if (0 != retCode)
		{
			Debug.LogError("CalvotorManager Init select_lang " + CurrentLanguage + " Error: " + retCode);
		}
		CalvotorDLL.set_oAuth_type(CurrentAuth);
		SetPayChannel(CurrentPayChannel);
		GetServerGroupData();
	}

	// 读取版本信息, 返回版本状态
	public GameVersionStatus InitGameVersion()
	{
		CurrentVersion = ReadGameVersion();
		return CurrentVersion.Status;
	}

	// 资源更新地址
	public string GetResUpdateURL()
	{
		return ReadGameVersion().UpdateURL;
	}

	// 公告, 取当前语言的部分
	public string GetSystemBulletin()
	{
		return ParseMultiLanguage(CurrentVersion.Notice);
	}

	/// <summary>
	/// Picks the current language's part of a text made of "language:text" parts joined by '|'
	/// (English when the current language has none); other text comes back as it is.
	/// </summary>
	public string ParseMultiLanguage(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		string english = null;
		foreach (string part in text.Split('|'))
		{
			int index = part.IndexOf(':');
			if (-1 == index)
			{
				continue;
			}
			string language = part.Substring(0, index);
			if (language == CurrentLanguage)
			{
				return part.Substring(index + 1);
			}
			if (language == LanguageEnglish)
			{
				english = part.Substring(index + 1);
			}
		}
		return null != english ? english : text;
	}

	private static GameVersion ReadGameVersion()
	{
		IntPtr ptr = CalvotorDLL.get_game_version();
		if (IntPtr.Zero == ptr)
		{
			return new GameVersion();
		}
		return (GameVersion)Marshal.PtrToStructure(ptr, typeof(GameVersion));
	}
	#endregion

	#region 设备信息
	public string GetPlatform()
	{
		return Application.platform.ToString();
	}

	public string GetOperatingSystem()
	{
		return SystemInfo.operatingSystem;
	}

	public string GetDeviceModel()
	{
		return SystemInfo.deviceModel;
	}

	public int GetScreenHeight()
	{
		return Screen.height;
	}

	public int GetScreenWidth()
	{
		return Screen.width;
	}
	#endregion

	#region 注册与登录
	// 注册账号, 立即返回结果
	public int CalvotorRegister(string account, string password)
	{
		int retCode = CalvotorDLL.CalvotorRegister(account, password);
		if ((int)LoginCode.OK == retCode)
		{
			Account = account;
			Password = password;
		}
		else
		{
			Debug.LogError("CalvotorManager CalvotorRegister Error: " + retCode);
		}
		return retCode;
	}

	/// <summary>
	/// Returns the SDK's immediate answer; the result also arrives at CalvotorLoginCallBack.
	/// </summary>
	public int CalvotorLogin(string account, string password)
	{
		CalvotorEventCallBack.RegisterCalvotorMethod("CalvotorLogin", CalvotorLoginCallBack);
		int retCode = CalvotorDLL.CalvotorLoginAsync(account, password, m_calvotorLoginCallBack);
		if ((int)LoginCode.OK == retCode)
		{
			Account = account;
			Password = password;
		}
		WaitCallBack("CalvotorLogin");
		return retCode;
	}

	// 设备账号登录
	public void QuickLogin()
	{
		CalvotorEventCallBack.RegisterCalvotorMethod("QuickLogin", QuickLoginCallBack);
		int retCode = CalvotorDLL.QuickLoginAsync(m_quickLoginCallBack);
		if ((int)LoginCode.OK != retCode)
		{
			Debug.LogError("CalvotorManager QuickLogin Error: " + retCode);
		}
		WaitCallBack("QuickLogin");
	}

	// Facebook登录
	public void FBLogin()
	{
		CurrentAuth = AuthFaceBook;
		CalvotorDLL.set_oAuth_type(CurrentAuth);
		CalvotorEventCallBack.RegisterCalvotorMethod("Login", LoginCallBack);
		CalvotorDLL.login(m_loginCallBack);
		WaitCallBack("Login");
	}

	// 通过第三方平台登录, 首次登录时建立并绑定账号
	public void AuthBindLogin(string auth)
	{
		CurrentAuth = auth;
		CalvotorDLL.set_oAuth_type(CurrentAuth);
		CalvotorEventCallBack.RegisterCalvotorMethod("BindLogin", BindLoginCallBack);
		CalvotorDLL.login(m_bindLoginCallBack);
		WaitCallBack("BindLogin");
	}

	// 登录已绑定当前第三方平台的账号
	public void AuthLogin()
	{
		CalvotorDLL.set_oAuth_type(CurrentAuth);
		CalvotorEventCallBack.RegisterCalvotorMethod("AuthLogin", AuthLoginCallBack);
		CalvotorDLL.OAuthLoginAsync(m_authLoginCallBack);
		WaitCallBack("AuthLogin");
	}

	// 设备账号登录后绑定当前第三方平台
	public void LoginAuthBind()
	{
		CalvotorDLL.set_oAuth_type(CurrentAuth);
		CalvotorEventCallBack.RegisterCalvotorMethod("LoginAuthBind", LoginAuthBindCallBack);
		int retCode = CalvotorDLL.QuickLogin();
		if ((int)LoginCode.OK == retCode)
		{
			CalvotorDLL.OAuthBindAsync(m_loginAuthBindCallBack);
		}
		else
		{
			CalvotorEventCallBack.LoginAuthBindCallBack(retCode, IntPtr.Zero);
		}
		WaitCallBack("LoginAuthBind");
	}

	// 当前账号绑定当前第三方平台
	public void AuthBind()
	{
		CalvotorDLL.set_oAuth_type(CurrentAuth);
		CalvotorEventCallBack.RegisterCalvotorMethod("AuthBind", AuthBindCallBack);
		CalvotorDLL.OAuthBindAsync(m_authBindCallBack);
		WaitCallBack("AuthBind");
	}

	public void Logout()
	{
		CalvotorEventCallBack.RegisterCalvotorMethod("Logout", LogoutCallBack);
		CalvotorDLL.logout(m_logoutCallBack);
		WaitCallBack("Logout");
	}

	// 登出, 不等待结果
	public void LogoutWithoutCB()
	{
		CalvotorDLL.logout(m_logoutWithoutCallBack);
		ClearLoginData();
	}

	public void CalvotorLoginCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		OnLoginResult("CalvotorLoginCallBack", retCode, paramMap);
	}

	public void QuickLoginCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		if ((int)LoginCode.OK == retCode)
		{
			ExsitDeviceAccount = true;
		}
		OnLoginResult("QuickLoginCallBack", retCode, paramMap);
	}

	public void LoginCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		OnLoginResult("LoginCallBack", retCode, paramMap);
	}

	public void BindLoginCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		OnLoginResult("BindLoginCallBack", retCode, paramMap);
	}

	public void AuthLoginCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		OnLoginResult("AuthLoginCallBack", retCode, paramMap);
	}

	public void LoginAuthBindCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		OnLoginResult("LoginAuthBindCallBack", retCode, paramMap);
	}

	public void AuthBindCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		CallLua("AuthBindCallBack", retCode, paramMap);
	}

	public void LogoutCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		if ((int)LogoutCode.OK == retCode)
		{
			ClearLoginData();
		}
		CallLua("LogoutCallBack", retCode, paramMap);
	}

	/// <summary>
	/// After any successful sign-in: reads the server groups and the account's roles, chooses the
	/// default group and saves the sign-in.
	/// </summary>
	public void LoginSuccessCallBack()
	{
		GetServerGroupData();
		GetGameRoleData();
		if (m_groups.Count > 0)
		{
			ChooseServerGroup(GetDefaultServerGroup());
		}
		SaveData();
	}

	public int GetUserID()
	{
		return (int)CalvotorDLL.user_id();
	}

	public int GetUserToken()
	{
		return (int)CalvotorDLL.user_token();
	}

	private void OnLoginResult(string funcName, int retCode, Dictionary<string, string> paramMap)
	{
		if ((int)LoginCode.OK == retCode)
		{
			LoginSuccessCallBack();
		}
		CallLua(funcName, retCode, paramMap);
	}

	private void ClearLoginData()
	{
		m_roles.Clear();
		m_roleFeatures.Clear();
		RoleInfo = new GameRole();
		m_chooseGroup = new GameGroup();
	}
	#endregion

	#region 服务器分组
	public void GetServerGroupData()
	{
		m_groups.Clear();
		foreach (IntPtr ptr in ReadPointers(CalvotorDLL.get_all_groups()))
		{
			m_groups.Add((GameGroup)Marshal.PtrToStructure(ptr, typeof(GameGroup)));
		}
	}

	public int GetServerCount()
	{
		return m_groups.Count;
	}

	public GameGroup[] GetServerArray()
	{
		return m_groups.ToArray();
	}

	// 分组状态(GameGroupStatus), 未知分组为GROUP_UNKNOWN
	public int GetServerStatus(int groupID)
	{
		foreach (GameGroup group in m_groups)
		{
			if (group.ID == (uint)groupID)
			{
				return (int)group.Status;
			}
		}
		return (int)GameGroupStatus.GROUP_UNKNOWN;
	}

	// 推荐分组, 没有推荐时取第一个, 没有分组时为0
	public int GetDefaultServerGroup()
	{
		foreach (GameGroup group in m_groups)
		{
			if (0 != group.IsRecommend)
			{
				return (int)group.ID;
			}
		}
		return m_groups.Count > 0 ? (int)m_groups[0].ID : 0;
	}

	public void ChooseServerGroup(int groupID)
	{
		foreach (GameGroup group in m_groups)
		{
			if (group.ID == (uint)groupID)
			{
				m_chooseGroup = group;
				return;
			}
		}
		Debug.LogError("CalvotorManager ChooseServerGroup: no server group " + groupID);
	}

	public GameGroup GetChooseServerGroup()
	{
		return m_chooseGroup;
	}
	#endregion

	#region 角色
	/// <summary>
	/// Reads the signed-in account's roles, each with its features, which are kept apart because
	/// the native memory behind FeaturesPtr lasts only until the SDK's next call.
	/// </summary>
	public void GetGameRoleData()
	{
		m_roles.Clear();
		m_roleFeatures.Clear();
		foreach (IntPtr ptr in ReadPointers(CalvotorDLL.get_all_roles()))
		{
			GameRole role = (GameRole)Marshal.PtrToStructure(ptr, typeof(GameRole));
			m_roles.Add(role);
			m_roleFeatures[role.ID] = ReadPairs(role.FeaturesPtr);
		}
	}

	public int GetRoleCount()
	{
		return m_roles.Count;
	}

	public GameRole[] GetRoleArray()
	{
		return m_roles.ToArray();
	}

	// 角色特性, 没有时为空串
	public string GetGameRoleFeatures(int roleID, string key)
	{
		Dictionary<string, string> features = null;
		string value = null;
		if (m_roleFeatures.TryGetValue((uint)roleID, out features) && features.TryGetValue(key, out value))
		{
			return value;
		}
		return string.Empty;
	}

	// The Update* methods change the roles read from the SDK here, until they are read again.
	public void UpdateRoleName(int roleID, string name)
	{
		int index = FindRole(roleID);
		if (-1 != index)
		{
			GameRole role = m_roles[index];
			role.Name = name;
			SetRole(index, role);
		}
	}

	public void UpdateRoleLevel(int roleID, int level)
	{
		int index = FindRole(roleID);
		if (-1 != index)
		{
			GameRole role = m_roles[index];
			role.Level = (uint)level;
			SetRole(index, role);
		}
	}

	public void UpdateRoleVip(int roleID, int vip)
	{
		int index = FindRole(roleID);
		if (-1 != index)
		{
			GameRole role = m_roles[index];
			role.VIP = (uint)vip;
			SetRole(index, role);
		}
	}

	public void UpdateRoleFeatures(int roleID, string key, string value)
	{
		Dictionary<string, string> features = null;
		if (!m_roleFeatures.TryGetValue((uint)roleID, out features))
		{
			features = new Dictionary<string, string>();
			m_roleFeatures.Add((uint)roleID, features);
		}
		features[key] = value;
	}

	/// <summary>
	/// Creates a role in the chosen server group; false (and no call) when the name is empty or
	/// no group is chosen. The result arrives at CreateRoleCallBack.
	/// </summary>
	public bool CreateRole(string name)
	{
		if (string.IsNullOrEmpty(name) || 0 == m_chooseGroup.ID)
		{
			return false;
		}
		CalvotorEventCallBack.RegisterCalvotorMethod("CreateRole", CreateRoleCallBack);
		CalvotorDLL.create_role(name, 0, string.Empty, m_chooseGroup.ID, m_createRoleCallBack);
		WaitCallBack("CreateRole");
		return true;
	}

	public void CreateRoleCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		if ((int)CreateRoleCode.OK == retCode)
		{
			GetGameRoleData();
		}
		CallLua("CreateRoleCallBack", retCode, paramMap);
	}

	// 以RoleInfo和所选分组进入游戏
	public void SelectRoleAndGroup()
	{
		MainGame.Instance.StartCoroutine(CalvotorEventCallBack.SelectRoleAndGroup(RoleInfo.ID, (int)m_chooseGroup.ID, SelectRoleAndGroupCallBack));
	}

	/// <summary>
	/// Takes the role and group the SDK now holds as selected; after a failed selection that is
	/// still the earlier one.
	/// </summary>
	public void SelectRoleAndGroupCallBack(int retCode, int roleID, int serverID)
	{
		IntPtr role = CalvotorDLL.get_selected_role();
		if (IntPtr.Zero != role)
		{
			RoleInfo = (GameRole)Marshal.PtrToStructure(role, typeof(GameRole));
		}
		IntPtr group = CalvotorDLL.get_selected_group();
		if (IntPtr.Zero != group)
		{
			m_chooseGroup = (GameGroup)Marshal.PtrToStructure(group, typeof(GameGroup));
		}
		CallLua("SelectRoleAndGroupCallBack", retCode, roleID, serverID);
	}

	private int FindRole(int roleID)
	{
		return m_roles.FindIndex(role => role.ID == (uint)roleID);
	}

	private void SetRole(int index, GameRole role)
	{
		m_roles[index] = role;
		if (RoleInfo.ID == role.ID)
		{
			RoleInfo = role;
		}
	}
	#endregion

	#region 支付
	public void CheckLocalPay()
	{
		CalvotorEventCallBack.RegisterCalvotorMethod("CheckLocalPay", CheckLocalPayCallBack);
		CalvotorDLL.check_isEnable_localPay(m_checkLocalPayCallBack);
		WaitCallBack("CheckLocalPay");
	}

	public void CheckLocalPayCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		CallLua("CheckLocalPayCallBack", retCode, paramMap);
	}

	public void SetPayChannel(string payChannel)
	{
		CurrentPayChannel = payChannel;
		CalvotorDLL.set_pay_channel(payChannel);
	}

	public int GetGameProductCount()
	{
		return ReadPointers(CalvotorDLL.get_all_products()).Count;
	}

	public GameProduct[] GetGameProductList()
	{
		List<GameProduct> products = new List<GameProduct>();
		foreach (IntPtr ptr in ReadPointers(CalvotorDLL.get_all_products()))
		{
			products.Add((GameProduct)Marshal.PtrToStructure(ptr, typeof(GameProduct)));
		}
		return products.ToArray();
	}

	// 购买商品, 结果在PayCallBack
	public void BuyItem(string productID)
	{
		CalvotorEventCallBack.RegisterCalvotorMethod("Pay", PayCallBack);
		string cpExt = MakeInfo("role_id", RoleInfo.ID.ToString(), "group_id", m_chooseGroup.ID.ToString());
		CalvotorDLL.pay(productID, cpExt, m_payCallBack);
		WaitCallBack("Pay");
	}

	public void PayCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		if ((int)PayCode.OK == retCode && m_isPaymentBroadcast && null != paramMap)
		{
			PurchaseSucceeded(GetParam(paramMap, "product_id"), GetParam(paramMap, "currency"), GetParam(paramMap, "amount"));
		}
		CallLua("PayCallBack", retCode, paramMap);
	}

	// 向各统计平台上报购买
	public void PurchaseSucceeded(string productID, string currency, string amount)
	{
		string info = MakeInfo("product_id", productID, "currency", currency, "amount", amount);
		AnalyticsLogEvent(AnalyticsFaceBook, "purchase", info);
		AnalyticsLogEvent(AnalyticsAppsFlyer, "purchase", info);
	}
	#endregion

	#region 统计, 分享, 推送
	public void AnalyticsLogEvent(string sdkName, string eventID)
	{
		CalvotorDLL.set_analytics_sdk(sdkName);
		CalvotorDLL.log_event(eventID);
	}

	// info: "key=value" lines
	public void AnalyticsLogEvent(string sdkName, string eventID, string info)
	{
		CalvotorDLL.set_analytics_sdk(sdkName);
		CalvotorDLL.log_event_with_params(eventID, info);
	}

	public void Share(string sdkName, string title, string content, string imageURL, string linkURL)
	{
		CalvotorDLL.set_share_sdk(sdkName);
		CalvotorEventCallBack.RegisterCalvotorMethod("Share", ShareCallBack);
		CalvotorDLL.share(MakeInfo("title", title, "content", content, "image", imageURL, "link", linkURL), m_shareCallBack);
		WaitCallBack("Share");
	}

	public void ShareCallBack(int retCode, Dictionary<string, string> paramMap)
	{
		CallLua("ShareCallBack", retCode, paramMap);
	}

	public void SetAlias(string alias)
	{
		MainGame.Instance.StartCoroutine(CalvotorEventCallBack.SetAlias(alias, SetAliasCallBack));
	}

	public void SetAliasCallBack(int retCode)
	{
		CallLua("SetAliasCallBack", retCode);
	}

	// 本地推送; 同一notifyID的推送替换前一个
	public void AddNotify(string notifyID, string title, string content, string fireTime, string repeat)
	{
		CalvotorDLL.add_notify(MakeInfo("id", notifyID, "title", title, "content", content, "time", fireTime, "repeat", repeat));
	}

	public void ClearNotify(int notifyID)
	{
		CalvotorDLL.clear_notify(notifyID);
	}

	public void ClearAllNotify()
	{
		CalvotorDLL.clear_all_notify();
	}
	#endregion

	#region 应用事件
	public void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			SaveData();
		}
	}

	// Results arrive through the CalvotorEventCallBack waits, so nothing is polled per step.
	public void OnFixedUpdate()
	{
	}

	public void OnApplicationQuit()
	{
		SaveData();
	}
	#endregion

	private static void WaitCallBack(string methodName)
	{
		MainGame.Instance.StartCoroutine(CalvotorEventCallBack.CommonCall(methodName));
	}

	/// <summary>
	/// Calls funcName(stateTable, args...) in the current state's Lua table when it has that
	/// function.
	/// </summary>
	private static void CallLua(string funcName, params object[] args)
	{
		State state = MainGame.Instance.CurrentState;
		if (null == state || null == state.LuaObj)
		{
			return;
		}
		LuaFunction func = state.LuaObj.rawgetFunction(funcName) as LuaFunction;
		if (null == func)
		{
			return;
		}
		object[] callArgs = new object[args.Length + 1];
		callArgs[0] = state.LuaObj;
		args.CopyTo(callArgs, 1);
		func.Call(callArgs);
		func.Release();
	}

	/// <summary>
	/// The entries of a native array of pointers ended by a null entry (none for a null array).
	/// </summary>
	private static List<IntPtr> ReadPointers(IntPtr array)
	{
		List<IntPtr> ptrs = new List<IntPtr>();
		if (IntPtr.Zero == array)
		{
			return ptrs;
		}
		for (int i = 0 ;; ++i)
		{
			IntPtr ptr = Marshal.ReadIntPtr(array, IntPtr.Size * i);
			if (IntPtr.Zero == ptr)
			{
				break;
			}
			ptrs.Add(ptr);
		}
		return ptrs;
	}

	// 键值对数组, 重复的键取最后一个
	private static Dictionary<string, string> ReadPairs(IntPtr array)
	{
		Dictionary<string, string> pairs = new Dictionary<string, string>();
		foreach (IntPtr ptr in ReadPointers(array))
		{
			KVPair pair = (KVPair)Marshal.PtrToStructure(ptr, typeof(KVPair));
			pairs[pair.Key] = pair.Value;
		}
		return pairs;
	}

	private static string GetParam(Dictionary<string, string> paramMap, string key)
	{
		string value = null;
		return paramMap.TryGetValue(key, out value) ? value : string.Empty;
	}

	/// <summary>
	/// "key=value" lines from key, value, key, value...; line breaks inside a value become spaces.
	/// </summary>
	private static string MakeInfo(params string[] keyValues)
	{
		StringBuilder info = new StringBuilder();
		for (int i = 0; i + 1 < keyValues.Length; i += 2)
		{
			string value = null != keyValues[i + 1] ? keyValues[i + 1] : string.Empty;
			info.Append(keyValues[i]).Append('=').Append(value.Replace('\r', ' ').Replace('\n', ' ')).Append('\n');
		}
		return info.ToString();
	}
}
