using LuaInterface;
using UnityEngine;

/// <summary>
/// A text shown for some seconds, after which the window hides itself.
/// </summary>
public class UIText : UIWindow
{
	private UILabel m_text;

	private float m_timeLeft;

	protected override void OnLoad()
	{
		m_text = Window.transform.Find("UIText_Text").GetComponent<UILabel>();
	}

	/// <summary>
	/// Shows text for seconds of game time; owner is the calling script's table. The text is
	/// logged too, as nothing else shows it here.
	/// </summary>
	public void Init(LuaTable owner, string text, int seconds)
	{
		m_text.text = text;
		m_timeLeft = seconds;
		Debug.Log(PrefabName + ": " + text);
	}

	public override void OnFixedUpdate()
	{
		if (IsVisiable())
		{
			m_timeLeft -= Time.fixedDeltaTime;
			if (m_timeLeft <= 0f)
			{
				Hide();
			}
		}
		base.OnFixedUpdate();
	}
}
