// Replaces NGUI's UIPlayTween: plays the tweens on its GameObject and runs onFinished once all of
// them have ended.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    TweenRotation[] mPlaying;

    public void Play(bool forward)
    {
        mPlaying = GetComponents<TweenRotation>();
        foreach (TweenRotation tween in mPlaying)
        {
            tween.Play(forward);
        }
    }

    void Update()
    {
        if (mPlaying == null)
        {
            return;
        }
        foreach (TweenRotation tween in mPlaying)
        {
            if (tween != null && tween.enabled)
            {
                return;
            }
        }
        mPlaying = null;
        EventDelegate.Execute(onFinished);
    }
}
