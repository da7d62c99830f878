/*
 * Sets up the top-left home controls, which exist as a 3d and a 2d container. SetUp wires the
 * mode-change callback into both containers and the 3d background click into the 3d one, and
 * resets the 3d balloon. It then reads the home type from HomeSetting and shows only the matching
 * container. The shine effect on the mode-change buttons is set for both containers at once. It is
 * allowed only while the mode-change flag is unset and the player has cleared at least one stage
 * in the story, daily or special lists. ShowBalloon is forwarded to the 3d container only.
 */
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// マイページ左上コンテナ.
    /// </summary>
    public class MyPageLeftTopContainer : MonoBehaviour
    {
        /// <summary>
        /// Serializable nested classes filled in the inspector; each holds one container object and
        /// its buttons.
        /// </summary>
        [SerializeField] private Container3d container3d;  // 3dコンテナ
        [SerializeField] private Container2d container2d;  // 2dコンテナ

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="changeHomeModeEvent">ホームモード変更時コールバック.</param>
        /// <param name="click3dEvent">3d背景クリック時コールバック.</param>
        public void SetUp(EventDelegate changeHomeModeEvent, EventDelegate click3dEvent)
        {
            // Both containers are wired whichever one is shown.
            container3d.SetUp(changeHomeModeEvent, click3dEvent);
            container2d.SetUp(changeHomeModeEvent);

            // GetHomeType never returns Invalid and saves Home_3d when the stored value is
            // unusable, so the last branch below only catches other HomeType values.
            HomeType type = HomeSetting.GetHomeType();
            if(type == HomeType.Home_3d)
            {
                container3d.Visible = true;
                container2d.Visible = false;
                SetUpShineEffect();
            }
            else if(type == HomeType.Home_2d)
            {
                container3d.Visible = false;
                container2d.Visible = true;
                SetUpShineEffect();
            }
            else
            {
                // ここにこない判定。
                container2d.Visible = false;
                container3d.Visible = false;
                Valdezo.Debug.Log.Error("containerType is invalid.");
            }
        }

        /// <summary>
        /// シャインエフェクトのセットアップ.
        /// </summary>
        private void SetUpShineEffect()
        {
            // シャインエフェクトを再生しないAPIフラグが立っている場合、シャインエフェクトは表示しない
            // ストーリー（常設＋期間限定）のプレイ回数が0回の場合表示しない
            bool isStagePlayOnceMore = false;
            // Once IsCHangedHomeButton is set, as ToggleHomeType does, the stage lists are not
            // checked and the shine stays off.
            if (!DataManager.UserPreference.IsCHangedHomeButton)
            {
                isStagePlayOnceMore = CheckStagePlayOnceMore();
            }

            // シャインエフェクト再生
            SetShineEffectEnable(isStagePlayOnceMore);
        }

        /// <summary>
        /// ストーリー（常設＋期間限定）をプレイしたかどうかのチェック.
        /// </summary>
        /// <returns>プレイした場合true.しなかった場合false.</returns>
        private bool CheckStagePlayOnceMore()
        {
            // ストーリー チェックを行う.
            foreach (var stage in DataManager.PlayerData.StageList)
            {
                // Returns at the first stage with a clear, so later lists are scanned only when
                // earlier ones have none; a single cleared daily stage is enough even with no
                // story clears.
                if (stage.StageInfo.ClearCount > 0)
                {
                    return true;
                }
            }

            // 期間イベント チェックを行う.
            foreach (var stage in DataManager.PlayerData.DailyStageList)
            {
                if (stage.StageInfo.ClearCount > 0)
                {
                    return true;
                }
            }

            // 特別イベント チェックを行う.
            foreach (var stage in DataManager.PlayerData.SpecialStageList)
            {
                if (stage.StageInfo.ClearCount > 0)
                {
                    return true;
                }
            }
            
            // どのステージもプレイしていない場合 false.
            return false;
        }

        /// <summary>
        /// シャインエフェクトの再生許可設定.
        /// </summary>
        /// <param name="isEnable">true=再生を許可する.false=再生を許可しない.</param>
        private void SetShineEffectEnable(bool isEnable)
        {
            // Applied to both containers, so the hidden one already carries the same setting.
            container3d.SetShineEffectEnable(isEnable);
            container2d.SetShineEffectEnable(isEnable);
        }
        
        /// <summary>
        /// ふきだし表示.
        /// </summary>
        public void ShowBalloon()
        {
            // Forwards to the 3d container whichever container is visible; the 2d container has no
            // balloon.
            container3d.ShowBalloon();
        }

        /// <summary>
        /// 3d背景コンテナ.
        /// </summary>
        [System.Serializable]
        private class Container3d
        {
            [SerializeField] private GameObject container;  // コンテナ
            [SerializeField] private UIButton changeButton; // ホームモード変更ボタン
            [SerializeField] private Animation shineAnimation;  // ホームモード変更ボタンのシャインアニメーション
            [SerializeField] private UIButton transitionButton; // 3d背景内遷移ボタン
            [SerializeField] private CenterGirlBalloon centerGirlBalloon;   // ふきだし

            /// <summary>
            /// The setter stores the flag and toggles the GameObject only when a container is
            /// assigned, so the flag is kept even without one.
            /// </summary>
            private bool visible = false;

            internal bool Visible
            {
                get
                {
                    return visible;
                }
                set
                {
                    visible = value;
                    if (container != null)
                    {
                        container.SetActive(visible);
                    }
                }
            }

            /// <summary>
            /// セットアップ.
            /// </summary>
            /// <param name="changeHomeModeEvent">ホームモード変更時コールバック.</param>
            /// <param name="click3dEvent">3d背景クリック時コールバック.</param>
            internal void SetUp(EventDelegate changeHomeModeEvent, EventDelegate click3dEvent)
            {
                // Clearing before adding keeps one handler per button when SetUp runs again.
                changeButton.onClick.Clear();
                changeButton.onClick.Add(changeHomeModeEvent);

                transitionButton.onClick.Clear();
                transitionButton.onClick.Add(click3dEvent);

                // Initialize hides the balloon and resets its position and animator flag, so it
                // stays hidden until ShowBalloon.
                centerGirlBalloon.Initialize();
            }

            /// <summary>
            /// ふきだし表示.
            /// </summary>
            internal void ShowBalloon()
            {
                centerGirlBalloon.ShowBalloon();
            }

            /// <summary>
            /// ホームモード変更ボタンのシャインアニメーション許可設定.
            /// </summary>
            /// <param name="isEnable">true=許可。false=不許可。</param>
            internal void SetShineEffectEnable(bool isEnable)
            {
                shineAnimation.enabled = isEnable;
            }
        }

        /// <summary>
        /// 2d背景コンテナ.
        /// </summary>
        [System.Serializable]
        private class Container2d
        {
            [SerializeField] private GameObject container;  // コンテナ
            [SerializeField] private UIButton changeButton; // ホームモード変更ボタン
            [SerializeField] private Animation shineAnimation;  // ホームモード変更ボタンのシャインアニメーション
            
            private bool visible = false;

            internal bool Visible
            {
                get
                {
                    return visible;
                }
                set
                {
                    visible = value;
                    if (container != null)
                    {
                        container.SetActive(visible);
                    }
                }
            }

            /// <summary>
            /// セットアップ.
            /// </summary>
            /// <param name="changeHomeModeEvent">ホームモード変更時コールバック.</param>
            internal void SetUp(EventDelegate changeHomeModeEvent)
            {
                // Same clear-then-add as the 3d container; the 2d side has no transition button or
                // balloon.
                changeButton.onClick.Clear();
                changeButton.onClick.Add(changeHomeModeEvent);
            }

            /// <summary>
            /// ホームモード変更ボタンのシャインアニメーション許可設定.
            /// </summary>
            /// <param name="isEnable">true=許可。false=不許可。</param>
            internal void SetShineEffectEnable(bool isEnable)
            {
                shineAnimation.enabled = isEnable;
            }
        }
    }
}
