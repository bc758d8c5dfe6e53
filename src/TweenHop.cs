/*
 * Moves an object along an arc: its local position goes from `from` to `to` while it rises by up to
 * `curvature` units half-way, as a piece hops onto a card cell. A negative curvature dips instead.
 */
using UnityEngine;

public class TweenHop : UITweener
{
    public Vector3 from;
    public Vector3 to;
    /// <summary>Height of the arc at its middle, in local units.</summary>
    public float curvature = 100f;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // sin(pi * f) is 0 at both ends and 1 half-way, so the hop starts and lands on the line.
        value = from * (1f - factor) + to * factor + Vector3.up * (Mathf.Sin(Mathf.PI * factor) * curvature);
    }

    /// <summary>Starts a hop from the current local position to pos.</summary>
    public static TweenHop Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenHop comp = UITweener.Begin<TweenHop>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
