/*
 * Tween enable choice: leave the target as it is, or enable it and then play.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay
    }
}
