/*
 * Lists tween ease kinds, one member per ease, numbered implicitly from 0 for Unset up to 33 for
 * INTERNAL_Custom.
 */
namespace Valdezo.Utility
{
    /// <summary>
    /// Tween eases, one for each DG.Tweening.Ease.
    /// </summary>
    public enum DoTweenEaseType : int
    {
        /// <summary>
        /// Each value is its position in this list, so inserting or moving a member renumbers every
        /// member after it.
        /// </summary>
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
        INTERNAL_Zero,
        INTERNAL_Custom,
    }
}
