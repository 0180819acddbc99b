using UnityEngine;

/// <summary>
/// A question with OK and Cancel buttons. The callbacks decide what each does, hiding included.
/// </summary>
public class UIMessageOkCancel : UIWindow
{
	private UILabel m_text;

	private UIEventListener m_ok;

	private UIEventListener m_cancel;

	protected override void OnLoad()
	{
		m_text = Window.transform.Find("MessageOkCancel_Text").GetComponent<UILabel>();
		m_ok = UIEventListener.Get(Window.transform.Find("MessageOkCancel_Ok").gameObject);
		m_cancel = UIEventListener.Get(Window.transform.Find("MessageOkCancel_Cancel").gameObject);
	}

	/// <summary>
	/// Shows text and makes ok and cancel the buttons' only handlers; the text is logged too.
	/// </summary>
	public void Init(UIEventListener.VoidDelegate ok, UIEventListener.VoidDelegate cancel, string text)
	{
		m_text.text = text;
		m_ok.onClick = ok;
		m_cancel.onClick = cancel;
		Debug.Log(PrefabName + ": " + text);
	}
}
