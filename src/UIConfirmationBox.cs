using LuaInterface;
using UnityEngine;

/// <summary>
/// A confirmation with OK and Cancel buttons whose text can change while it is shown.
/// </summary>
public class UIConfirmationBox : UIWindow
{
	private UILabel m_text;

	private UIEventListener m_ok;

	private UIEventListener m_cancel;

	protected override void OnLoad()
	{
		m_text = Window.transform.Find("ConfirmationBox_Text").GetComponent<UILabel>();
		m_ok = UIEventListener.Get(Window.transform.Find("ConfirmationBox_Ok").gameObject);
		m_cancel = UIEventListener.Get(Window.transform.Find("ConfirmationBox_Cancel").gameObject);
	}

	/// <summary>
	/// Shows text; it is logged too, as nothing else shows it here.
	/// </summary>
	public void SetText(string text)
	{
		m_text.text = text;
		Debug.Log(PrefabName + ": " + text);
	}

	/// <summary>
	/// Makes ok and cancel the buttons' only handlers; they decide what each does, hiding
	/// included.
	/// </summary>
	public void Init(UIEventListener.VoidDelegate ok, UIEventListener.VoidDelegate cancel, string text)
	{
		m_ok.onClick = ok;
		m_cancel.onClick = cancel;
		SetText(text);
	}

	/// <summary>
	/// For scripts: either button hides the box, then calls its Lua function (if any) with self
	/// and the button.
	/// </summary>
	public void Init(LuaTable self, object ok, object cancel, string text)
	{
		Init(MessageBox.HideAndCall(this, self, ok), MessageBox.HideAndCall(this, self, cancel), text);
	}
}
