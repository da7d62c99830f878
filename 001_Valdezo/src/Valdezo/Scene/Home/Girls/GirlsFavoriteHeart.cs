/*
 * Shows a row of favorite hearts. The number of visible hearts depends on the evolve level (1, 1,
 * 2 or 5 for levels 0 to 3), and the number filled comes from converting favorite into hearts.
 * SetFavoriteParameter makes that conversion for the current and result favorite and passes the
 * counts to SetHeart. SetHeart resets the animations, enables the needed heart objects, positions
 * the container and fills the current hearts at once. The extra hearts then fill either one by one
 * through StartHeartAnimation, which schedules HeartAnimation with Invoke at 0.3 second steps and
 * then the loop animation, or all at once through ResultAnimation. These calls share
 * executionHeart_, increaseHeart_, heartCount_ and resultHeartCount_, so SetHeart must run before
 * either animation.
 */
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls
{
    /// <summary>
    /// ハートアニメーションを制御するクラス
    /// </summary>
    public class GirlsFavoriteHeart : MonoBehaviour
    {
        /// <summary>
        /// ハートの状態(現在のハート数)
        /// </summary>
        private const int CurrentHeartNumber_ = 1;

        /// <summary>
        /// ハートの状態(上昇後のハート数)
        /// </summary>
        private const int IncreaseHeartNumber_ = 2;
        /// <summary>
        /// Up uses the same value as the animator state for a newly raised heart.
        /// </summary>
        public enum HeartState { Up = IncreaseHeartNumber_ }

        /// <summary>
        /// ハートの数で判定する際の誤差
        /// </summary>
        private const int Diff = 1;

        /// <summary>
        /// ハートの親Widget
        /// </summary>
        [SerializeField]
        private UIWidget heartContainer_ = null;

        /// <summary>
        /// ハートのアニメーションリスト
        /// </summary>
        [SerializeField]
        private List<Animator> heartAnimList_ = null;

        /// <summary>
        /// ハートスプライト
        /// </summary>
        [SerializeField]
        private UISprite heartSprite_ = null;

        /// <summary>
        /// max.スプライト
        /// </summary>
        [SerializeField]
        private UISprite maxSprite_ = null;

        /// <summary>
        /// レベルで上昇するハートの数
        /// </summary>
        private int increaseHeart_;

        /// <summary>
        /// 処理したハート数
        /// </summary>
        private int executionHeart_;

        /// <summary>
        /// ハートの総数
        /// </summary>
        private int heartCount_;

        /// <summary>
        /// 表示後の総ハート数
        /// </summary>
        private int resultHeartCount_;

        /// <summary>
        /// Example: max 100 at evolve level 3 gives 5 hearts worth 20 each. A current favorite of
        /// 45 floors to 2 hearts, and a result of 85 floors to 4, so 2 hearts increase. Any
        /// favorite below one heart's worth gives 0.
        /// </summary>
        public void SetFavoriteParameter(int currentFavorite, int maxFavorite, int evolveLevel,
            int resultFavorite = 0, bool isCenterHeart = false)
        {
            int currentHeartCount = 0;
            int increaseHeartCount = 0;
            float valueOfHeart = 0.0f;

            // 最大か心の数を計算し、ハート数を前後に分ける。
            valueOfHeart = (float)maxFavorite / GetHeartValue(evolveLevel);

            // A zero value (max of zero) shows no hearts and avoids dividing
            // by zero.
            if (valueOfHeart != 0)
            {
                // 心の個数で表示する為にFavorite(女の子の好感度)をハートの個数に変換
                if (valueOfHeart <= currentFavorite)
                {
                    currentHeartCount = (int)Mathf.Floor(currentFavorite / valueOfHeart);
                }

                // 変換後のハートの個数から前にある個数を差し引き上昇するハートを計算
                if (valueOfHeart <= resultFavorite)
                {
                    // Hearts increase only when the result gives more hearts than the current
                    // favorite; an equal or lower result leaves the increase at 0.
                    int resultHeart = (int)Mathf.Floor(resultFavorite / valueOfHeart);
                    if (currentHeartCount < resultHeart)
                    {
                        increaseHeartCount = resultHeart - currentHeartCount;
                    }
                }
            }
            SetHeart(currentHeartCount, increaseHeartCount, evolveLevel, isCenterHeart);
        }

        /// <summary>
        /// ハートの表示数をセット
        /// </summary>
        /// <param name="currentHeart">現在の設定したいハートの数</param>
        /// <param name="increaseHeart">opt.上昇するハートの数</param>
        public void SetHeart(int currentHeart, int increaseHeart, int evolveLevel, bool isCenterHeart = false)
        {
            // 表示状態を一度リセット
            ResetAnimation();
            //処理したハートの数
            executionHeart_ = 0;
            //召喚レベルで溜まったハートの数
            increaseHeart_ = increaseHeart;
            //表示するハートの値
            heartCount_ = GetHeartValue(evolveLevel);
            //表示後のハートの数
            resultHeartCount_ = currentHeart + increaseHeart_;

            //表示するハートを設定
            ChangeEnableHeart(heartCount_);

            // The centre layout shifts the container to the right, while the default layout puts
            // it back at 0.
            if (isCenterHeart)
            {
                MoveHeartToCenerPosition();
            }
            else
            {
                MoveHeartToDefaultPosition();
            }

            //引数から渡された値を元にイベント間隔を開けてハートを表示する
            for (int i = 0; i < currentHeart; i++)
            {
                //ハートの数よりも増やしたハートが多い場合は処理を抜ける
                if (executionHeart_ >= heartCount_)
                {
                    // The cap at heartCount_ means a current count above the visible hearts never
                    // sets more than are shown.
                    break;
                }

                //ハートを上昇させたら数をプラス
                executionHeart_++;
                //ハートの状態(現在のハート数)を指定
                heartAnimList_[i].SetInteger("state", CurrentHeartNumber_);
                heartAnimList_[i].SetBool("isStart", true);
            }
            // The max sprite is decided from the current hearts only, not from any increase still
            // to be animated.
            ShowMaxLabel(currentHeart);
        }
        /// <summary>
        /// 上昇するハートのアニメーションを開始
        /// </summary>
        public void StartHeartAnimation()
        {
            // タイミングをずらしながらハートを上昇させる時間
            float timing = 0.0f;
            //変化前の格納しているハートの値
            int currentHeartCount = heartCount_ - executionHeart_;

            // When every visible heart is already filled, nothing is scheduled, not even the loop
            // animation.
            if (currentHeartCount <= 0)
            {
                return;
            }

            // One HeartAnimation is scheduled per increased heart, limited by the free slots. For
            // example, 2 increases fire at 0.3 s and 0.6 s, and the loop starts at 1.6 s.
            for (int i = 0; i < increaseHeart_; i++)
            {
                //ハートの数よりも増やしたハートが多い場合は処理を抜ける。
                if (executionHeart_ >= heartCount_ || currentHeartCount == 0)
                {
                    break;
                }
                //次に呼びだされるカウント数を加味してカウントを減らす
                currentHeartCount--;

                //ハートを上昇させる時0.3秒後に上昇させる
                timing += 0.3f;

                //次に起動する時は0.3秒足した時間
                Invoke("HeartAnimation", timing);
            }

            //Loopアニメーションを起動する時間算出
            Invoke("StartLoopAnimation", timing + 1.0f);
        }

        /// <summary>
        /// 最も右にある要素の現在の位置と表示幅を加味した位置を返す
        /// </summary>
        /// <param name="rightMargin">右側にどれだけの距離間隔を取りたいか</param>
        public Vector3 GetRightEndPosition(float rightMargin = 0)
        {
            // 表示するハートは全体として見て中央にある
            // そのため、表示するハートを全部取得し、右端にあるハートの位置と表示幅を足して右端の位置を取得可能
            // 自身の参照座標
            Vector3 CorePosition = this.transform.localPosition;
            // 親の位置調整
            Vector3 heartContainerPosition = heartContainer_.transform.localPosition;
            // 右端のハートの位置を取得してハートの表示幅を考慮して足し算
            Vector3 rightHeartPosition = heartAnimList_[heartCount_ - 1].transform.localPosition + new Vector3(heartSprite_.width / 2, 0, 0);
            // 一番右に表示するハートの値 + 一番右の要素から指定した隙間間隔分だけ数を足す。
            Vector3 Margin = Vector3.right * rightMargin;

            // The sum of the local positions of this object, the container and the rightmost
            // visible heart, plus half a heart width and the margin. It reads
            // heartAnimList_[heartCount_ - 1], so SetHeart must have run first.
            return CorePosition + heartContainerPosition + rightHeartPosition + Margin;
        }

        /// <summary>
        /// アニメーションのリセット処理
        /// </summary>
        public void ResetAnimation()
        {
            // Cancels steps still pending from an earlier StartHeartAnimation so they cannot fire
            // against the new state.
            CancelInvoke("HeartAnimation");
            CancelInvoke("StartLoopAnimation");

            // Turning the container off and back on re-enables its child Animators, which Unity
            // restarts from their entry state.
            heartContainer_.gameObject.SetActive(false);
            heartContainer_.gameObject.SetActive(true);
        }

        /// <summary>
        /// ハートのアニメーションを一瞬で行う
        /// </summary>
        public void ResultAnimation()
        {
            //変化前の格納しているハートの値
            int currentHeartCount = resultHeartCount_ - increaseHeart_;

            // Sets every heart up to the result count, capped by the visible hearts. For example,
            // 2 current plus 2 increased with 5 visible puts hearts 0 and 1 in the current state
            // and hearts 2 and 3 in the raised state.
            for (int i = 0; i < resultHeartCount_ && i < heartCount_; i++)
            {
                if (i < currentHeartCount)
                {
                    heartAnimList_[i].SetInteger("state", CurrentHeartNumber_);
                }
                else
                {
                    heartAnimList_[i].SetInteger("state", IncreaseHeartNumber_);
                }

                heartAnimList_[i].SetBool("isStart", true);
            }

            StartLoopAnimation();
        }

        /// <summary>
        /// 進化状況に応じて表示するハートの値を取得する
        /// </summary>
        /// <param name="evolveLevel">女の子の進化状態</param>
        private int GetHeartValue(int evolveLevel)
        {
            // An evolve level outside 0 to 3 logs an error and falls back to a single heart.
            int value = 1;

            switch (evolveLevel)
            {
                case 0:
                    value = 1;
                    break;
                case 1:
                    value = 1;
                    break;
                case 2:
                    value = 2;
                    break;
                case 3:
                    value = 5;
                    break;
                default:
                    Log.Error("The evolve level exceeds the specified range. : " + evolveLevel);
                    break;
            }

            return value;
        }

        /// <summary>
        /// Max.ラベルの表示処理
        /// </summary>
        /// <param name="currentHeart">設定したいハートの数</param>
        private void ShowMaxLabel(int currentHeart)
        {
            // ハートが最大個数かつ5個ある場合maxスプライトが表示される
            if (currentHeart == 5 && heartCount_ == 5)
            {
                // Only a full row of five visible hearts, all filled, counts as max.
                maxSprite_.gameObject.SetActive(true);
            }
            else
            {
                maxSprite_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// レベルMAXのハートを中心に寄せる
        /// </summary>
        private void MoveHeartToCenerPosition()
        {
            // Shifts the container by a number of heart widths chosen by the FavoriteHeart value:
            // 1.5 widths for EvolveLevel1, one width for EvolveLevel2 and none for any other
            // count. For example, a container width of 500 with 5 animators gives a width of 100
            // and a shift of 150.
            float moveptX = 0.0f;
            float heartWidth = heartContainer_.width / (float)heartAnimList_.Count;

            switch ((FavoriteHeart)heartCount_)
            {
                case FavoriteHeart.EvolveLevel1:
                    float level1_X = 1.5f;
                    moveptX = heartWidth * level1_X;
                    break;
                case FavoriteHeart.EvolveLevel2:
                    moveptX = heartWidth;
                    break;
            }

            heartContainer_.transform.localPosition = Vector3.right * moveptX;
        }

        /// <summary>
        /// デフォルト座標のHeartPositionに戻す
        /// </summary>
        private void MoveHeartToDefaultPosition()
        {
            heartContainer_.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// 渡された値の分だけハートを表示する
        /// </summary>
        private void ChangeEnableHeart(int showHeart)
        {
            // 配列要素数分回す
            for (int i = 0; i < heartAnimList_.Count; i++)
            {
                // Enables the first showHeart animators and disables the rest.
                if (showHeart > i)
                {
                    heartAnimList_[i].gameObject.SetActive(true);
                }
                else
                {
                    heartAnimList_[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// ハートのアニメーション
        /// </summary>
        private void HeartAnimation()
        {
            //ハートの数よりも増やしたハートが多い場合は処理を抜ける。
            if (executionHeart_ >= heartCount_)
            {
                return;
            }

            //ハートを上昇させたら数をプラス
            executionHeart_++;
            //ハートの状態(上昇後のハート数)を指定
            heartAnimList_[executionHeart_ - 1].SetInteger("state", IncreaseHeartNumber_);
            // Each call fills the next slot after those already set, using executionHeart_ as the
            // position.
            heartAnimList_[executionHeart_ - 1].SetBool("isStart", true);
        }

        /// <summary>
        /// HeartのLoopアニメーションを開始する
        /// </summary>
        private void StartLoopAnimation()
        {
            // The loop flag is set on every animator in the list, including the disabled ones.
            for (int i = 0; i < heartAnimList_.Count; i++)
            {
                heartAnimList_[i].SetBool("isLoop", true);
            }
        }
    }
}
