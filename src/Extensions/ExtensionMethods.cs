/*
 * Starts one animation on a screen object through a single call. It makes the object active, picks
 * a tween kind from the requested type, and starts it through that tween's Begin method. It then
 * overwrites the start value, delay, play style and, optionally, the curve, and attaches finish
 * callbacks. Every branch follows this order, so the start value comes from the arguments rather
 * than the object's current state. Null means the type had no case or a size tween found no
 * UIWidget.
 */
using Extensions;
using UnityEngine;
using System.Collections.Generic;

namespace Extensions
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// The defaults describe a fade from 1 to 0, zero vectors and sizes of 100 to 100, so
        /// callers pass the values their type uses. For example, a scale call without from starts
        /// at (0,0,0). Arguments the chosen type does not use are ignored, except sizeFrom, which
        /// the hop branch reads as curvature.
        /// </summary>
        public static UITweener SetTween(this GameObject go, TweenType tw,
            PlayStyle playStyle = PlayStyle.Once, float playTime = 1f, float delay = 0,
            Vector3 from = default(Vector3), Vector3 to = default(Vector3), float sizeFrom = 100, float sizeTo = 100,
            float fadeFrom = 1, float fadeTo = 0, AnimationCurve animCurve = null, List<EventDelegate> delList = null)
        {
            // Unity does not run Update on inactive objects, so without this a tween started on a
            // hidden panel would not advance until the panel was shown.
            if (!go.activeSelf)
                go.SetActive(true);

            switch (tw)
            {
                case TweenType.TweenAlpha:
                    // Adds a UIWidget only when none exists, giving the alpha tween something to
                    // fade; the height and width branches never add one.
                    NGUITools.AddMissingComponent<UIWidget>(go);
                    var alp = TweenAlpha.Begin(go, playTime, fadeTo);
                    alp.delay = delay;
                    alp.from = fadeFrom;
                    // The cast goes by underlying number, so PlayStyle members must keep the same
                    // values as UITweener.Style for each style to map correctly; every branch uses
                    // the same cast.
                    alp.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        alp.animationCurve = animCurve;
                    // Callbacks are attached only for PlayStyle.Once; with any other style the
                    // list is ignored. Null entries are skipped.
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(alp.onFinished, del);
                    }
                    return alp;

                case TweenType.TweenScale:
                    // Scale and position use to as the Begin target and from as the start, and
                    // both default to the zero vector.
                    var sca = TweenScale.Begin(go, playTime, to);
                    sca.delay = delay;
                    sca.from = from;
                    sca.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        sca.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(sca.onFinished, del);
                    }
                    return sca;

                case TweenType.TweenPosition:
                    var pos = TweenPosition.Begin(go, playTime, to);
                    pos.delay = delay;
                    pos.from = from;
                    pos.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        pos.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(pos.onFinished, del);
                    }
                    return pos;
                case TweenType.TweenHop:
                    var hop = TweenHop.Begin(go, playTime, to);
                    hop.delay = delay;
                    hop.from = from;
                    // Curvature comes from sizeFrom, so hop calls pass it through that size
                    // argument; left at the default, it is 100.
                    hop.curvature = sizeFrom;
                    hop.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        hop.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(hop.onFinished, del);
                    }
                    return hop;

                case TweenType.TweenRotation:
                    // Identity is passed only to create and start the component. From and to are
                    // then replaced with the Euler-angle vectors given, e.g. (0,0,0) to (0,0,90).
                    var rot = TweenRotation.Begin(go, playTime, Quaternion.identity);
                    rot.delay = delay;
                    rot.from = from;
                    rot.to = to;
                    rot.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        rot.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(rot.onFinished, del);
                    }
                    return rot;

                case TweenType.TweenHeight:
                    var uiHeig = go.GetComponent<UIWidget>();
                    // Size tweens need an existing UIWidget and return null instead of adding one,
                    // so callers must check the result.
                    if (uiHeig == null)
                        return null;
                    // Sizes are truncated to whole pixels: a sizeTo of 150.7 gives 150, and the
                    // default of 100 to 100 changes nothing.
                    var hei = TweenHeight.Begin(uiHeig, playTime, (int) sizeTo);
                    hei.delay = delay;
                    hei.from = (int) sizeFrom;
                    hei.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        hei.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(hei.onFinished, del);
                    }
                    return hei;

                case TweenType.TweenWidth:
                    // Reuses the variable from the height case, because switch cases share one
                    // scope.
                    uiHeig = go.GetComponent<UIWidget>();
                    if (uiHeig == null)
                        return null;
                    var wid = TweenWidth.Begin(uiHeig, playTime, (int) sizeTo);
                    wid.delay = delay;
                    wid.from = (int) sizeFrom;
                    wid.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        wid.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(wid.onFinished, del);
                    }
                    return wid;

                case TweenType.TweenX:
                    // The single-axis slides take their start and end from sizeFrom and sizeTo as
                    // floats, not from the vectors.
                    var tweenX = TweenX.Begin(go, playTime, sizeTo);
                    tweenX.delay = delay;
                    tweenX.from = sizeFrom;
                    tweenX.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        tweenX.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(tweenX.onFinished, del);
                    }
                    return tweenX;

                case TweenType.TweenY:
                    var tweenY = TweenY.Begin(go, playTime, sizeTo);
                    tweenY.delay = delay;
                    tweenY.from = sizeFrom;
                    tweenY.style = (UITweener.Style) playStyle;
                    if (animCurve != null)
                        tweenY.animationCurve = animCurve;
                    if (delList != null && playStyle == PlayStyle.Once)
                    {
                        foreach (var del in delList)
                            if (del != null)
                                EventDelegate.Add(tweenY.onFinished, del);
                    }
                    return tweenY;

                // A type with no case returns null without starting anything, though the object
                // was already activated above.
                default:
                    return null;
            }
        }
    }
}
