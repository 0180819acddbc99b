/*
 * Exposes the CalvotorManager class to Lua scripts through LuaInterface. Register builds two
 * tables, one of method handlers and one of property accessors, and passes them to
 * LuaScriptMgr.RegisterLib under the global name CalvotorManager. Each handler is a static
 * callback that Lua calls with the state pointer: it checks how many values are on the stack,
 * takes the target object from slot 1 and any further arguments from slots 2 onward, calls the
 * matching member, and returns the count of values it pushed. Property setters take the new value
 * from slot 3. The only state kept here is the static classType field, so any required call order
 * comes from CalvotorManager itself.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Lua binding for CalvotorManager. Each handler reads its arguments from the Lua stack, calls the
/// matching member, and returns how many results it pushed back to Lua.
/// </summary>
public class CalvotorManagerWrap
{
	/// <summary>
	/// Set once, when the wrapper class is first used. GetClassType pushes this Type object, so
	/// scripts can reach the .NET type without holding an instance.
	/// </summary>
	static Type classType = typeof(CalvotorManager);

	/// <summary>
	/// Builds the CalvotorManager table in the Lua state. Lua can only reach a name if it is listed
	/// in regs or fields, so a member added to CalvotorManager must also be added here.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Maps each Lua-visible name to its handler. "New" is the constructor and "GetClassType"
		// returns the .NET type; neither is a CalvotorManager member.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("InstallApp", InstallApp),
			new LuaMethod("ActiveApp", ActiveApp),
			new LuaMethod("EnablePaymentBroadcast", EnablePaymentBroadcast),
			new LuaMethod("LoadData", LoadData),
			new LuaMethod("SaveData", SaveData),
			new LuaMethod("Init", Init),
			new LuaMethod("InitGameVersion", InitGameVersion),
			new LuaMethod("CalvotorRegister", CalvotorRegister),
			new LuaMethod("CalvotorLogin", CalvotorLogin),
			new LuaMethod("QuickLogin", QuickLogin),
			new LuaMethod("FBLogin", FBLogin),
			new LuaMethod("AuthBindLogin", AuthBindLogin),
			new LuaMethod("AuthLogin", AuthLogin),
			new LuaMethod("LoginAuthBind", LoginAuthBind),
			new LuaMethod("AuthBind", AuthBind),
			new LuaMethod("Logout", Logout),
			new LuaMethod("LogoutWithoutCB", LogoutWithoutCB),
			new LuaMethod("CalvotorLoginCallBack", CalvotorLoginCallBack),
			new LuaMethod("QuickLoginCallBack", QuickLoginCallBack),
			new LuaMethod("LoginCallBack", LoginCallBack),
			new LuaMethod("BindLoginCallBack", BindLoginCallBack),
			new LuaMethod("AuthLoginCallBack", AuthLoginCallBack),
			new LuaMethod("LoginAuthBindCallBack", LoginAuthBindCallBack),
			new LuaMethod("AuthBindCallBack", AuthBindCallBack),
			new LuaMethod("LogoutCallBack", LogoutCallBack),
			new LuaMethod("GetResUpdateURL", GetResUpdateURL),
			new LuaMethod("GetPlatform", GetPlatform),
			new LuaMethod("GetOperatingSystem", GetOperatingSystem),
			new LuaMethod("GetDeviceModel", GetDeviceModel),
			new LuaMethod("GetScreenHeight", GetScreenHeight),
			new LuaMethod("GetScreenWidth", GetScreenWidth),
			new LuaMethod("GetSystemBulletin", GetSystemBulletin),
			new LuaMethod("GetUserID", GetUserID),
			new LuaMethod("GetUserToken", GetUserToken),
			new LuaMethod("GetChooseServerGroup", GetChooseServerGroup),
			new LuaMethod("LoginSuccessCallBack", LoginSuccessCallBack),
			new LuaMethod("GetServerGroupData", GetServerGroupData),
			new LuaMethod("GetGameRoleData", GetGameRoleData),
			new LuaMethod("GetRoleCount", GetRoleCount),
			new LuaMethod("GetRoleArray", GetRoleArray),
			new LuaMethod("GetServerCount", GetServerCount),
			new LuaMethod("GetServerArray", GetServerArray),
			new LuaMethod("GetServerStatus", GetServerStatus),
			new LuaMethod("GetDefaultServerGroup", GetDefaultServerGroup),
			new LuaMethod("GetGameRoleFeatures", GetGameRoleFeatures),
			new LuaMethod("UpdateRoleName", UpdateRoleName),
			new LuaMethod("UpdateRoleLevel", UpdateRoleLevel),
			new LuaMethod("UpdateRoleVip", UpdateRoleVip),
			new LuaMethod("UpdateRoleFeatures", UpdateRoleFeatures),
			new LuaMethod("ChooseServerGroup", ChooseServerGroup),
			new LuaMethod("SelectRoleAndGroup", SelectRoleAndGroup),
			new LuaMethod("SelectRoleAndGroupCallBack", SelectRoleAndGroupCallBack),
			new LuaMethod("CreateRole", CreateRole),
			new LuaMethod("CreateRoleCallBack", CreateRoleCallBack),
			new LuaMethod("CheckLocalPay", CheckLocalPay),
			new LuaMethod("CheckLocalPayCallBack", CheckLocalPayCallBack),
			new LuaMethod("SetPayChannel", SetPayChannel),
			new LuaMethod("GetGameProductCount", GetGameProductCount),
			new LuaMethod("GetGameProductList", GetGameProductList),
			new LuaMethod("BuyItem", BuyItem),
			new LuaMethod("PayCallBack", PayCallBack),
			new LuaMethod("PurchaseSucceeded", PurchaseSucceeded),
			new LuaMethod("ParseMultiLanguage", ParseMultiLanguage),
			new LuaMethod("OnApplicationPause", OnApplicationPause),
			new LuaMethod("OnFixedUpdate", OnFixedUpdate),
			new LuaMethod("OnApplicationQuit", OnApplicationQuit),
			new LuaMethod("AnalyticsLogEvent", AnalyticsLogEvent),
			new LuaMethod("Share", Share),
			new LuaMethod("ShareCallBack", ShareCallBack),
			new LuaMethod("SetAlias", SetAlias),
			new LuaMethod("SetAliasCallBack", SetAliasCallBack),
			new LuaMethod("AddNotify", AddNotify),
			new LuaMethod("ClearNotify", ClearNotify),
			new LuaMethod("ClearAllNotify", ClearAllNotify),
			new LuaMethod("New", _CreateCalvotorManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a Lua name with a getter and an optional setter. A null setter makes
		// the name read-only from Lua. Of the twenty entries, the first six (RoleInfo through
		// CurrentPayChannel) can be assigned, and the other fourteen can only be read. A new
		// writable property therefore needs both a get_ and a set_ handler listed here.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("RoleInfo", get_RoleInfo, set_RoleInfo),
			new LuaField("CurrentVersion", get_CurrentVersion, set_CurrentVersion),
			new LuaField("ExsitDeviceAccount", get_ExsitDeviceAccount, set_ExsitDeviceAccount),
			new LuaField("CurrentLanguage", get_CurrentLanguage, set_CurrentLanguage),
			new LuaField("CurrentAuth", get_CurrentAuth, set_CurrentAuth),
			new LuaField("CurrentPayChannel", get_CurrentPayChannel, set_CurrentPayChannel),
			new LuaField("LanguageSimplifiedChinese", get_LanguageSimplifiedChinese, null),
			new LuaField("LanguageTraditionalChinese", get_LanguageTraditionalChinese, null),
			new LuaField("LanguageEnglish", get_LanguageEnglish, null),
			new LuaField("AuthFaceBook", get_AuthFaceBook, null),
			new LuaField("AuthDrataZo", get_AuthDrataZo, null),
			new LuaField("AuthDeviceID", get_AuthDeviceID, null),
			new LuaField("PayGooglePlay", get_PayGooglePlay, null),
			new LuaField("PayFortumo", get_PayFortumo, null),
			new LuaField("PayMOLPoints", get_PayMOLPoints, null),
			new LuaField("AnalyticsFaceBook", get_AnalyticsFaceBook, null),
			new LuaField("AnalyticsAppsFlyer", get_AnalyticsAppsFlyer, null),
			new LuaField("Instance", get_Instance, null),
			new LuaField("Account", get_Account, null),
			new LuaField("Password", get_Password, null),
		};

		// The string is the name scripts use, as in CalvotorManager.Instance, so renaming it
		// breaks every script that uses the old name. Both tables, the CalvotorManager type and
		// System.Object as the parent type are passed in one call, so the method and field tables
		// must be fully built before this line runs.
		LuaScriptMgr.RegisterLib(L, "CalvotorManager", typeof(CalvotorManager), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// Every handler carries this attribute and is static. The attribute lets native Lua call a
	/// managed method when the code is compiled ahead of time, which is why handlers cannot be
	/// instance methods or lambdas.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCalvotorManager(IntPtr L)
	{
		// lua_gettop returns the number of values on the stack, which for a called function is the
		// number of arguments Lua passed. For CalvotorManager.New() that is 0.
		int count = LuaDLL.lua_gettop(L);

		// New takes no arguments, so it must be called as CalvotorManager.New(). Called with a
		// colon, the class table is passed as an argument, count becomes 1, and the call fails.
		if (count == 0)
		{
			CalvotorManager obj = new CalvotorManager();
			// PushObject hands the new instance to Lua as a userdata reference, and the return
			// value 1 tells Lua that one result is on the stack. Scripts can then call methods on
			// it with a colon, which passes it back in slot 1.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return to this method. The return 0 after
			// it is there only because C# requires every path to return a value.
			LuaDLL.luaL_error(L, "invalid arguments to method: CalvotorManager.New");
			return 0;
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Any arguments on the stack are ignored. Both CalvotorManager.GetClassType() and a colon
		// call push the same cached Type.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_RoleInfo(IntPtr L)
	{
		// A getter receives the indexed object at stack index 1. The cast fails with an exception
		// if that slot holds a .NET object of another type. A null result means no CalvotorManager
		// was there.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			// The message depends on what slot 1 held. A Lua table gives "unknown member name",
			// and anything else, such as nil from an unassigned variable, gives "attempt to index
			// ... on a nil value". Every getter and setter below reports errors this way.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name RoleInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index RoleInfo on a nil value");
			}
		}

		// RoleInfo is pushed with PushValue rather than Push, as CurrentVersion and the GameGroup
		// result of GetChooseServerGroup are. The string and flag properties below use Push.
		LuaScriptMgr.PushValue(L, obj.RoleInfo);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CurrentVersion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentVersion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentVersion on a nil value");
			}
		}

		// CurrentVersion holds a GameVersion, the same type that set_CurrentVersion converts slot
		// 3 into. Reading and then assigning it round-trips the value through Lua.
		LuaScriptMgr.PushValue(L, obj.CurrentVersion);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ExsitDeviceAccount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ExsitDeviceAccount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ExsitDeviceAccount on a nil value");
			}
		}

		// ExsitDeviceAccount is spelled this way in CalvotorManager. The Lua field name must match
		// it exactly, so renaming one side breaks scripts or the build.
		LuaScriptMgr.Push(L, obj.ExsitDeviceAccount);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CurrentLanguage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentLanguage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentLanguage on a nil value");
			}
		}

		// set_CurrentLanguage stores whatever string Lua assigns, so this returns that string
		// unchanged. A script that assigns "x" reads back "x".
		LuaScriptMgr.Push(L, obj.CurrentLanguage);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CurrentAuth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentAuth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentAuth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CurrentAuth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CurrentPayChannel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentPayChannel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentPayChannel on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CurrentPayChannel);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LanguageSimplifiedChinese(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LanguageSimplifiedChinese");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LanguageSimplifiedChinese on a nil value");
			}
		}

		// The language, auth, pay and analytics constants are read through obj, so they are
		// instance members. Scripts must index an object, for example
		// CalvotorManager.Instance.LanguageEnglish, even to read a fixed value. Indexing a nil
		// value reaches the error branch above.
		LuaScriptMgr.Push(L, obj.LanguageSimplifiedChinese);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LanguageTraditionalChinese(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LanguageTraditionalChinese");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LanguageTraditionalChinese on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.LanguageTraditionalChinese);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LanguageEnglish(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LanguageEnglish");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LanguageEnglish on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.LanguageEnglish);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AuthFaceBook(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AuthFaceBook");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AuthFaceBook on a nil value");
			}
		}

		// AuthFaceBook, AuthDrataZo and AuthDeviceID are the read-only values paired with the
		// writable CurrentAuth string. Comparing CurrentAuth with one of them in Lua is a plain
		// string comparison.
		LuaScriptMgr.Push(L, obj.AuthFaceBook);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AuthDrataZo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AuthDrataZo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AuthDrataZo on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AuthDrataZo);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AuthDeviceID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AuthDeviceID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AuthDeviceID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AuthDeviceID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PayGooglePlay(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name PayGooglePlay");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index PayGooglePlay on a nil value");
			}
		}

		// PayGooglePlay, PayFortumo and PayMOLPoints have no setter, so an assignment from Lua is
		// rejected. Only CurrentPayChannel, or the SetPayChannel method, changes the pay choice on
		// the object.
		LuaScriptMgr.Push(L, obj.PayGooglePlay);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PayFortumo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name PayFortumo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index PayFortumo on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.PayFortumo);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PayMOLPoints(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name PayMOLPoints");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index PayMOLPoints on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.PayMOLPoints);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AnalyticsFaceBook(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AnalyticsFaceBook");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AnalyticsFaceBook on a nil value");
			}
		}

		// The two analytics constants are only pushed here. Nothing in this wrapper passes them to
		// AnalyticsLogEvent, so scripts pick them up and pass them along themselves.
		LuaScriptMgr.Push(L, obj.AnalyticsFaceBook);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AnalyticsAppsFlyer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name AnalyticsAppsFlyer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index AnalyticsAppsFlyer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.AnalyticsAppsFlyer);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// Instance is static. This getter ignores the stack, so CalvotorManager.Instance works
		// without an object. It pushes whatever Instance holds at the time of the read, including
		// null.
		LuaScriptMgr.PushObject(L, CalvotorManager.Instance);
		// One result is always reported, so a script that reads Instance before it is assigned
		// gets nil and must check for it before calling methods on it.
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Account(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Account");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Account on a nil value");
			}
		}

		// Account is registered with a null setter, so a script can read it but any assignment
		// from Lua fails.
		LuaScriptMgr.Push(L, obj.Account);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Password(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Password");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Password on a nil value");
			}
		}

		// Password works like Account: it can be read from any CalvotorManager instance reachable
		// in Lua, and no setter is registered.
		LuaScriptMgr.Push(L, obj.Password);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_RoleInfo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name RoleInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index RoleInfo on a nil value");
			}
		}

		// Only slots 1 and 3 are read: the object and the assigned value. GetNetObject checks slot
		// 3 against GameRole before the cast, and the setter returns 0 because an assignment
		// produces no results.
		obj.RoleInfo = (GameRole)LuaScriptMgr.GetNetObject(L, 3, typeof(GameRole));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CurrentVersion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentVersion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentVersion on a nil value");
			}
		}

		// Assigning anything other than a GameVersion object from Lua fails in the GetNetObject
		// type check before the property is touched.
		obj.CurrentVersion = (GameVersion)LuaScriptMgr.GetNetObject(L, 3, typeof(GameVersion));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ExsitDeviceAccount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ExsitDeviceAccount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ExsitDeviceAccount on a nil value");
			}
		}

		// GetBoolean reads slot 3 as a Lua boolean. Scripts should assign true or false, not 1 or
		// 0.
		obj.ExsitDeviceAccount = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CurrentLanguage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentLanguage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentLanguage on a nil value");
			}
		}

		// Any string is stored as-is, with no check against LanguageSimplifiedChinese,
		// LanguageTraditionalChinese or LanguageEnglish.
		obj.CurrentLanguage = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CurrentAuth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentAuth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentAuth on a nil value");
			}
		}

		// Same as CurrentLanguage: any string is stored. AuthFaceBook, AuthDrataZo and
		// AuthDeviceID are the values the class exposes for this setting.
		obj.CurrentAuth = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CurrentPayChannel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CalvotorManager obj = (CalvotorManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentPayChannel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentPayChannel on a nil value");
			}
		}

		// This writes the property directly. SetPayChannel in the method table is a separate entry
		// point that takes a string, and this setter does not call it, so any extra work that
		// method does is skipped here.
		obj.CurrentPayChannel = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InstallApp(IntPtr L)
	{
		// The count includes self, so 1 means no arguments beyond the object. obj:InstallApp()
		// passes the check, and obj.InstallApp() leaves slot 1 empty and fails.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Slot 1 must be a CalvotorManager. The type name is passed so the error can name the
		// expected type.
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.InstallApp();
		// Returning 0 tells Lua the call produced no values, so local r = obj:InstallApp() sets r
		// to nil.
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ActiveApp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.ActiveApp();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EnablePaymentBroadcast(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.EnablePaymentBroadcast();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.LoadData();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SaveData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.SaveData();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitGameVersion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		GameVersionStatus o = obj.InitGameVersion();
		// The GameVersionStatus result is pushed as one Lua value, and the 1 returned below
		// reports it. Scripts compare that value to decide what to do after the version check.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CalvotorRegister(IntPtr L)
	{
		// 3 = self plus account and password strings, e.g. obj:CalvotorRegister(a, b).
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// The int result comes back to Lua as a number. The wrapper does not read it or raise an
		// error for any value, so the script must check it.
		int o = obj.CalvotorRegister(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CalvotorLogin(IntPtr L)
	{
		// Same shape as CalvotorRegister: obj:CalvotorLogin(a, b) gives a stack count of 3, and
		// the strings are read from slots 2 and 3 in that order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		int o = obj.CalvotorLogin(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int QuickLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.QuickLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FBLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.FBLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AuthBindLogin(IntPtr L)
	{
		// 2 = self plus one string, so obj:AuthBindLogin(s). Passing no string makes the count 1
		// and the check fails.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AuthBindLogin(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AuthLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.AuthLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoginAuthBind(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.LoginAuthBind();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AuthBind(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.AuthBind();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Logout(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// Logout and LogoutWithoutCB both take only self. Any difference between them is inside
		// CalvotorManager, not in the binding.
		obj.Logout();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LogoutWithoutCB(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.LogoutWithoutCB();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CalvotorLoginCallBack(IntPtr L)
	{
		// Every handler named ...CallBack that takes a dictionary has this layout: self, a numeric
		// code in slot 2 and a Dictionary<string, string> in slot 3, so the count is always 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// The Lua number is cast to int, which drops the fraction toward zero. For example, 2.9
		// becomes 2 and -1.5 becomes -1. A number outside the int range gives an unspecified
		// value, because the cast is unchecked.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// No dictionary is built from a Lua table here. GetNetObject must yield a
		// Dictionary<string, string> for slot 3, or the type check fails before the callback runs.
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.CalvotorLoginCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int QuickLoginCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.QuickLoginCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoginCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.LoginCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BindLoginCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.BindLoginCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AuthLoginCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.AuthLoginCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoginAuthBindCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.LoginAuthBindCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AuthBindCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.AuthBindCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LogoutCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		// Same layout as the other callbacks. Calling it from Lua runs the C# handler directly,
		// with whatever code and dictionary the script supplies.
		obj.LogoutCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetResUpdateURL(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string o = obj.GetResUpdateURL();
		// The string is pushed as one Lua value. Scripts receive it with local url =
		// obj:GetResUpdateURL().
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPlatform(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string o = obj.GetPlatform();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetOperatingSystem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string o = obj.GetOperatingSystem();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDeviceModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string o = obj.GetDeviceModel();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetScreenHeight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int o = obj.GetScreenHeight();
		// GetScreenHeight and GetScreenWidth each push one int, read on each call rather than
		// cached in Lua.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetScreenWidth(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int o = obj.GetScreenWidth();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSystemBulletin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string o = obj.GetSystemBulletin();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetUserID(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int o = obj.GetUserID();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetUserToken(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// GetUserToken returns an int, so Lua receives a number, not a string, unlike
		// GetResUpdateURL and the other string getters.
		int o = obj.GetUserToken();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetChooseServerGroup(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		GameGroup o = obj.GetChooseServerGroup();
		// The GameGroup is pushed with PushValue, the same call used for RoleInfo.
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoginSuccessCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.LoginSuccessCallBack();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetServerGroupData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// Returns 0 results. GetServerGroupData and GetGameRoleData give Lua nothing back
		// directly.
		obj.GetServerGroupData();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGameRoleData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.GetGameRoleData();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRoleCount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int o = obj.GetRoleCount();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRoleArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		GameRole[] o = obj.GetRoleArray();
		// PushArray hands the whole GameRole array to Lua as one value. GetRoleCount above is a
		// separate call and is not checked against this array's length here.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetServerCount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int o = obj.GetServerCount();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetServerArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		GameGroup[] o = obj.GetServerArray();
		// GetServerArray pairs with GetServerCount the way GetRoleArray pairs with GetRoleCount.
		// Each array element is a GameGroup, the type also returned by GetChooseServerGroup.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetServerStatus(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// The numeric argument is truncated to int as in the callback handlers, so
		// GetServerStatus(3.7) asks about 3. The int result is pushed back.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int o = obj.GetServerStatus(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDefaultServerGroup(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int o = obj.GetDefaultServerGroup();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGameRoleFeatures(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// Arguments are positional: slot 2 is the number and slot 3 the string, so
		// obj:GetGameRoleFeatures(5, "k") passes 5 and "k". The result is a string.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string o = obj.GetGameRoleFeatures(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateRoleName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// Slot 2 is the number and slot 3 the name string. Reversing them in a script sends a
		// string to GetNumber.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.UpdateRoleName(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateRoleLevel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Both arguments go through the int cast, so fractional values are truncated toward zero
		// before UpdateRoleLevel sees them, e.g. (1, 10.5) arrives as (1, 10). UpdateRoleVip below
		// reads its arguments the same way.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.UpdateRoleLevel(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateRoleVip(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.UpdateRoleVip(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateRoleFeatures(IntPtr L)
	{
		// 4 = self, one number and two strings, e.g. obj:UpdateRoleFeatures(1, "a", "b").
		LuaScriptMgr.CheckArgsCount(L, 4);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.UpdateRoleFeatures(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChooseServerGroup(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// The argument is truncated to int, and the method's result, if any, is not pushed, so Lua
		// receives nothing.
		obj.ChooseServerGroup(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SelectRoleAndGroup(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.SelectRoleAndGroup();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SelectRoleAndGroupCallBack(IntPtr L)
	{
		// This callback takes three numbers and no dictionary, so its count is 4 rather than the 3
		// used by the other callbacks. Each number is truncated to int in the order of slots 2, 3
		// and 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.SelectRoleAndGroupCallBack(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateRole(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.CreateRole(arg0);
		// The bool result is pushed as a Lua boolean, so scripts can test it directly with if
		// obj:CreateRole(name) then.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateRoleCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Same self, code, dictionary layout as the login callbacks, read from slots 1 to 3.
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.CreateRoleCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckLocalPay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.CheckLocalPay();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckLocalPayCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.CheckLocalPayCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPayChannel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// SetPayChannel passes the string to the method, whereas assigning CurrentPayChannel goes
		// through set_CurrentPayChannel and only stores it.
		obj.SetPayChannel(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGameProductCount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int o = obj.GetGameProductCount();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGameProductList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// Like the other array getters, the whole GameProduct array is one pushed value.
		// GetGameProductCount is a separate call.
		GameProduct[] o = obj.GetGameProductList();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BuyItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// BuyItem takes one string and returns nothing to Lua, so any result must reach scripts
		// some other way, such as PayCallBack.
		obj.BuyItem(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PayCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.PayCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PurchaseSucceeded(IntPtr L)
	{
		// 4 = self plus three strings, passed to PurchaseSucceeded in slot order 2, 3, 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.PurchaseSucceeded(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ParseMultiLanguage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// One string in, one string out. The string returned by ParseMultiLanguage is pushed back
		// unchanged.
		string o = obj.ParseMultiLanguage(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnApplicationPause(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// The flag is read with GetBoolean from slot 2. Scripts should pass true or false.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.OnApplicationPause(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnFixedUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// OnFixedUpdate and OnApplicationQuit take only self. Calling them from Lua invokes the C#
		// methods directly, alongside any other caller.
		obj.OnFixedUpdate();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnApplicationQuit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.OnApplicationQuit();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AnalyticsLogEvent(IntPtr L)
	{
		// This method has two overloads, so the exact-count check used elsewhere is replaced by
		// choosing on the stack size.
		int count = LuaDLL.lua_gettop(L);

		// 3 = self plus two strings. obj:AnalyticsLogEvent("a", "b") reaches the two-argument
		// overload.
		if (count == 3)
		{
			CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			obj.AnalyticsLogEvent(arg0, arg1);
			return 0;
		}
		else if (count == 4)
		{
			CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			string arg2 = LuaScriptMgr.GetLuaString(L, 4);
			obj.AnalyticsLogEvent(arg0, arg1, arg2);
			return 0;
		}
		else
		{
			// Any other count, such as a call with only one string or a dot call without self,
			// raises this error, and neither overload runs.
			LuaDLL.luaL_error(L, "invalid arguments to method: CalvotorManager.AnalyticsLogEvent");
			return 0;
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Share(IntPtr L)
	{
		// 6 = self plus five strings, passed to Share in slot order 2 through 6. Omitting one
		// fails the check instead of passing nil.
		LuaScriptMgr.CheckArgsCount(L, 6);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		obj.Share(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShareCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Same layout as the other dictionary callbacks: a numeric code truncated to int, then the
		// dictionary from slot 3.
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.ShareCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAlias(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetAlias(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAliasCallBack(IntPtr L)
	{
		// 2 = self plus one number. SetAliasCallBack takes only a code, unlike the dictionary
		// callbacks.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetAliasCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddNotify(IntPtr L)
	{
		// AddNotify takes five strings like Share, so numeric values must be passed from Lua as
		// strings here.
		LuaScriptMgr.CheckArgsCount(L, 6);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		obj.AddNotify(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearNotify(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		// The number is truncated to int before ClearNotify gets it. ClearAllNotify below takes no
		// argument.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.ClearNotify(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearAllNotify(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CalvotorManager obj = (CalvotorManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CalvotorManager");
		obj.ClearAllNotify();
		return 0;
	}
}
