/*
 * Holds animation curves assigned in the Inspector on one scene object and hands them out by enum
 * through a static lookup. Awake stores the component in the static instance, and GetCurve reads
 * fields from that instance. GetCurve can therefore only be used after this object has woken.
 * Called earlier, instance is null and any matched case throws a NullReferenceException.
 */
using UnityEngine;
using TordeRex;

public class AnimCurves : MonoBehaviour
{
    public static AnimCurves instance;

    /// <summary>
    /// Each field pairs with the Curve member of the same name in GetCurve, so a new curve needs
    /// both a field here and a case there.
    /// </summary>
    public AnimationCurve easeOutCirc;
    public AnimationCurve easeOutBack;
    public AnimationCurve easeInBack;
    public AnimationCurve btnPressedCurve;
    public AnimationCurve btnReleasedCurve;
    public AnimationCurve btnSelectedCurve;
    public AnimationCurve islandPressedCurve;
    public AnimationCurve islandReleasedCurve;
    public AnimationCurve powerUpRippleCurve;
    public AnimationCurve shakeMoreKeysCurve;
    public AnimationCurve msg1ScaleCurve;
    public AnimationCurve msg2ScaleCurve;
    public AnimationCurve msg1FadeCurve;
    public AnimationCurve msg2FadeCurve;
    public AnimationCurve mainMenuScaleCurve;
    public AnimationCurve flashFadeCurve;
    public AnimationCurve MergeRewardCurve; 
    public AnimationCurve rippleCurve; 
    public AnimationCurve floatingCurve;
    public AnimationCurve rewardFadeOutCurve; 
    public AnimationCurve puzzleMoveCurve; 
  
    /// <summary>
    /// The last AnimCurves to wake replaces instance, so a second copy in a scene silently takes
    /// over every lookup.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Maps each Curve value to the field of the same name on the current instance. For example,
    /// Curve.easeOutBack yields instance.easeOutBack.
    /// </summary>
    public static AnimationCurve GetCurve(Curve curve)
    {
        switch (curve)
        {
            case Curve.easeOutBack: return instance.easeOutBack;
            case Curve.easeInBack: return instance.easeInBack;
            case Curve.easeOutCirc: return instance.easeOutCirc;
            case Curve.rewardFadeOutCurve: return instance.rewardFadeOutCurve;
            case Curve.shakeMoreKeysCurve:
                return instance.shakeMoreKeysCurve;
            case Curve.btnPressedCurve:
                return instance.btnPressedCurve;
            case Curve.btnReleasedCurve:
                return instance.btnReleasedCurve;
            case Curve.btnSelectedCurve:
                return instance.btnSelectedCurve;
            case Curve.islandPressedCurve:
                return instance.islandPressedCurve;
            case Curve.islandReleasedCurve:
                return instance.islandReleasedCurve;
            case Curve.powerUpRippleCurve:
                return instance.powerUpRippleCurve;
            case Curve.msg1ScaleCurve:
                return instance.msg1ScaleCurve;
            case Curve.msg2ScaleCurve:
                return instance.msg2ScaleCurve;
            case Curve.msg1FadeCurve:
                return instance.msg1FadeCurve;
            case Curve.msg2FadeCurve:
                return instance.msg2FadeCurve;
            case Curve.mainMenuScaleCurve:
                return instance.mainMenuScaleCurve;
            case Curve.MergeRewardCurve:
                return instance.MergeRewardCurve;
            case Curve.flashFadeCurve:
                return instance.flashFadeCurve;
            case Curve.rippleCurve:
                return instance.rippleCurve;
            case Curve.floatingCurve:
                return instance.floatingCurve;
            case Curve.puzzleMoveCurve:
                return instance.puzzleMoveCurve;

        }
        // Any Curve value with no case above reaches this line, so callers get null rather than an
        // exception and must check before evaluating it.
        return null;
    }
}
