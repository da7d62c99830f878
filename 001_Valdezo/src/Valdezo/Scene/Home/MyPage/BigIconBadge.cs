/*
 * Shows at most one of two badge containers over a shared background. SetIconBadge forwards to
 * SetWidget, which hides everything through HideIconBadge when neither flag is set. Otherwise
 * SetWidget activates and enables the background and shows the first container if its flag is set,
 * else the second. Every serialized reference is null-checked, so a badge missing any of them
 * still updates the rest.
 */
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// ビッグアイコン用バッジ.
    /// </summary>
    public class BigIconBadge : MonoBehaviour
    {
        /// <summary>
        /// 第一バッジコンテナ.
        /// </summary>
        [SerializeField]
        private UIWidget firstContainer_ = null;
        /// <summary>
        /// 第二バッジコンテナ.
        /// </summary>
        [SerializeField]
        private UIWidget secondContainer_ = null;

        /// <summary>
        /// バッジ背景.
        /// </summary>
        [SerializeField]
        private UISprite badgeBG_ = null;

        /// <summary>
        /// バッジを設定.
        /// </summary>
        /// <param name="first">true = 第一バッジ表示</param>
        /// <param name="second">true = 第二バッジ表示</param>
        public void SetIconBadge(bool first, bool second)
        {
            SetWidget(first, second);
        }

        /// <summary>
        /// バッジを消す.
        /// </summary>
        public void HideIconBadge()
        {
            if (firstContainer_ != null)
            {
                firstContainer_.gameObject.SetActive(false);
            }

            if (secondContainer_ != null)
            {
                secondContainer_.gameObject.SetActive(false);
            }

            if (badgeBG_ != null)
            {
                badgeBG_.gameObject.SetActive(false);
                // Both the GameObject and the sprite component are turned off; SetWidget turns
                // both back on.
                badgeBG_.enabled = false;
            }
        }

        /// <summary>
        /// バッジウィジェット制御.
        /// </summary>
        /// <param name="first">true = 第一バッジ表示</param>
        /// <param name="second">true = 第二バッジ表示</param>
        protected void SetWidget(bool first, bool second)
        {
            // バッジを表示しない
            if (!first && !second)
            {
                // Example: (false, false) hides both containers and the background and returns
                // before the background is re-enabled.
                HideIconBadge();
                return;
            }

            // バッジ背景
            if (badgeBG_ != null)
            {
                badgeBG_.gameObject.SetActive(true);
                badgeBG_.enabled = true;
                badgeBG_.fillAmount = 90f;
            }

            // 第一or第二
            if (first)
            {
                if (firstContainer_ != null)
                {
                    firstContainer_.gameObject.SetActive(true);
                }

                if (secondContainer_ != null)
                {
                    secondContainer_.gameObject.SetActive(false);
                }
            }
            else if(second)
            {
                if (firstContainer_ != null)
                {
                    firstContainer_.gameObject.SetActive(false);
                }
                if (secondContainer_ != null)
                {
                    secondContainer_.gameObject.SetActive(true);
                }
            }
        }
    }
}
