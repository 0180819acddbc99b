/*
 * Runs one game state. StartLoading is a coroutine that shows the loading window, loads a scene
 * asset bundle and the scene if SceneName is set, then runs the state's Lua file and looks up its
 * handlers. The On… methods pass each call to those handlers with the Lua table and this State.
 * OnExit runs the exit handler and then releases everything StartLoading acquired.
 */
using System.Collections;
using LuaInterface;
using UnityEngine;

public class State
{
	private AssetBundle sceneRes;

	public string StateName
	{
		get;
		private set;
	}

	public string SceneName
	{
		get;
		set;
	}

	public bool IsLoaded
	{
		get;
		protected set;
	}

	public bool IsEntered
	{
		get;
		set;
	}

	public LuaTable LuaObj
	{
		get;
		private set;
	}

	private LuaFunction onEnter;

	private LuaFunction onExit;

	private LuaFunction onFixedUpdate;

	private LuaFunction onUpdate;

	private LuaFunction onLateUpdate;

	public State(string stateName)
	{
		StateName = stateName;
		IsLoaded = false;
		IsEntered = false;
	}

	public virtual IEnumerator StartLoading()
	{
		UILoading window = UIManager.Instance.ShowWindow("UILoading") as UILoading;
		if (window != null)
		{
			window.SetRandomText();
		}
		// With no SceneName, no bundle or scene is loaded; only the Lua part runs.
		if (!string.IsNullOrEmpty(SceneName))
		{
			string filePath = Application.persistentDataPath + "/" + SceneName.ToLower() + ".res";
			// The bundle is looked for under the persistent data path first, then under
			// ResUpdate/Win32 in the working directory; if neither exists, the scene loads without
			// it.
			if (!System.IO.File.Exists(filePath))
			{
				filePath = System.IO.Directory.GetCurrentDirectory() + "/ResUpdate/Win32/" + SceneName.ToLower() + ".res";
			}
			if (System.IO.File.Exists(filePath))
			{
				using (System.IO.FileStream stm = System.IO.File.OpenRead(filePath))
				{
					if (stm.Length > 0)
					{
						byte[] buffer = new byte[stm.Length];
						stm.Read(buffer, 0, buffer.Length);
						AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(buffer);
						while (!request.isDone)
						{
							if (window != null)
							{
								window.SetProgress(request.progress);
							}
							yield return new WaitForFixedUpdate();
						}
						// Kept until OnExit, which unloads it with false so that objects already
						// loaded from it stay alive.
						sceneRes = request.assetBundle;
					}
				}
			}
			int displayProgress = 0;
			int toProgress = 0;
			AsyncOperation operation = Application.LoadLevelAsync(SceneName);
			// With activation held back, Unity stops the reported progress at 0.9, which ends the
			// loop below.
			operation.allowSceneActivation = false;
			while (operation.progress < 0.9f)
			{
				toProgress = (int)(operation.progress * 100f);
				// The displayed percentage climbs by one per fixed step, so the bar does not jump
				// ahead.
				while (displayProgress < toProgress)
				{
					displayProgress++;
					if (window != null)
					{
						window.SetProgress(displayProgress / 100f);
					}
					yield return new WaitForFixedUpdate();
				}
				yield return new WaitForFixedUpdate();
			}
			// The rest is covered in about ten steps. Example: if displayProgress stopped at 80,
			// step is 2 and ten steps bring it to 100; at 89, step is 1 and it takes eleven.
			int step = (100 - displayProgress) / 10;
			toProgress = 100;
			while (displayProgress < toProgress)
			{
				displayProgress += step;
				if (window != null)
				{
					window.SetProgress(displayProgress / 100f);
				}
				yield return new WaitForFixedUpdate();
			}
			operation.allowSceneActivation = true;
		}
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		LuaScriptMgr.Instance.DoFile("State/" + StateName);
		LuaObj = LuaScriptMgr.Instance.GetLuaTable(StateName);
		// If the table is missing, the handlers stay null, so the forwarding methods do nothing,
		// yet IsLoaded is still set.
		if (LuaObj == null)
		{
			Debug.LogError(StateName + " load lua failed!");
		}
		else
		{
			LuaFunction luaFunction = LuaObj.rawgetFunction("OnLoad") as LuaFunction;
			if (luaFunction != null)
			{
				// OnLoad runs once here and is released at once; the other handlers are kept until
				// OnExit.
				luaFunction.Call(LuaObj, this);
				luaFunction.Release();
			}
			onEnter = LuaObj.rawgetFunction("OnEnter") as LuaFunction;
			onExit = LuaObj.rawgetFunction("OnExit") as LuaFunction;
			onFixedUpdate = LuaObj.rawgetFunction("OnFixedUpdate") as LuaFunction;
			onUpdate = LuaObj.rawgetFunction("OnUpdate") as LuaFunction;
			onLateUpdate = LuaObj.rawgetFunction("OnLateUpdate") as LuaFunction;
		}
		UIManager.Instance.HideWindow("UILoading");
		IsLoaded = true;
	}

	public virtual void OnEnter()
	{
		if (onEnter != null)
		{
			onEnter.Call(LuaObj, this);
		}
	}

	public virtual void OnExit()
	{
		if (onExit != null)
		{
			onExit.Call(LuaObj, this);
		}
		// The handlers and the scene bundle are released after OnExit has run, and the state must
		// be loaded again before it is entered again.
		if (onEnter != null)
		{
			onEnter.Release();
			onEnter = null;
		}
		if (onExit != null)
		{
			onExit.Release();
			onExit = null;
		}
		if (onFixedUpdate != null)
		{
			onFixedUpdate.Release();
			onFixedUpdate = null;
		}
		if (onUpdate != null)
		{
			onUpdate.Release();
			onUpdate = null;
		}
		if (onLateUpdate != null)
		{
			onLateUpdate.Release();
			onLateUpdate = null;
		}
		if (LuaObj != null)
		{
			LuaObj.Release();
			LuaObj = null;
		}
		if (sceneRes != null)
		{
			sceneRes.Unload(false);
			sceneRes = null;
		}
	}

	public virtual void OnUpdate()
	{
		if (onUpdate != null)
		{
			onUpdate.Call(LuaObj, this);
		}
	}

	public virtual void OnLateUpdate()
	{
		if (onLateUpdate != null)
		{
			onLateUpdate.Call(LuaObj, this);
		}
	}

	public virtual void OnFixedUpdate()
	{
		if (onFixedUpdate != null)
		{
			onFixedUpdate.Call(LuaObj, this);
		}
	}

	public virtual void OnPause()
	{
	}

	public virtual void OnResume()
	{
	}

	public virtual void OnApplicationQuit()
	{
	}
}
