/*
 * Animates a row of limit-break stars for one target level, both while strengthening and on the
 * result screen. SetUp stores the level and category color, hides reflections and colors the
 * stars. AnimationSetUp then drives every star's Animator through isNext, isMiddle and isStart,
 * and StartShowStarAnimation fires the star at the level index. ChangeColorAnimation, reached
 * through RevolutionStarIconAnim, recolors that star. ResetState clears all animator parameters so
 * the row can be set up again.
 */
using Valdezo.Utility;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    using Debug = Valdezo.Debug.Log;

    public class RevolutionStarAnimation : MonoBehaviour
    {
        // 星のSpriteのList
        [SerializeField]
        private List<UISprite> starSpriteList_ = null;
        // 光のアニメーションのList
        [SerializeField]
        private List<UISpriteAnimationEx> reflectionhAnimList_ = null;
        // 星のAnimatorのList
        [SerializeField]
        private List<Animator> starAnimationList_ = null;

        /// <summary>
        /// Index of the star that plays the limit-break effect; set by SetUp and read by every
        /// later step.
        /// </summary>
        private int animationExceedLevel_;
        /// <summary>
        /// Stored by SetUp and applied again by ChangeColorAnimation.
        /// </summary>
        private Color32 categoryColor_;
        private bool isInit_;
        /// <summary>
        /// True between AnimationSetUp and ResetState; AnimationSetUp leaves it false when the
        /// level is 0.
        /// </summary>
        private bool isAnimationSetUp_;

        public bool IsAnimationSetUp_
        {
            get
            {
                return isAnimationSetUp_;
            }
        }

        private void OnValidate()
        {
            if (!Application.isPlaying && NGUITools.GetActive(this))
            {
                Valid();
            }
        }

        // 不備がないかバージョンアップ語に確認
        private bool Valid()
        {
            if (starSpriteList_ == null || reflectionhAnimList_ == null)
            {
                // エラーを吐く
                Debug.Error("StarSpriteList or ReflectionhAnimList was not found.");
                return false;
            }
            if (starSpriteList_.Count != reflectionhAnimList_.Count)
            {
                // エラーを吐く
                Debug.Error("StarSpriteList count is different from ReflectionhAnimList count.");
                return false;
            }

            return true;
        }

        // アニメーション前のセットアップ
        public void SetUp(int limitLevel, int category)
        {
            // Assigned before the range check, so later calls use this value even when SetUp
            // returns early.
            animationExceedLevel_ = limitLevel;
            // エラー処理
            if (2 < limitLevel || reflectionhAnimList_.Count < limitLevel + 1)
            {
                Debug.Error("The number passed beyond the limit.");
                return;
            }

            // 光アニメーションを非アクティブにする
            for (int i = 0; i < reflectionhAnimList_.Count; i++)
            {
                reflectionhAnimList_[i].gameObject.SetActive(false);
            }

            // 演出に使用する色を取得
            categoryColor_ = GetCategoryColor(category);
            // 限界突破回数手前までの星はカテゴリカラーにする
            int countTmp = -1;
            for (int i = 0; i < starSpriteList_.Count; i++)
            {
                if (countTmp < limitLevel)
                {
                    starSpriteList_[i].color = categoryColor_;
                }
                else
                {
                    starSpriteList_[i].color = ValdezoColor.Faint_Gray;
                }
                countTmp++;
            }

            isInit_ = true;
        }

        // 光アニメーションの表示をOnにする(限界突破回数まで)
        public void SetReflectionAnim(int limitLevel, bool isReflection = true)
        {
            // Needs SetUp to have passed its check; the index is used without a bounds check.
            if (!isInit_)
            {
                Debug.Error("It isn't initialized.");
                return;
            }
            // 演出
            reflectionhAnimList_[limitLevel].gameObject.SetActive(true);
        }

        // アニメーションの設定
        public void AnimationSetUp(bool isResult = false)
        {
            // Level 0 is rejected, so no star is animated and IsAnimationSetUp_ stays false.
            if (animationExceedLevel_ == 0)
            {
                Debug.Error("Level 0 is defferent.");
                return;
            }
            isAnimationSetUp_ = true;
            for (int i = 0; i < starAnimationList_.Count; i++)
            {
                // 強化中なら
                if (!isResult)
                {
                    // Example: level 2 with three stars gives isNext 2 to stars 0 and 1 and isNext
                    // 0 to star 2.
                    if (i < animationExceedLevel_)
                    {
                        starAnimationList_[i].SetInteger("isNext", 2);
                    }
                    else
                    {
                        starAnimationList_[i].SetInteger("isNext", 0);
                    }
                }
                else
                {
                    // On the result path each star's depths are set before its isMiddle flag.
                    StarAnimationSetting(i);
                    starAnimationList_[i].SetBool("isMiddle", true);
                }
                // isStart is set on every star on both paths.
                starAnimationList_[i].SetBool("isStart", true);

            }
        }

        // ついに限界突破演出開始
        public void StartShowStarAnimation(bool isResult = false)
        {
            // エラー
            if (starAnimationList_.Count <= animationExceedLevel_)
            {
                Debug.Error("level exceeds an index on a StarAnimationList.");
            }
            // 強化中なら
            if (!isResult)
            {
                // lv-1の星のindexでアニメーション開始
                starAnimationList_[animationExceedLevel_].SetInteger("isNext", 1);
                // 光
                for (int i = 0; i < 3; i++)
                {
                    // Turns on reflections 0 to 2 whatever the level, which needs SetUp to have
                    // run and at least three reflection entries.
                    SetReflectionAnim(i, true);
                }
            }
            else
            {

                // The result path sets isNext to 3 on the same star and leaves the reflections as
                // they are.
                starAnimationList_[animationExceedLevel_].SetInteger("isNext", 3);
            }
        }

        // 演出が見えないようにする
        public void ResetState()
        {
            // Colors, depths and reflection visibility are not restored here.
            isAnimationSetUp_ = false;
            for (int i = 0; i < starAnimationList_.Count; i++)
            {
                starAnimationList_[i].SetBool("isStart", false);
                starAnimationList_[i].SetBool("isMiddle", false);
                starAnimationList_[i].SetInteger("isNext", 0);
            }
        }

        // 星がカテゴリの色に変わる演出
        public void ChangeColorAnimation()
        {
            // 星色カテゴリーカラー演出
            starSpriteList_[animationExceedLevel_].color = categoryColor_;
        }

        // 限界突破アニメーション後の星のデプス調整
        private void StarAnimationSetting(int index)
        {
            // The index must fit both lists. The star at the level index gets depth 22 over its
            // parent stencil at 21, other stars get 20 over 15, and every reflection gets 30, so
            // the animated star sits above the rest and the reflections above all stars.
            if (starSpriteList_.Count <= index || reflectionhAnimList_.Count <= index)
            {
                Debug.Error("There is index a lot more than a List.");
                return;
            }
            // 演出済み
            if (index == animationExceedLevel_)
            {
                // 色を白に変更
                starSpriteList_[index].color = ValdezoColor.Faint_Gray;
                // スプライトデプス
                starSpriteList_[index].depth = 22;
                // ステンシルスプライトデプス
                (starSpriteList_[index].parent).GetComponent<UISprite>().depth = 21;
            }
            else
            {
                // ステンシルスプライトデプス
                (starSpriteList_[index].parent).GetComponent<UISprite>().depth = 15;
                // スプライトデプス
                starSpriteList_[index].depth = 20;
            }
            // 光アニメーションのデプス
            reflectionhAnimList_[index].gameObject.GetComponent<UISprite>().depth = 30;
        }

        // カテゴリから色を取得
        private Color32 GetCategoryColor(int category)
        {
            // Same mapping as RevolutionStar: 1 to 5 give fixed colors, anything else gives gray
            // and an error.
            switch (category)
            {
                // ピンク
                case 1:
                    return ValdezoColor.Faint_Pink;
                // オレンジ
                case 2:
                    return ValdezoColor.Faint_Orange;
                // 黄色
                case 3:
                    return ValdezoColor.Star_Yellow;
                // 緑
                case 4:
                    return ValdezoColor.Faint_Grean;
                // ブルー
                case 5:
                    return ValdezoColor.Faint_Blue;
                default:
                    Debug.Error("Color was not found.");
                    return ValdezoColor.Faint_Gray;
            }
        }

        // 限界突破回数が星が無い数以上でないか
        private bool Check(int limitLevel)
        {
            if (2 < limitLevel || reflectionhAnimList_.Count < limitLevel + 1)
            {
                Debug.Error("The number passed beyond the limit.");
                return false;
            }
            return true;
        }

    }
}
