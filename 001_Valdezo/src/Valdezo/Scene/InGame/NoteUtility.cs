/*
 * Shared constants and static helpers for in-game notes: pool sizes with clamp helpers, timing
 * windows that grade a hit by its offset in seconds, flick angle and distance thresholds, a
 * left/right swipe check, and a test for whether a note has passed its button. Every member is
 * static and keeps no state, so callers may use them in any order.
 */
namespace Valdezo.Scene.InGame
{
    using System;
    using UnityEngine;

    public static class NoteUtility
    {
        #region  定数

        public const int NoteNormalPool = 30;   //初期プールしておくノートの数
        public const int NoteLongPool = 15;

        /// <summary>
        /// The clamp helpers below keep a requested pool between the initial and maximum counts,
        /// e.g. 80 normal notes becomes 60 and 10 becomes 30.
        /// </summary>
        public const int NoteNormalPoolMax = 60;   //ノートプールの上限数
        public const int NoteLongPoolMax = 30;


        public const int PerfectFrameInterval = 3;
        public const int GreatFrameInterval = 8;
        public const int GoodFrameInterval = 15;
        public const int BadFrameInterval = 20;
        public const int MissFrameInterval = 25;

        /// <summary>
        /// Each second window equals the matching frame window divided by 60: 3/60 = 0.05, 8/60 =
        /// 4/30, 15/60 = 0.25, 20/60 = 1/3, 25/60.
        /// </summary>
        public const float PerfectSecondInterval = 0.05f;         //PERFECT
        public const float GreatSecondInterval = 4 / 30f;        //GREAT
        public const float GoodSecondInterval = 0.25f;            //GOOD
        public const float BadSecondInterval = 1 / 3f;            //BAD
        public const float MissSecondInterval = 25 / 60f;         //MISS

        public const float NoteRotationSpeed = 360f; 

        /// <summary>
        /// Four angle pairs in degrees; in the third pair the start (300) is above the end (60), so
        /// that range spans the wrap through 0/360.
        /// </summary>
        public static readonly float[][] flickRecognizeDegree = new float[][]{ new float[] { 45f, 135f }, new float[] { 225f, 315f, }, new float[] { 300f, 60f }, new float[] { 120f, 240f } };

        /// <summary>
        /// As a squared value, 0.125 corresponds to a distance of about 0.354 units.
        /// </summary>
        public const float FlickRecognizeDistanceSquared = 0.125f;
        public const float NoteAnimationSec = 0.5f;


        #endregion

        /// <summary>
        /// The sign is dropped, so early and late taps grade alike; windows are tested from
        /// narrowest outward with strict less-than, so exactly 0.05 grades Great, and -0.2 becomes
        /// 0.2 and grades Good; anything from 25/60 upward returns None.
        /// </summary>
        public static NoteResultType GetResult( float diffSecond)
        {
            diffSecond = Mathf.Abs( diffSecond );

            if (diffSecond < PerfectSecondInterval) return NoteResultType.Perfect;
            if (diffSecond < GreatSecondInterval) return NoteResultType.Great;
            if (diffSecond < GoodSecondInterval) return NoteResultType.Good;
            if (diffSecond < BadSecondInterval) return NoteResultType.Bad;
            if (diffSecond < MissSecondInterval) return NoteResultType.Miss;

            return NoteResultType.None;
        }

        public static Direction GetFlickSideDirection(Vector2 began, Vector2 current)
        {
            // Equal points give None before any comparison; only x is compared, so a purely
            // vertical move also ends in None.
            if (began.Equals(current)) return Direction.None;

            if (began.x > current.x) return Direction.Left;
            if (began.x < current.x) return Direction.Right;

            return Direction.None;
        }

        /// <summary>
        /// ボタンの位置から指定のノーツが通り過ぎたか取得
        /// </summary>
        public static bool IsThroughButton(ButtonBase button, Vector2 notePos)
        {
            // notePos is compared directly with the button's local position, so it must be in the
            // same space; Girl1-3 and the leader count a note as passed at or left of the button,
            // MirrorBall uses y instead, Guest and Girl4-6 use the opposite x test, and any other
            // type returns false.
            switch (button.ButtonType_)
            {
            case ButtonType.Girl1:
            case ButtonType.Girl2:
            case ButtonType.Girl3:
            case ButtonType.GirlLeader:
            {
                Vector3 buttonPos = button.CachedTransform_.localPosition;
                return buttonPos.x >= notePos.x;//右からの場合　Button.x > Note.x
            }
            case ButtonType.MirrorBall:
            {
                Vector3 buttonPos = button.CachedTransform_.localPosition;
                return buttonPos.y >= notePos.y;
            }
            case ButtonType.GirlGuest:
            case ButtonType.Girl4:
            case ButtonType.Girl5:
            case ButtonType.Girl6:
                return button.CachedTransform_.localPosition.x <= notePos.x;//左からの場合　Note.x > Button.x
            }

            return false;
        }
        public static int ClampNormalNotePool(int pool)
        {
            return Mathf.Clamp( pool, NoteNormalPool, NoteNormalPoolMax );
        }

        public static int ClampLongNotePool(int pool)
        {
            return Mathf.Clamp( pool, NoteLongPool, NoteLongPoolMax );
        }
    }
}
