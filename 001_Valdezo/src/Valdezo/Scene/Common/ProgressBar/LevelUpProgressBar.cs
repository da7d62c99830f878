/*
 * Animates an experience bar that drains a stock of gained experience into the current level's
 * gauge, rolling over through level-ups. Initialize sets the starting value and maximum.
 * SetStockExpGauge loads the stock, a copy of the per-level maximum list and two callbacks, and
 * StartStockAnimation then lets Update move a slice each frame. When the gauge fills, CountUp
 * carries the overflow into the next maximum taken from the list or, at the final level, shows MAX
 * and stops. endAction fires once, either when the stock is used up or at that max-level stop.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using UniLinq;
using UnityEngine;

namespace Valdezo.Scene.Common.ProgressBar
{
    /// <summary>
    /// レベル経験値バーの制御
    /// </summary>
    public class LevelUpProgressBar : MonoBehaviour
    {
        /// <summary>
        /// Bounds for restraint_, the divisor of the per-frame step; a higher value gives a
        /// smaller, slower step.
        /// </summary>
        private const float MinRestraint_  = 70.0f;  // 補正値最小値
        private const float MaxRestraint_  = 200.0f;  // 補正値最大値
        private const int easePercentage_ = 4;                              // stockExp_ < maxExp_ / easePercentage_ となった場合に補正値を変更する

        [SerializeField] private UISprite currentBar_;                      // ストックEXPバー
        [SerializeField] private UISprite resultBar_;                       // 予測EXPバー
        [SerializeField] private UILabel expLabel_;                         // 経験値
        [SerializeField] private UILabel nextExpLabel_;                     // 次の昇格までに必要な経験値
        [SerializeField] private UISprite maxSprite_;                       // 最大レベル時マスク
        [SerializeField] private AnimationCurve animationCurve_;            // アニメーションカーブ

        private float currentExp_;                                        // 現在の経験値（ストック含む）
        private float maxExp_;                                            // 現在のレベルの経験値最大値
        private float stockExp_;                                          // ストック
        private System.Collections.Generic.List<int> maxExpList_;               // 経験値最大値をリストで持つ
        private System.Action updateAction_;
        private System.Action endAction_;
        private bool isStockAnim_;                                        // ストックをアニメーションさせるフラグ
        private bool isMaxLevel_;
        /// <summary>
        /// Starts at MinRestraint_ in Initialize; GetMoveAmount raises it along animationCurve_
        /// once the stock nears empty.
        /// </summary>
        private float restraint_;                                         // 動きの補正値

        void Update()
        {
            // ストックが正の値の場合
            if (stockExp_ > 0.0f && isStockAnim_)
            {
                // 更新量を取得
                var amount = GetMoveAmount();

                // stockExp_ - amount 結果が正の場合
                if (stockExp_ - amount >= 0.0f)
                {
                    stockExp_ -= amount;
                    currentExp_ += amount;
                }
                else
                {
                    // The last slice is clamped so the stock reaches exactly zero, which the end
                    // check below compares against.
                    currentExp_ += stockExp_;
                    stockExp_ = 0.0f;
                }

                SetAmount(currentExp_ / maxExp_);

                SetLabel(currentExp_);

                // 最大値を超えた場合
                if (Mathf.Round(currentExp_) >= Mathf.Round(maxExp_))
                {
                    // ストックフラグをオフ
                    isStockAnim_ = false;

                    // カウントアップメソッドへ
                    CountUp();
                }

                // ストックアニメーション終了時に結果表示を行う
                if (stockExp_ == 0.0f && endAction_ != null)
                {
                    // Cleared after the call so the callback runs once; if CountUp already fired
                    // it at max level, it is null by this point.
                    endAction_();
                    endAction_ = null;
                }
            }
        }


        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="currentExp">現在の経験値</param>
        /// <param name="maxExp">現在のレベルの経験値最大値</param>
        /// <param name="beforeMaxExp">最大レベル時に表示する経験値</param>
        /// <param name="isMaxLevel">最大レベルか</param>
        public void Initialize(
            int currentExp,
            int maxExp,
            int beforeMaxExp = 0,
            bool isMaxLevel = false)
        {
            // Resets the animation state so that a reused bar does not continue a previous stock.
            restraint_ = MinRestraint_;
            stockExp_ = 0.0f;
            isStockAnim_ = false;
            isMaxLevel_ = isMaxLevel;
            currentExp_ = currentExp;
            maxExp_ = maxExp;

            if (isMaxLevel_)
            {
                if (beforeMaxExp == 0)
                {
                    Log.Debug("PowerUpProgressBar: beforeMaxExp was empty");
                }

                // With the max flag set, SetLabel writes MAX to both labels, so beforeMaxExp is
                // not shown as a number.
                SetAmount(1.0f);
                SetLabel(beforeMaxExp, isMaxLevel);
            }
            else
            {
                // Fraction of the level; for example, 300 of 1000 gives 0.3.
                SetAmount((float)currentExp / (float)maxExp);
                SetLabel(currentExp);
            }

            maxSprite_.gameObject.SetActive(isMaxLevel);

            // 予測分初期化
            SetResultAmount(0);
        }


        /// <summary>
        /// 結果バーをセット
        /// </summary>
        /// <param name="stockExp">ストックする経験値</param>
        public void SetResultAmount(int stockExp)
        {
            // Skips until Initialize has set a nonzero maximum, which also avoids dividing by
            // zero.
            if (maxExp_ == 0.0f)
            {
                return;
            }

            var amount = 0.0f;

            // Zero stock empties the preview bar. Otherwise the bar shows where current plus stock
            // lands: 300 + 400 of 1000 gives 0.7, and a sum past the maximum gives a value above
            // 1.
            if (stockExp != 0)
            {
                amount = currentExp_ + stockExp;
            }

            resultBar_.fillAmount = amount / maxExp_;
        }


        /// <summary>
        /// ストック経験値ゲージ設定
        /// </summary>
        /// <param name="stockExp">ストックする経験値</param>
        /// <param name="currentLevel">現在のプレーヤーレベル</param>
        /// <param name="maxLevel">プレーヤーレベルの最大値</param>
        /// <param name="maxExpList">アニメーション上で更新する経験値最大値のリスト</param>
        /// <param name="updateAction">現在の経験値を更新した際のアクション</param>
        /// <param name="endAction">全ての演算が終了した際のアクション</param>
        public void SetStockExpGauge(int stockExp, int currentLevel, int maxLevel, System.Collections.Generic.List<int> maxExpList, System.Action updateAction = null, System.Action endAction = null)
        {
            // Returns without calling endAction when the bar has no maximum yet.
            if (maxExp_ == 0.0f)
            {
                return;
            }

            // A bar already at max level skips the animation and reports completion at once.
            if (isMaxLevel_)
            {
                if (endAction != null)
                {
                    endAction();
                }
                return;
            }

            // プレーヤーレベルの最大値 <= 現在のレベル
            if (currentLevel == maxLevel && maxExpList.Count == 0)
            {
                // At the final level with no maxima left, the bar is shown full and the method
                // finishes immediately.
                SetAmount(1.0f);
                SetLabel(GetBeforeLevelMaxExp(maxLevel), isMaxLevel_);

                if (endAction != null)
                {
                    endAction();
                }
                return;
            }

            // At the final level with maxima left, this flag makes CountUp stop when one entry
            // remains instead of rolling over again.
            if (currentLevel == maxLevel)
            {
                isMaxLevel_ = true;
            }

            // Copied so that CountUp's RemoveAt does not change the caller's list.
            maxExpList_ = new System.Collections.Generic.List<int>(maxExpList);

            updateAction_ = updateAction;
            endAction_ = endAction;
            // Loading the stock does not start movement; StartStockAnimation must follow.
            stockExp_ = stockExp;
        }


        /// <summary>
        /// アニメーション開始
        /// </summary>
        public void StartStockAnimation()
        {
            isStockAnim_ = true;
        }


        /// <summary>
        /// アニメーション停止
        /// </summary>
        public void StopStockAnimation()
        {
            isStockAnim_ = false;
        }


        /// <summary>
        /// プレーヤー最大レベルからレベルを引いた時の最大値を取得
        /// </summary>
        /// <param name="maxLevel">プレーヤー最大レベル</param>
        public int GetBeforeLevelMaxExp(int maxLevel)
        {
            // Returns 0 when maxLevel is 1 or when no master row matches maxLevel - 1; for
            // example, maxLevel 100 returns the Exp_max of level 99.
            var totalExp = 0;
            var level = maxLevel - 1;

            // メンテナンスデータを元にプレーヤー最大レベルの1つ前の経験値を取得
            if (level != 0)
            {
                foreach (var data in DataManager.MasterData.MasterPlayerLevel)
                {
                    if (level == data.Player_level)
                    {
                        totalExp = data.Exp_max;
                        break;
                    }
                }
            }

            return totalExp;
        }


        /// <summary>
        /// 最大値を更新する回数分のlistを作成
        /// </summary>
        /// <param name="currentLevel">現在のレベル</param>
        /// <param name="levelUpCount">レベルアップ回数</param>
        public System.Collections.Generic.List<int> GetMaxExpList(int currentLevel, int levelUpCount)
        {
            var list = new System.Collections.Generic.List<int>();
            // Example: currentLevel 12 and levelUpCount 2 select levels 11 and 12 in ascending
            // order, so the list holds the maximum for each level-up in sequence.
            int pastLevel = currentLevel - levelUpCount;

            var orderItem = from n in DataManager.MasterData.MasterPlayerLevel
                            where n.Player_level > pastLevel
                            where n.Player_level <= currentLevel
                            orderby n.Player_level
                            select n;

            foreach (var item in orderItem)
            {
                Log.Debug("Lv - " + item.Player_level + " / exp - " + item.Exp_max);
                list.Add(item.Exp_max);
            }
            return list;
        }


        /// <summary>
        /// 現在の最大経験値を更新する
        /// </summary>
        /// <param name="nextMaxExp">レベルアップ後の経験値</param>
        private void UpdateMaxExpGauge(int nextMaxExp)
        {
            // The bar fill is not redrawn here; the next Update frame sets it from the carried
            // experience.
            maxExp_ = nextMaxExp;
            SetLabel(currentExp_);
        }


        /// <summary>
        /// 経験値ゲージが迅速に移動する補正値を取得
        /// </summary>
        private float GetMoveAmount()
        {
            // The step uses the restraint_ from before this call; a value changed below takes
            // effect on the next frame.
            var baseCount = maxExp_ / restraint_;

            // stockExp_ < maxExp_ / easePercentage_ となった場合に補正値を変更する
            if (stockExp_ < maxExp_ / easePercentage_)
            {
                // Example: maxExp_ 1000 gives a threshold of 250, and a stock of 125 gives
                // percentage 0.5. A curve value of 0.6 there sets restraint_ to 120, and any
                // result under 70 is raised to 70.
                var percentage = 1 - (stockExp_ / (maxExp_ / easePercentage_));
                restraint_ = animationCurve_.Evaluate(percentage) * MaxRestraint_;

                if (restraint_ < MinRestraint_)
                {
                    restraint_ = MinRestraint_;
                }
            }

            return baseCount;
        }


        /// <summary>
        /// 経験値ラベルを変更
        /// </summary>
        /// <param name="exp">経験値</param>
        /// <param name="isMaxLevel">maxレベルか</param>
        private void SetLabel(float exp, bool isMaxLevel = false)
        {
            var max = maxExp_;

            if (isMaxLevel)
            {
                max = exp;
                expLabel_.text = "MAX";
                nextExpLabel_.text = "MAX";
                return;
            }

            // Example: exp 123.6 of 500 shows 124/500, and the remainder label shows 376.
            expLabel_.text = Mathf.Round(exp) + "/" + Mathf.Round(max);
            nextExpLabel_.text = Localization.Get("ForNextLevel") + Mathf.Round(max - exp);
        }


        /// <summary>
        /// バーのパラメータ更新
        /// </summary>
        /// <param name="amount">バーの割合</param>
        private void SetAmount(float amount = 1.0f)
        {
            currentBar_.fillAmount = amount;
        }


        /// <summary>
        /// 最大値を更新
        /// </summary>
        private void CountUp()
        {
            // 最大レベルに達し、残りの最大値が1件の場合
            if (maxExpList_.Count == 1 && isMaxLevel_)
            {
                // Final stop: isStockAnim_ stays false, so Update no longer moves any remaining
                // stock.
                SetAmount();
                SetLabel(maxExp_, isMaxLevel_);

                if (updateAction_ != null)
                {
                    updateAction_();
                }

                if (endAction_ != null)
                {
                    endAction_();
                    endAction_ = null;
                }

                Log.Debug(" - - - - - - - - - - - - レベル最大の中断処理");
                return;
            }

            // 溢れた分を抽出
            var extraction = currentExp_ - maxExp_;

            // 現状のゲージをリセット
            currentExp_ = 0.0f;
            SetAmount(0);

            // 溢れた分を加算
            currentExp_ += extraction;

            // １件取り出し、削除する
            if (maxExpList_.Count != 0)
            {
                // With an empty list the maximum stays unchanged, and the carried experience
                // refills the same gauge.
                UpdateMaxExpGauge(maxExpList_[0]);
                maxExpList_.RemoveAt(0);
            }

            // 現在の経験値を更新した際のアクション
            if (updateAction_ != null)
            {
                updateAction_();
            }

            // Resumes the stock animation that Update switched off before calling this method.
            isStockAnim_ = true;
        }


    }    //　class LevelUpProgressBar ..
}   // namespace Valdezo.Scene.Common.ProgressBar ..
