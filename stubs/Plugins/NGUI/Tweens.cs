// Stand-in for NGUI's tweens: UITweener and TweenScale, TweenPosition, TweenAlpha, TweenRotation,
// TweenColor, TweenHeight, TweenWidth. A tween runs over frames in Update from `from` to `to`, then
// calls onFinished through EventDelegate and stops (Once) or goes on (Loop, PingPong).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Only four easings are offered here, while NGUI's UITweener.Method also has BounceIn and
    /// BounceOut.
    /// </summary>
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished list is being run.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = LinearCurve();
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>
    /// While the finish callbacks run: the list being run, taken out of onFinished. A callback that
    /// removes itself from it is not put back into onFinished afterwards. Null at all other times.
    /// </summary>
    [System.NonSerialized]
    public List<EventDelegate> mTemp;

    bool mStarted;
    float mStartTime;
    float mFactor;
    float mDirection = 1f;

    static AnimationCurve LinearCurve()
    {
        return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    }

    /// <summary>How far along the tween is, 0 to 1.</summary>
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = PluginMath.Clamp01(value); }
    }

    float amountPerDelta
    {
        get { return duration > 0f ? mDirection / duration : mDirection * 1000f; }
    }

    protected void OnDisable()
    {
        mStarted = false;
    }

    protected void Update()
    {
        // This stub always uses Time.time and Time.deltaTime, so the delay and every step follow
        // Time.timeScale. NGUI's UITweener has ignoreTimeScale, on by default, which runs tweens
        // on real time instead.
        float time = Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;

        mFactor += amountPerDelta * Time.deltaTime;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        if (style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = PluginMath.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finish();
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void Finish()
    {
        UITweener before = current;
        current = this;
        mTemp = onFinished;
        onFinished = new List<EventDelegate>();
        try
        {
            EventDelegate.Execute(mTemp);
        }
        finally
        {
            // Callbacks that are still in the list (not one-shot, not removed) stay for next time.
            foreach (EventDelegate del in mTemp)
                if (del != null && !del.oneShot) EventDelegate.Add(onFinished, del);
            mTemp = null;
            current = before;
        }
    }

    /// <summary>Applies the tween at the given factor, through the method's easing and the curve.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = PluginMath.Clamp01(factor);
        const float half = 0.5f * (float)System.Math.PI;
        switch (method)
        {
            case Method.EaseIn: val = 1f - (float)System.Math.Sin(half * (1f - val)); break;
            case Method.EaseOut: val = (float)System.Math.Sin(half * val); break;
            case Method.EaseInOut:
                val = val - (float)System.Math.Sin(val * 2f * (float)System.Math.PI) / (2f * (float)System.Math.PI);
                break;
        }
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null) onFinished.Remove(del);
        if (mTemp != null) mTemp.Remove(del);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction (the `to` end when reversed); the delay starts again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>The object's tween of type T (added when missing), restarted forward from 0.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.method = Method.Linear;
        comp.animationCurve = LinearCurve();
        comp.enabled = true;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenRotation : UITweener
{
    /// <summary>Euler angles.</summary>
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    UIRect rect
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            if (mRect == null) mRect = GetComponentInChildren<UIRect>();
            return mRect;
        }
    }

    /// <summary>The alpha of the object's widget or panel.</summary>
    public float value
    {
        get { return rect != null ? rect.alpha : mAlpha; }
        set { mAlpha = value; if (rect != null) rect.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = PluginMath.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;
    Color mColor = Color.white;

    UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

    public Color value
    {
        // Without a UIWidget, this stub only stores the colour in a field. NGUI's TweenColor can
        // also colour a Light or a renderer.
        get { return widget != null ? widget.color : mColor; }
        set { mColor = value; if (widget != null) widget.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = new Color(PluginMath.Lerp(from.r, to.r, factor), PluginMath.Lerp(from.g, to.g, factor),
            PluginMath.Lerp(from.b, to.b, factor), PluginMath.Lerp(from.a, to.a, factor));
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget mWidget;
    UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

    public int value
    {
        // Without a UIWidget, this stub reads `from` and drops every write, so nothing changes.
        // NGUI's TweenHeight requires a UIWidget on its object.
        get { return widget != null ? widget.height : from; }
        set { if (widget != null) widget.height = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = PluginMath.Round(from * (1f - factor) + to * factor);
    }

    public static TweenHeight Begin(UIWidget widget, float duration, int height)
    {
        TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
        comp.mWidget = widget;
        comp.from = widget.height;
        comp.to = height;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget mWidget;
    UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

    public int value
    {
        // As in TweenHeight, a missing UIWidget makes this stub read `from` and drop writes,
        // whereas NGUI's TweenWidth requires a UIWidget.
        get { return widget != null ? widget.width : from; }
        set { if (widget != null) widget.width = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = PluginMath.Round(from * (1f - factor) + to * factor);
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
        comp.mWidget = widget;
        comp.from = widget.width;
        comp.to = width;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
