/*
 * Stretches an object along its local Y axis: the y of its local scale goes from `from` to `to`
 * (MyAnimator resets it through localScale); X and Z stay as they are.
 */
using UnityEngine;

public class TweenY : UITweener
{
    public float from;
    public float to;

    public float value
    {
        get { return transform.localScale.y; }
        set
        {
            Vector3 scale = transform.localScale;
            scale.y = value;
            transform.localScale = scale;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    /// <summary>Starts a stretch from the current local scale y to y.</summary>
    public static TweenY Begin(GameObject go, float duration, float y)
    {
        TweenY comp = UITweener.Begin<TweenY>(go, duration);
        comp.from = comp.value;
        comp.to = y;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
