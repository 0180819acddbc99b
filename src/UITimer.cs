using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A countdown shown in labels: TotalTime seconds counted down from StartTime (a RealTime.time
/// moment). Each frame every label in List shows the time left as hh:mm:ss (whole seconds, rounded
/// up), and each callback added with AddCallback runs once, when the time left reaches its time.
/// </summary>
public class UITimer : MonoBehaviour
{
    class TimedCallback
    {
        public float time;
        public EventDelegate.Callback callback;
    }

    public UILabel[] List;
    public float StartTime;
    public float TotalTime;

    readonly List<TimedCallback> m_callbacks = new List<TimedCallback>();

    /// <summary>
    /// callback runs once, in the first frame in which at most time seconds are left.
    /// </summary>
    public void AddCallback(float time, EventDelegate.Callback callback)
    {
        TimedCallback timed = new TimedCallback();
        timed.time = time;
        timed.callback = callback;
        m_callbacks.Add(timed);
    }

    void Update()
    {
        float remaining = Mathf.Max(0f, TotalTime - (RealTime.time - StartTime));
        int seconds = Mathf.CeilToInt(remaining);
        string text = string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        if (List != null)
        {
            foreach (UILabel label in List)
            {
                if (label != null)
                {
                    label.text = text;
                }
            }
        }
        foreach (TimedCallback timed in m_callbacks.ToArray())
        {
            if (remaining <= timed.time)
            {
                m_callbacks.Remove(timed);
                if (timed.callback != null)
                {
                    timed.callback();
                }
            }
        }
    }
}
