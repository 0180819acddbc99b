/// <summary>
/// The list of UIGridLoop for either scroll direction, set up with a count of unnamed items (each
/// widget is named by the index of the item it shows).
/// </summary>
public class LoopScrollView : UIGridLoop
{
    /// <summary>
    /// A new list of maxCount items; a horizontal one steps its lines by m_lerpPosX.
    /// </summary>
    public void Init(bool horizontal, int maxCount)
    {
        Setup(horizontal, null, maxCount);
    }
}
