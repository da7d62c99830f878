/*
 * Colors a row of limit-break stars by category and turns on per-star reflection animations. SetUp
 * must run first. It checks the level, hides every reflection, colors the first limitLevel + 1
 * stars with the category color and the rest gray, then marks the component initialized.
 * SetReflectionAnim refuses to run until then.
 */
using Valdezo.Utility;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    public class RevolutionStar : MonoBehaviour
    {
        // 星のSpriteのList
        [SerializeField]
        private List<UISprite> starSpriteList_ = null;
        // 光のアニメーションのList
        [SerializeField]
        private List<UISpriteAnimationEx> reflectionhAnimList_ = null;

        private bool isInit_;

        /// <summary>
        /// Unity calls this when serialized values change. The check runs only outside play mode
        /// and only on an active object.
        /// </summary>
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
            // Both lists must exist and have the same length, one reflection per star.
            if (starSpriteList_ == null || reflectionhAnimList_ == null)
            {
                // エラーを吐く
                Debug.Log.Error("StarSpriteList or ReflectionhAnimList was not found.");
                return false;
            }
            if (starSpriteList_.Count != reflectionhAnimList_.Count)
            {
                // エラーを吐く
                Debug.Log.Error("StarSpriteList count is different from ReflectionhAnimList count.");
                return false;
            }

            return true;
        }

        // 演出やアニメーション前のセットアップ
        public virtual void SetUp(int limitLevel, int category)
        {
            // Accepts limitLevel up to 2, and only while the reflection list has at least
            // limitLevel + 1 entries. On rejection nothing is changed and isInit_ is not set.
            if (2 < limitLevel || reflectionhAnimList_.Count < limitLevel + 1)
            {
                Debug.Log.Error("The number passed beyond the limit.");
                return;
            }
            for (int i = 0; i < reflectionhAnimList_.Count; i++)
            {
                reflectionhAnimList_[i].gameObject.SetActive(false);
            }
            Color32 color = GetCategoryColor(category);
            // Starts at -1 so that star i is colored while i <= limitLevel. Example: limitLevel 1
            // with three stars colors stars 0 and 1 and grays star 2.
            int countTmp = -1;
            for (int i = 0; i < starSpriteList_.Count; i++)
            {
                if (countTmp < limitLevel)
                {
                    starSpriteList_[i].color = color;
                }
                else
                {
                    starSpriteList_[i].color = ValdezoColor.Faint_Gray;
                }
                countTmp++;
            }
            isInit_ = true;
        }

        // 光アニメーションの表示をOnにする
        public void SetReflectionAnim(int limitLevel, bool isReflection = true)
        {
            // Needs a prior successful SetUp. limitLevel is used directly as the index into the
            // reflection list.
            if (!isInit_)
            {
                Debug.Log.Error("It isn't initialized.");
                return;
            }
            // 演出
            reflectionhAnimList_[limitLevel].gameObject.SetActive(true);
        }

        // カテゴリから色を取得
        private Color32 GetCategoryColor(int category)
        {
            // Categories 1 to 5 map to fixed colors; any other value logs an error and returns
            // gray.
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
                    Debug.Log.Error("Color was not found.");
                    return ValdezoColor.Faint_Gray;
            }
        }

        // 限界突破回数が星が無い数以上でないか
        private bool Check(int limitLevel)
        {
            if (2 < limitLevel || reflectionhAnimList_.Count < limitLevel + 1)
            {
                Debug.Log.Error("The number passed beyond the limit.");
                return false;
            }
            return true;
        }
    }
}
