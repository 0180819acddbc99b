using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the game's windows by prefab name. A window is made as the UIWindow subclass of the
/// same name when the game has one, else as a plain UIWindow run by its Lua UI script.
/// </summary>
public class UIManager
{
	private static UIManager m_instance;

	private readonly Dictionary<string, UIWindow> m_windows = new Dictionary<string, UIWindow>();

	public static UIManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new UIManager();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Shows the window of that name, made and kept on first use, and returns it; null when its
	/// prefab cannot be loaded, in which case nothing is kept.
	/// </summary>
	public UIWindow ShowWindow(string name)
	{
		UIWindow window;
		if (!m_windows.TryGetValue(name, out window))
		{
			window = CreateWindow(name);
			window.Init(name);
			m_windows.Add(name, window);
		}
		window.Show();
		if (window.Window == null)
		{
			m_windows.Remove(name);
			return null;
		}
		return window;
	}

	public void HideWindow(string name)
	{
		UIWindow window = LookupWindow(name);
		if (window != null)
		{
			window.Hide();
		}
	}

	public UIWindow LookupWindow(string name)
	{
		UIWindow window;
		m_windows.TryGetValue(name, out window);
		return window;
	}

	/// <summary>
	/// Destroys the window of that name and forgets it.
	/// </summary>
	public void RemoveWindow(string name)
	{
		UIWindow window;
		if (m_windows.TryGetValue(name, out window))
		{
			m_windows.Remove(name);
			window.Destroy();
		}
	}

	/// <summary>
	/// Ticks every window once. A tick may remove windows, so the ticks run over a copy and skip
	/// any window removed meanwhile.
	/// </summary>
	public void OnFixedUpdate()
	{
		foreach (KeyValuePair<string, UIWindow> pair in new List<KeyValuePair<string, UIWindow>>(m_windows))
		{
			if (LookupWindow(pair.Key) == pair.Value)
			{
				pair.Value.OnFixedUpdate();
			}
		}
	}

	private static UIWindow CreateWindow(string name)
	{
		Type type = typeof(UIWindow).Assembly.GetType(name);
		if (type != null && type.IsSubclassOf(typeof(UIWindow)))
		{
			return (UIWindow)Activator.CreateInstance(type);
		}
		return new UIWindow();
	}
}
