using UnityEngine;

/// <summary>
/// The loading screen: a text for the current step, the progress as a percentage and a
/// background that can be hidden.
/// </summary>
public class UILoading : UIWindow
{
	private static readonly string[] RandomTexts =
	{
		"Loading...",
		"Gathering the guild...",
		"Preparing the battlefield...",
	};

	private UILabel m_text;

	private UILabel m_progress;

	private GameObject m_back;

	protected override void OnLoad()
	{
		m_text = Window.transform.Find("Loading_Text").GetComponent<UILabel>();
		m_progress = Window.transform.Find("Loading_Progress").GetComponent<UILabel>();
		m_back = Window.transform.Find("Loading_Back").gameObject;
	}

	public void SetText(string text)
	{
		m_text.text = text;
	}

	/// <summary>
	/// progress runs from 0 to 1 and shows as whole percent.
	/// </summary>
	public void SetProgress(float progress)
	{
		m_progress.text = (int)(progress * 100f) + "%";
	}

	public void SetRandomText()
	{
		SetText(RandomTexts[Random.Range(0, RandomTexts.Length)]);
	}

	public void SetBack(bool show)
	{
		m_back.SetActive(show);
	}
}
