// Replaces NGUI's TweenRotation: after Play, turns its transform's local rotation from the Euler
// angles from to those of to (or back) over duration seconds of the frame loop, then disables
// itself.
using AnimationOrTween;
using UnityEngine;

public class TweenRotation : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;

    bool mPlaying;
    float mFactor;
    Direction mDirection = Direction.Forward;

    /// <summary>
    /// Runs from the start of the given direction: from → to forward, to → from in reverse.
    /// </summary>
    public void Play(bool forward)
    {
        mDirection = forward ? Direction.Forward : Direction.Reverse;
        mFactor = forward ? 0f : 1f;
        mPlaying = true;
        enabled = true;
    }

    void Update()
    {
        if (!mPlaying)
        {
            return;
        }
        float end = mDirection == Direction.Forward ? 1f : 0f;
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + (int)mDirection * Time.deltaTime / duration) : end;
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, mFactor));
        if (mFactor == end)
        {
            mPlaying = false;
            enabled = false;
        }
    }
}
