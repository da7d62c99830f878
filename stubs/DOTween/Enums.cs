// Stand-in for DOTween's enums and delegates (DG.Tweening, DG.Tweening.Core).
namespace DG.Tweening
{
    /// <summary>
    /// Declares ease, rotate and log enums and the tween delegates; RotateMode and LogBehaviour
    /// have one member each here, while DOTween has more.
    /// </summary>
    public enum Ease
    {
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

    public enum RotateMode
    {
        Fast,
    }

    public enum LogBehaviour
    {
        ErrorsOnly,
    }
}

namespace DG.Tweening.Core
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);
}
