/*
 * Describes a dialog animation as a type tag plus hide and show values for position, scale,
 * rotation and fade. Each subclass constructor sets the tag, the one pair its animation uses and
 * the two fades. Every other field keeps the base class's initial value.
 */
using UnityEngine;

namespace Valdezo.Dialog
{
    /// <summary>
    /// Initial values are zero for both positions, 1 for ShowScale and ShowFade, and 0 for
    /// HideScale, both rotations and HideFade. Animationtype_ keeps the enum's default until a
    /// subclass sets it.
    /// </summary>
    public class DialogAnimeParam
    {
        /// <summary>発動するアニメ種類</summary>
        public DialogAnimationType Animationtype_;

        /// <summary>終了地点、開始地点で通常使われないのは初期値です</summary>
        public Vector2 ShowPosition_ = Vector2.zero;

        /// <summary>開始地点</summary>
        public Vector2 HidePosition_ = Vector2.zero;

        /// <summary>終了サイズ</summary>
        public float ShowScale_ = 1.0f;

        /// <summary>開始サイズ</summary>
        public float HideScale_;

        /// <summary>終了角度</summary>
        public float ShowRotation_;

        /// <summary>開始角度</summary>
        public float HideRotation_;

        /// <summary>表示終了時透明度</summary>
        public float ShowFade_ = 1.0f;

        /// <summary>非表示時透明度</summary> 
        public float HideFade_;

    }

    public class ScalingDialogAnimeParam : DialogAnimeParam
    {
        /// <summary>
        /// 拡大表示アニメ用バラメータ
        /// </summary>
        /// <param name="inHideScale">非表示時スケール</param>
        /// <param name="inShowScale">表示終了時スケール</param>
        /// <param name="inHideFade">非表示時透明度</param>
        /// <param name="inShowFade">表示時透明度</param>
        public ScalingDialogAnimeParam(float inHideScale, float inShowScale,
            float inHideFade = 0.0f, float inShowFade = 1.0f)
        {
            // Example: new ScalingDialogAnimeParam(0.5f, 1.0f) gives HideScale 0.5, ShowScale 1,
            // HideFade 0 and ShowFade 1, and leaves positions and rotations at zero.
            Animationtype_ = DialogAnimationType.Scaling;
            HideScale_ = inHideScale;
            ShowScale_ = inShowScale;
            HideFade_ = inHideFade;
            ShowFade_ = inShowFade;
        }
    }

    public class SliderDialogAnimeParam : DialogAnimeParam
    {
        /// <summary>
        /// スライドアニメ用バラメータ
        /// </summary>
        /// <param name="inHidePos">非表示時座標</param>
        /// <param name="inShowPos">表示終了時座標</param>
        /// <param name="inHideFade">非表示時透明度</param>
        /// <param name="inShowFade">表示時透明度</param>
        public SliderDialogAnimeParam(Vector2 inHidePos, Vector2 inShowPos, 
            float inHideFade = 0.0f, float inShowFade = 1.0f)
        {
            // Scale fields are not set here, so a slide keeps ShowScale 1 and HideScale 0 from the
            // base class.
            Animationtype_ = DialogAnimationType.Slide;
            HidePosition_ = inHidePos;
            ShowPosition_ = inShowPos;
            HideFade_ = inHideFade;
            ShowFade_ = inShowFade;
        }
    }

    public class RotationDialogAnimeParam : DialogAnimeParam
    {
        /// <summary>
        /// 回転アニメ用バラメータ
        /// </summary>
        /// <param name="inHideRotation">非表示時角度</param>
        /// <param name="inShowRotation">表示終了時角度</param>
        /// <param name="inHideFade">非表示時透明度</param>
        /// <param name="inShowFade">表示時透明度</param>
        public RotationDialogAnimeParam(float inHideRotation, float inShowRotation,
            float inHideFade = 0.0f, float inShowFade = 1.0f)
        {
            // As in the other subclasses, leaving out both fade arguments gives a fade from 0 to
            // 1.
            Animationtype_ = DialogAnimationType.Rotation;
            HideRotation_ = inHideRotation;
            ShowRotation_ = inShowRotation;
            HideFade_ = inHideFade;
            ShowFade_ = inShowFade;
        }
    }
}
