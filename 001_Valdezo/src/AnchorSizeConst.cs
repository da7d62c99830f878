using Valdezo.Utility;
using UnityEngine;

/// <summary>
/// アンカーのサイズに関する定数をまとめたクラス
/// </summary>
public static class AnchorSizeConst
{
    /// <summary>
    /// Dialog系のUIObject用の定数
    /// </summary>
    public static class Dialog
    {
        /// <summary>本文テキストの水平方向のマージン</summary>
        public const int BodyTextHorizontalMargin = 60;

        /// <summary>
        /// 入力モード用の定数
        /// </summary>
        public static class InputMode
        {           
            /// <summary>入力モード時のピボット</summary>
            public static readonly UIWidget.Pivot Pivot = UIWidget.Pivot.Top;

            /// <summary>本文テキスト用Anchor</summary>
            public static readonly Anchor BodyLabel = new Anchor(BodyTextHorizontalMargin, -BodyTextHorizontalMargin, 0, -200);

            /// <summary>バックグラウンド用Anchor</summary>
            public static readonly Anchor BackGround = new Anchor(246, -246, 189, -189);
        }

        /// <summary>
        /// NormalDialog用の定数
        /// </summary>
        public static class NormalMode
        {           
            /// <summary>ボタンが表示されている時に使用するピボット</summary>
            public static readonly UIWidget.Pivot Pivot = UIWidget.Pivot.Center;

            /// <summary>バックグラウンド用Anchor</summary>
            public static readonly Anchor BackGround = new Anchor(348, -348, 189, -189);

            /// <summary>本文テキスト用Anchor(ボタンあり)</summary>
            public static readonly Anchor BodyLabel_Normal = new Anchor(BodyTextHorizontalMargin, -BodyTextHorizontalMargin, 0, 10);

            /// <summary>本文テキスト用Anchor(ボタンなし)</summary>
            public static readonly Anchor BodyLabel_NoButton = new Anchor(BodyTextHorizontalMargin, -BodyTextHorizontalMargin, 0, -100);
        }

        /// <summary>
        /// SimpleDialog用の定数
        /// </summary>
        public static class SimpleMode
        {           
            /// <summary>ボタンが表示されている時に使用するピボット</summary>
            public static readonly UIWidget.Pivot Pivot = UIWidget.Pivot.Center;

            /// <summary>バックグラウンド用Anchor</summary>
            public static readonly Anchor BackGround = new Anchor(263, -263, 238, -238);

            /// <summary>本文テキスト用Anchor(ボタンあり)</summary>
            public static readonly Anchor BodyLabel_Normal = new Anchor(BodyTextHorizontalMargin, -BodyTextHorizontalMargin, 0, 70);

            /// <summary>本文テキスト用Anchor(ボタンなし)</summary>
            public static readonly Anchor BodyLabel_NoButton = new Anchor(BodyTextHorizontalMargin, -BodyTextHorizontalMargin, 0, 0);
        }
    }
}
