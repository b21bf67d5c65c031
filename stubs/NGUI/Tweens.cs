// Stand-in for the NGUI UI kit: the tweens (UITweener, TweenAlpha, TweenPosition, TweenScale), the typewriter
// effect and EventDelegate. They run on the frame loop (Time.deltaTime) and call back their onFinished handlers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A handler that a widget calls back: a method of a script (kept by name, as the inspector keeps it) or any callback.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField]
    private MonoBehaviour mTarget;
    [SerializeField]
    private string mMethodName;
    [NonSerialized]
    private Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
        if (call != null && call.Target is MonoBehaviour target)
        {
            mTarget = target;
            mMethodName = call.Method.Name;
        }
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>Calls the handler; a script's method is not called once the script is destroyed.</summary>
    public void Execute()
    {
        if ((object)mTarget != null)
        {
            if (mTarget)
            {
                PlayerLoop.CallByName(mTarget, mMethodName, null);
            }
        }
        else if (mCallback != null)
        {
            mCallback();
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            del?.Execute();
        }
    }
}

/// <summary>Moves a factor from 0 to 1 (forward) or back (reverse) over its duration, eased by its curve;
/// the subclasses apply the eased value. A tween that ends (style Once) disables itself and calls onFinished.</summary>
public class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private float mDirection = 1f;

    void Update()
    {
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
        if (style == Style.Loop)
        {
            mFactor -= (float)Math.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void PlayForward()
    {
        mDirection = 1f;
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction, applied at once.</summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    private void Sample(float factor, bool isFinished)
    {
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor, isFinished);
    }

    protected virtual void OnUpdate(float factor, bool isFinished)
    {
    }
}

/// <summary>Fades the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float value = from + (to - from) * factor;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = value;
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = value;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from + (to - from) * factor;
    }
}

/// <summary>Types the label on its object out letter by letter; new text (or ResetToBeginning) starts it over,
/// and onFinished is called when the whole text shows.</summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private string mFullText;
    private string mShown;
    private float mElapsed;
    private bool mTyping;
    private bool mReset = true;

    void OnEnable()
    {
        mReset = true;
    }

    public void ResetToBeginning()
    {
        mReset = true;
    }

    void Update()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }
        if (label.text != mShown)
        {
            mFullText = label.text;
            mReset = true;
        }
        if (mReset)
        {
            mReset = false;
            mFullText = mFullText ?? label.text;
            mElapsed = 0f;
            mTyping = true;
        }
        if (!mTyping)
        {
            return;
        }
        mElapsed += Time.deltaTime;
        int count = charsPerSecond > 0 ? Math.Min(mFullText.Length, (int)(mElapsed * charsPerSecond)) : mFullText.Length;
        mShown = mFullText.Substring(0, count);
        label.text = mShown;
        if (count == mFullText.Length)
        {
            mTyping = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
