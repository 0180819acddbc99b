// Replaces NGUI's EventDelegate: a callback kept in a list of handlers (such as
// UIPlayTween.onFinished) and run with the rest of the list.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback callback)
    {
        mCallback = callback;
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
    }

    /// <summary>
    /// Adds callback to list unless the list already holds it.
    /// </summary>
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null)
        {
            return;
        }
        foreach (EventDelegate del in list)
        {
            if (del.mCallback == callback)
            {
                return;
            }
        }
        list.Add(new EventDelegate(callback));
    }

    /// <summary>
    /// Runs every handler of list; handlers may change the list while it runs.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }
}
