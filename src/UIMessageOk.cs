using UnityEngine;

/// <summary>
/// A message with one OK button. The callback decides what OK does, hiding included.
/// </summary>
public class UIMessageOk : UIWindow
{
	private UILabel m_text;

	private UIEventListener m_ok;

	protected override void OnLoad()
	{
		m_text = Window.transform.Find("MessageOk_Text").GetComponent<UILabel>();
		m_ok = UIEventListener.Get(Window.transform.Find("MessageOk_Ok").gameObject);
	}

	/// <summary>
	/// Shows text and makes callback the OK button's only handler. The text is logged too, as
	/// nothing else shows it here.
	/// </summary>
	public void Init(UIEventListener.VoidDelegate callback, string text)
	{
		m_text.text = text;
		m_ok.onClick = callback;
		Debug.Log(PrefabName + ": " + text);
	}
}
