/// <summary>
/// The "connecting" window: its prefab is shown as it is, with nothing to bind and no script.
/// </summary>
public class UIConnect : UIWindow
{
	protected override void OnLoad()
	{
	}
}
