/*
 * Adds a number to the big-icon badge. Counts up to 99 go into the number label and larger counts
 * switch to the overflow label. The inherited SetWidget then shows the first badge when the count
 * is nonzero, or the second when only isExclamation is set.
 */
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// 数値つきビッグアイコン用バッジ.
    /// </summary>
    public class BigIconBadgeForNumber : BigIconBadge
    {
        /// <summary>
        /// 数値ラベル.
        /// </summary>
        [SerializeField]
        private UILabel numberLabel_ = null;
        /// <summary>
        /// 数値桁数オーバーラベル.
        /// </summary>
        [SerializeField]
        private UILabel numberCountOverLabel_ = null;

        /// <summary>
        /// 数値つきバッジの設定.
        /// </summary>
        /// <param name="isExclamation">数値が0でも表示する場合true</param>
        /// <param name="count">設定する数値</param>
        public void SetIconBadgeForNumber(bool isExclamation, int count)
        {
            // 条件を満たしてる場合に表示
            bool isDisp = false;
            // Example: count 0 with isExclamation true shows the second badge; count 0 with it
            // false hides the whole badge; count 150 shows the first badge with the overflow
            // label.
            if (count != 0)
            {
                isDisp = true;
            }

            // 数値によってバッジラベルを出し分け.
            if (count <= 99)
            {
                numberLabel_.text = count.ToString();
                numberLabel_.gameObject.SetActive(true);
                numberCountOverLabel_.gameObject.SetActive(false);
            }
            else
            {
                numberLabel_.gameObject.SetActive(false);
                numberCountOverLabel_.gameObject.SetActive(true);
            }

            // アイコンバッジ表示
            SetWidget(isDisp, isExclamation);

        }

    }
}
