/*
 * Runs the startup checks as a chain. ChangeCheckState starts the coroutine for each step on
 * MainGame, and each coroutine calls ChangeCheckState again to move on: SDK init, main version
 * check, resource update with a version recheck, and finally the "StateInit" state. A failure
 * shows a message window whose button either restarts from SDK init or quits. It loads no scene or
 * Lua, so StartLoading only marks it loaded.
 */
using System.Collections;
using UnityEngine;

public class StateStart : State
{
	private enum ENCheckState
	{
		enNone,
		enInitSDK,
		enCheckMainVersion,
		enCheckResVersion,
		enFinished
	}

	private ENCheckState m_currentCheckState;

	/// <summary>
	/// Last step acted on; a request equal to it is ignored.
	/// </summary>
	private ENCheckState m_preCheckState;

	public StateStart()
		: base("StateStart")
	{
	}

	public override IEnumerator StartLoading()
	{
		IsLoaded = true;
		yield break;
	}

	public override void OnEnter()
	{
		UIManager.Instance.ShowWindow("UILoading");
		ChangeCheckState(ENCheckState.enInitSDK);
	}

	public override void OnExit()
	{
		UIManager.Instance.HideWindow("UILoading");
	}

	public override void OnUpdate()
	{
	}

	public override void OnLateUpdate()
	{
	}

	private void ChangeCheckState(ENCheckState checkState)
	{
		m_currentCheckState = checkState;
		// Example: after a failed main version check, m_preCheckState is enCheckMainVersion, so
		// onOkClick's request for enInitSDK differs and restarts the chain, while a repeated
		// request for the same step does nothing.
		if (m_preCheckState == m_currentCheckState)
		{
			return;
		}
		m_preCheckState = m_currentCheckState;
		switch (m_currentCheckState)
		{
		case ENCheckState.enNone:
			ChangeCheckState(ENCheckState.enInitSDK);
			break;
		case ENCheckState.enInitSDK:
			MainGame.Instance.StartCoroutine(InitSDK());
			break;
		case ENCheckState.enCheckMainVersion:
			MainGame.Instance.StartCoroutine(CheckMainVersion());
			break;
		case ENCheckState.enCheckResVersion:
			MainGame.Instance.StartCoroutine(CheckResVersion());
			break;
		case ENCheckState.enFinished:
			CalvotorManager.Instance.ActiveApp();
			MainGame.Instance.TranslateTo("StateInit");
			break;
		default:
			Debug.LogError("State Fail");
			break;
		}
	}

	private IEnumerator InitSDK()
	{
		UILoading window = UIManager.Instance.ShowWindow("UILoading") as UILoading;
		if (window != null)
		{
			window.SetText("Init Game SDK!");
		}
		CalvotorEventCallBack.Init();
		// The SDK init is tried up to three times, until an attempt succeeds. Only the code from
		// the last attempt is checked.
		for (int i = 0; i < 3; i++)
		{
			CalvotorEventCallBack.InitSDK();
			yield return MainGame.Instance.StartCoroutine(CalvotorEventCallBack.WaitForInitSDK());
			// A code of 0 counts as success.
			if (CalvotorEventCallBack.InitSDKCode == 0)
			{
				break;
			}
			yield return new WaitForSeconds(1f);
		}
		if (CalvotorEventCallBack.InitSDKCode != 0)
		{
			// After three failed attempts the only choice offered is to quit.
			OnNetDisconnect();
		}
		else
		{
			CalvotorManager.Instance.InstallApp();
			ChangeCheckState(ENCheckState.enCheckMainVersion);
		}
	}

	public void OnNetDisconnect()
	{
		UIMessageOk window = UIManager.Instance.ShowWindow("UIMessageOk") as UIMessageOk;
		if (window != null)
		{
			GameObject quitCamera = GameObject.Find("QuitGameCamera");
			Camera camera = quitCamera.GetComponent("Camera") as Camera;
			// A mask of 1024 is bit 10, so the quit camera draws only layer 10, the layer the
			// window is moved to next.
			camera.cullingMask = 1024;
			window.Window.layer = 10;
			UIPanel panel = window.Window.GetComponent("UIPanel") as UIPanel;
			if (null != panel)
			{
				// A high depth draws this panel above other panels.
				panel.depth = 1000;
			}
			window.Init(OnQuit, "Network interrupt. Please check your connection and try again!");
		}
	}

	public void OnQuit(GameObject obj)
	{
		CalvotorDLL.exit_game();
		Application.Quit();
	}

	private IEnumerator CheckMainVersion()
	{
		UILoading window = UIManager.Instance.ShowWindow("UILoading") as UILoading;
		if (window != null)
		{
			window.SetText("Check Main Version!");
		}
		// Retries once a second, with no limit, until the check succeeds.
		while (!CalvotorEventCallBack.CheckVersionOK)
		{
			CalvotorEventCallBack.CheckVersion();
			yield return MainGame.Instance.StartCoroutine(CalvotorEventCallBack.WaitForCheckVersion());
			yield return new WaitForSeconds(1f);
		}
		GameVersionStatus status = CalvotorManager.Instance.InitGameVersion();
		// Normal and limited versions go on. An overdue version offers the upgrade, which opens
		// the download address and quits; any other status offers a restart from SDK init.
		if (status == GameVersionStatus.VERSION_NORAML || status == GameVersionStatus.VERSION_LIMITED)
		{
			ChangeCheckState(ENCheckState.enCheckResVersion);
			yield break;
		}
		UIMessageOk ui = UIManager.Instance.ShowWindow("UIMessageOk") as UIMessageOk;
		if (status == GameVersionStatus.VERSION_OVERDUE)
		{
			if (ui != null)
			{
				ui.Init(OnUpgradeGameVersion, "The version is out-dated. Please upload a new one.");
			}
		}
		else if (ui != null)
		{
			ui.Init(onOkClick, "Unknown Game Version");
		}
	}

	private IEnumerator CheckResVersion()
	{
		bool isCheckSuccess = true;
		yield return MainGame.Instance.StartCoroutine(ResMgr.UpdateRes());
		// On a timeout the chain stops here until the player presses the button, which restarts
		// from SDK init.
		if (ResMgr.m_isTimeOut)
		{
			UIMessageOk ui = UIManager.Instance.ShowWindow("UIMessageOk") as UIMessageOk;
			if (ui != null)
			{
				ui.Init(onOkClick, "Connection error");
			}
			yield break;
		}
		// The flag is cleared so that the version check runs again after the resource update.
		CalvotorEventCallBack.CheckVersionOK = false;
		while (!CalvotorEventCallBack.CheckVersionOK)
		{
			CalvotorEventCallBack.CheckVersion();
			yield return MainGame.Instance.StartCoroutine(CalvotorEventCallBack.WaitForCheckVersion());
			yield return new WaitForSeconds(1f);
		}
		CalvotorManager.Instance.InitGameVersion();
		CalvotorManager.Instance.Init();
		// The loading window shown by OnEnter is hidden only once every check has passed.
		UIManager.Instance.HideWindow("UILoading");
		if (isCheckSuccess)
		{
			ChangeCheckState(ENCheckState.enFinished);
		}
	}

	private void OnUpgradeGameVersion(GameObject obj)
	{
		Application.OpenURL(CalvotorManager.Instance.CurrentVersion.DownloadURL);
		// The game quits right after the download page is opened.
		MainGame.Instance.MainScript.OnEnterQuit(obj);
	}

	private void onOkClick(GameObject go)
	{
		ChangeCheckState(ENCheckState.enInitSDK);
		UIManager.Instance.HideWindow("UIMessageOk");
	}

	public override void OnFixedUpdate()
	{
	}

	public override void OnPause()
	{
	}

	public override void OnResume()
	{
	}

	public override void OnApplicationQuit()
	{
	}
}
