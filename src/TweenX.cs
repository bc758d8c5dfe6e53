/*
 * Stretches an object along its local X axis: the x of its local scale goes from `from` to `to`
 * (MyAnimator resets it through localScale); Y and Z stay as they are.
 */
using UnityEngine;

public class TweenX : UITweener
{
    public float from;
    public float to;

    public float value
    {
        get { return transform.localScale.x; }
        set
        {
            Vector3 scale = transform.localScale;
            scale.x = value;
            transform.localScale = scale;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    /// <summary>Starts a stretch from the current local scale x to x.</summary>
    public static TweenX Begin(GameObject go, float duration, float x)
    {
        TweenX comp = UITweener.Begin<TweenX>(go, duration);
        comp.from = comp.value;
        comp.to = x;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
