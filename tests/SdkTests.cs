/*
 * Tests of the SDK's init, version, login, account, server group, role and payment flows through
 * CalvotorManager.Instance on the booted game. Most results arrive by callback, so the tests poll
 * with TestHost.RunUntil before asserting. SignIn gives each test a fresh account, and a test that
 * changes the config restores it and runs init again.
 */
using System;
using System.Linq;
using Xunit;

// The platform SDK through CalvotorManager.Instance, as StateStart and the Lua scripts use
// it, with the native stand-in libaonesdk.so and Assets/Resources/SDKConfig.txt.
public class SdkTests
{
	/// <summary>
	/// Together with a random suffix, this counter keeps SignIn's account names unique.
	/// </summary>
	static int s_accounts;

	// Registers and signs in a new account, then waits for the login handler to read the
	// server groups and choose the default one.
	static CalvotorManager SignIn()
	{
		TestHost.Start();
		CalvotorManager sdk = CalvotorManager.Instance;
		// Any user still signed in from an earlier test is logged out first.
		if (0 != sdk.GetUserID())
		{
			sdk.LogoutWithoutCB();
		}
		string account = "player" + (++s_accounts) + "_" + Guid.NewGuid().ToString("N").Substring(0, 6);
		Assert.Equal((int)LoginCode.OK, sdk.CalvotorRegister(account, "secret"));
		Assert.Equal((int)LoginCode.OK, sdk.CalvotorLogin(account, "secret"));
		// Waits up to 5 for the login handler to pick a group; if it never does, the next assert
		// fails.
		TestHost.RunUntil(() => 0 != sdk.GetChooseServerGroup().ID, 5f);
		Assert.Equal(1u, sdk.GetChooseServerGroup().ID);
		return sdk;
	}

	[Fact]
	public void StartupInitAndVersionCheckGiveConfiguredVersion()
	{
		TestHost.Start();
		CalvotorManager sdk = CalvotorManager.Instance;
		Assert.Equal((int)CalvotorSDKStatusCode.InitSuccess, CalvotorEventCallBack.InitSDKCode);
		Assert.True(CalvotorEventCallBack.CheckVersionOK);

		// The configured version is 1.0.0, read back as major, minor and revision bytes.
		Assert.Equal(GameVersionStatus.VERSION_NORAML, sdk.InitGameVersion());
		Assert.Equal(new byte[] { 1, 0, 0 }, new[] { sdk.CurrentVersion.MajorVersion, sdk.CurrentVersion.MinorVersion, sdk.CurrentVersion.RevisionVersion });
		Assert.Equal("http://127.0.0.1:47801/", sdk.GetResUpdateURL());

		// The notice has a part per language; a language without one gets the English part.
		sdk.CurrentLanguage = sdk.LanguageTraditionalChinese;
		Assert.Equal("歡迎來到測試服!", sdk.GetSystemBulletin());
		sdk.CurrentLanguage = "fr";
		Assert.Equal("Welcome to the test server!", sdk.GetSystemBulletin());
		sdk.CurrentLanguage = sdk.LanguageEnglish;
	}

	[Fact]
	public void InitFailsWhenTheConfigSaysSo()
	{
		TestHost.Start();
		string config = ResMgr.LoadSDKConfig(ResMgr.GetServerConfig().SDKConfig);
		try
		{
			// The appended line makes init fail. finally restores the config and runs init again,
			// and the last assert checks that this second init succeeded.
			CalvotorDLL.set_config_data(config + "\ninit=fail\n");
			CalvotorEventCallBack.InitSDK();
			Assert.NotEqual((int)CalvotorSDKStatusCode.InitSuccess, CalvotorEventCallBack.InitSDKCode);
		}
		finally
		{
			CalvotorDLL.set_config_data(config);
			CalvotorEventCallBack.InitSDK();
		}
		Assert.Equal((int)CalvotorSDKStatusCode.InitSuccess, CalvotorEventCallBack.InitSDKCode);
	}

	[Fact]
	public void LoginChecksThePasswordOfTheRegisteredAccount()
	{
		TestHost.Start();
		CalvotorManager sdk = CalvotorManager.Instance;
		if (0 != sdk.GetUserID())
		{
			sdk.LogoutWithoutCB();
		}
		string account = "login_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		// Logging in before registering fails, and registering the same name a second time fails
		// whatever the password.
		Assert.NotEqual((int)LoginCode.OK, sdk.CalvotorLogin(account, "secret"));
		Assert.Equal((int)LoginCode.OK, sdk.CalvotorRegister(account, "secret"));
		Assert.NotEqual((int)LoginCode.OK, sdk.CalvotorRegister(account, "again"));

		Assert.NotEqual((int)LoginCode.OK, sdk.CalvotorLogin(account, "wrong"));
		// A wrong password leaves no user signed in.
		Assert.Equal(0, sdk.GetUserID());

		Assert.Equal((int)LoginCode.OK, sdk.CalvotorLogin(account, "secret"));
		Assert.NotEqual(0, sdk.GetUserID());
		Assert.NotEqual(0, sdk.GetUserToken());
		Assert.Equal(account, sdk.Account);

		// A failed login keeps the password of the last good one for SaveData.
		Assert.NotEqual((int)LoginCode.OK, sdk.CalvotorLogin(account, "wrong"));
		Assert.Equal("secret", sdk.Password);
	}

	[Fact]
	public void GroupsAndRolesComeBackAsConfiguredAndCreated()
	{
		CalvotorManager sdk = SignIn();
		GameGroup[] groups = sdk.GetServerArray();
		Assert.Equal(2, groups.Length);
		Assert.Equal("Test Server", groups[0].Name);
		Assert.Equal(GameGroupStatus.GROUP_NORMAL, groups[0].Status);
		Assert.Equal("127.0.0.1", groups[0].ServerIP);
		Assert.Equal((ushort)47802, groups[0].ServerPort);
		Assert.Equal(1, groups[0].IsRecommend);
		// GetServerStatus returns the status as an int, and group 2 is configured as busy.
		Assert.Equal((int)GameGroupStatus.GROUP_BUSY, sdk.GetServerStatus(2));
		Assert.Equal(0, sdk.GetRoleCount());

		// An empty role name is refused at once. A valid name returns true, and the role appears
		// after the callback, so the test waits for it.
		Assert.False(sdk.CreateRole(""));
		string name = "Hero" + Guid.NewGuid().ToString("N").Substring(0, 6);
		Assert.True(sdk.CreateRole(name));
		TestHost.RunUntil(() => sdk.GetRoleCount() > 0, 5f);
		GameRole role = Assert.Single(sdk.GetRoleArray());
		Assert.Equal(name, role.Name);
		Assert.Equal(1u, role.Level);
		Assert.Equal(1u, role.OwnerGroupID);

		// A role name is taken once created.
		Assert.True(sdk.CreateRole(name));
		// CreateRole returns true for sending the request; the refusal shows up in the callback's
		// RetCode.
		Assert.NotEqual((int)CreateRoleCode.OK, CalvotorEventCallBack.GetCalvotorMethod("CreateRole").RetCode);

		sdk.RoleInfo = role;
		sdk.ChooseServerGroup(2);
		sdk.SelectRoleAndGroup();
		// After group 2 is chosen and the role selected, a callback updates RoleInfo's
		// LastGroupID.
		TestHost.RunUntil(() => 2u == sdk.RoleInfo.LastGroupID, 5f);
		Assert.Equal(role.ID, sdk.RoleInfo.ID);
		Assert.Equal(2u, sdk.RoleInfo.LastGroupID);
		Assert.Equal(2u, sdk.GetChooseServerGroup().ID);
	}

	[Fact]
	public void PayComesBackUnpaid()
	{
		CalvotorManager sdk = SignIn();
		GameProduct[] products = sdk.GetGameProductList();
		Assert.Equal(2, sdk.GetGameProductCount());
		Assert.Equal("gem_60", products[0].ID);
		Assert.Equal(0.99, products[0].Amount);
		Assert.Equal(60u, products[0].Coin);

		sdk.BuyItem("gem_60");
		CalvotorMethod pay = CalvotorEventCallBack.GetCalvotorMethod("Pay");
		// Waits until the Pay callback carries a non-OK code and its parameter map, which echoes
		// the product id.
		TestHost.RunUntil(() => (int)PayCode.OK != pay.RetCode && null != pay.ParamMap, 5f);
		Assert.NotEqual((int)PayCode.OK, pay.RetCode);
		Assert.Equal("gem_60", pay.ParamMap["product_id"]);
	}
}
