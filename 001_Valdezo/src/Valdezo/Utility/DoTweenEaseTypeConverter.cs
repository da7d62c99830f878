/*
 * Translates the project's DoTweenEaseType into DOTween's DG.Tweening.Ease, pairing each member
 * with the Ease member of the same name.
 */
using System;
using Valdezo.Debug;

namespace Valdezo.Utility
{
    /// <summary>
    /// DoTweenのEase列挙型変換クラス
    /// </summary>
    public class DoTweenEaseTypeConverter
    {
        /// <summary>
        /// DoTweenのEase列挙型へ変換
        /// </summary>
        public static DG.Tweening.Ease ConvertEase(DoTweenEaseType type)
        {
            // Members are paired by name in explicit cases, not by casting, so the two enums do
            // not need the same numeric values. A new DoTweenEaseType member needs its own case
            // here or it ends up in the default.
            switch (type)
            {
            case DoTweenEaseType.Unset: return DG.Tweening.Ease.Unset;
            case DoTweenEaseType.Linear: return DG.Tweening.Ease.Linear;
            case DoTweenEaseType.InSine: return DG.Tweening.Ease.InSine;
            case DoTweenEaseType.OutSine: return DG.Tweening.Ease.OutSine;
            case DoTweenEaseType.InOutSine: return DG.Tweening.Ease.InOutSine;
            case DoTweenEaseType.InQuad: return DG.Tweening.Ease.InQuad;
            case DoTweenEaseType.OutQuad: return DG.Tweening.Ease.OutQuad;
            case DoTweenEaseType.InOutQuad: return DG.Tweening.Ease.InOutQuad;
            case DoTweenEaseType.InCubic: return DG.Tweening.Ease.InCubic;
            case DoTweenEaseType.OutCubic: return DG.Tweening.Ease.OutCubic;
            case DoTweenEaseType.InOutCubic: return DG.Tweening.Ease.InOutCubic;
            case DoTweenEaseType.InQuart: return DG.Tweening.Ease.InQuart;
            case DoTweenEaseType.OutQuart: return DG.Tweening.Ease.OutQuart;
            case DoTweenEaseType.InOutQuart: return DG.Tweening.Ease.InOutQuart;
            case DoTweenEaseType.InQuint: return DG.Tweening.Ease.InQuint;
            case DoTweenEaseType.OutQuint: return DG.Tweening.Ease.OutQuint;
            case DoTweenEaseType.InOutQuint: return DG.Tweening.Ease.InOutQuint;
            case DoTweenEaseType.InExpo: return DG.Tweening.Ease.InExpo;
            case DoTweenEaseType.OutExpo: return DG.Tweening.Ease.OutExpo;
            case DoTweenEaseType.InOutExpo: return DG.Tweening.Ease.InOutExpo;
            case DoTweenEaseType.InCirc: return DG.Tweening.Ease.InCirc;
            case DoTweenEaseType.OutCirc: return DG.Tweening.Ease.OutCirc;
            case DoTweenEaseType.InOutCirc: return DG.Tweening.Ease.InOutCirc;
            case DoTweenEaseType.InElastic: return DG.Tweening.Ease.InElastic;
            case DoTweenEaseType.OutElastic: return DG.Tweening.Ease.OutElastic;
            case DoTweenEaseType.InOutElastic: return DG.Tweening.Ease.InOutElastic;
            case DoTweenEaseType.InBack: return DG.Tweening.Ease.InBack;
            case DoTweenEaseType.OutBack: return DG.Tweening.Ease.OutBack;
            case DoTweenEaseType.InOutBack: return DG.Tweening.Ease.InOutBack;
            case DoTweenEaseType.InBounce: return DG.Tweening.Ease.InBounce;
            case DoTweenEaseType.OutBounce: return DG.Tweening.Ease.OutBounce;
            case DoTweenEaseType.InOutBounce: return DG.Tweening.Ease.InOutBounce;
            // The two internal members are passed through as well, so they can be chosen from
            // project data.
            case DoTweenEaseType.INTERNAL_Zero: return DG.Tweening.Ease.INTERNAL_Zero;
            case DoTweenEaseType.INTERNAL_Custom: return DG.Tweening.Ease.INTERNAL_Custom;
            // An out-of-range value, such as an int cast to DoTweenEaseType, is logged and gives
            // Unset. This is the same result as the Unset case, so callers cannot tell the two
            // apart.
            default:
                Log.Error("not found DoTweenEaseType (Type: " + type + ")");
                return DG.Tweening.Ease.Unset;
            }
        }
    }
}
