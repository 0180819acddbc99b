using LuaInterface;
using UnityEngine;

/// <summary>
/// Shows the message windows for Lua scripts. Each button hides its window, then calls the
/// script's function for it (if any) with the script's table and the button. The "System" kinds
/// are drawn by the quit camera, above everything else, as the quit dialog is.
/// </summary>
public class MessageBox
{
	private static MessageBox m_instance;

	public static MessageBox Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new MessageBox();
			}
			return m_instance;
		}
	}

	public static void CreateMessageBoxOkCancel(LuaTable self, object ok, object cancel, string text)
	{
		UIMessageOkCancel window = UIManager.Instance.ShowWindow("UIMessageOkCancel") as UIMessageOkCancel;
		if (window != null)
		{
			window.Init(HideAndCall(window, self, ok), HideAndCall(window, self, cancel), text);
		}
	}

	/// <summary>
	/// A UIConfirmationBox on the quit camera's layer, its panel at depth.
	/// </summary>
	public static void CreateSystemConfirmationBox(LuaTable self, object ok, object cancel, string text, int depth)
	{
		UIConfirmationBox window = UIManager.Instance.ShowWindow("UIConfirmationBox") as UIConfirmationBox;
		if (window != null)
		{
			ToQuitCamera(window, depth);
			window.Init(self, ok, cancel, text);
		}
	}

	public static void CreateMessageBoxOk(LuaTable self, object ok, string text)
	{
		UIMessageOk window = UIManager.Instance.ShowWindow("UIMessageOk") as UIMessageOk;
		if (window != null)
		{
			window.Init(HideAndCall(window, self, ok), text);
		}
	}

	public static void CreateSystemMessageBoxOk(LuaTable self, object ok, string text)
	{
		UIMessageOk window = UIManager.Instance.ShowWindow("UIMessageOk") as UIMessageOk;
		if (window != null)
		{
			ToQuitCamera(window, 1000);
			window.Init(HideAndCall(window, self, ok), text);
		}
	}

	/// <summary>
	/// A UIMessageOk whose OK only hides it.
	/// </summary>
	public static void CreateMessageBox(LuaTable self, string text)
	{
		CreateMessageBoxOk(self, null, text);
	}

	public static void CreateUIText(LuaTable self, string text, int seconds)
	{
		UIText window = UIManager.Instance.ShowWindow("UIText") as UIText;
		if (window != null)
		{
			window.Init(self, text, seconds);
		}
	}

	/// <summary>
	/// A button handler that hides window, then calls luaFunc (when it is a Lua function) with
	/// self and the button.
	/// </summary>
	internal static UIEventListener.VoidDelegate HideAndCall(UIWindow window, LuaTable self, object luaFunc)
	{
		return delegate (GameObject go)
		{
			window.Hide();
			LuaFunction f = luaFunc as LuaFunction;
			if (f != null)
			{
				f.Call(self, go);
			}
		};
	}

	/// <summary>
	/// Moves the window to layer 10, the only layer the quit camera draws, with its panel at depth.
	/// </summary>
	private static void ToQuitCamera(UIWindow window, int depth)
	{
		Camera camera = GameObject.Find("QuitGameCamera").GetComponent("Camera") as Camera;
		camera.cullingMask = 1 << 10;
		window.Window.layer = 10;
		UIPanel panel = window.Window.GetComponent("UIPanel") as UIPanel;
		if (panel != null)
		{
			panel.depth = depth;
		}
	}
}
