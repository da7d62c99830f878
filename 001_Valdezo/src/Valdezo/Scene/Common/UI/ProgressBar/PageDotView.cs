/*
 * Lays out a row of page indicator dots centered on a template sprite and highlights one of them
 * by color. Initialize clones the serialized template into dotCount sprites spaced dotDistance
 * apart, shifts the row so it is centered on the template's original position, and colors it
 * through SetCurrentDot. The current dot is 1-based, and the move methods step it and wrap around
 * at both ends. Awake must run before Initialize, because it records the starting position that
 * every layout restores.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.ProgressBar
{
    public class PageDotView : MonoBehaviour
    {
        [SerializeField]
        private UISprite dotSprite_;

        private Vector3 baseDotPositon_;
        /// <summary>
        /// Holds the template at index 0, followed by its clones in left-to-right order.
        /// </summary>
        private List<UISprite> dotSpriteList_;

        private int currentDot_;
        private int dotCount_;

        private Color currentColor_ = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        private Color otherColor_ = new Color(1.0f, 1.0f, 1.0f, 0.5f);

        void Awake()
        {
            baseDotPositon_ = dotSprite_.transform.localPosition;
        }

        #region Public Method

        public void Initialize(int currentDot, int dotCount, int dotDistance = 26)
        {
            if (dotSpriteList_ != null && dotSpriteList_.Count > 0)
            {
                // A repeated Initialize first removes the previous clones so dots do not pile up.
                DestroyDots();
            }

            // The previous centering pass shifted the template, so it is put back before new
            // offsets are computed.
            dotSprite_.transform.localPosition = baseDotPositon_;

            currentDot_ = currentDot;
            dotCount_ = dotCount;

            dotSpriteList_ = new List<UISprite>();
            dotSpriteList_.Add(dotSprite_);

            for (int i = 0; i < dotCount - 1; i++)
            {
                UISprite dotTempSprite = Instantiate(dotSprite_);
                dotTempSprite.transform.parent = gameObject.transform;
                dotTempSprite.transform.localScale = Vector3.one;
                // Each clone sits dotDistance to the right of the one before it, starting from the
                // template; e.g. 3 dots at 26 apart land at base, base+26 and base+52.
                dotTempSprite.transform.localPosition = dotSpriteList_[i].transform.localPosition + Vector3.right * (float)dotDistance;
                dotSpriteList_.Add(dotTempSprite);
            }

            // dotの幅を半分足して、もう半分引くことで真ん中に配置する
            for (int i = 0; i < dotCount; i++)
            {
                // Subtracts (count*distance/2) - distance/2 using integer math. For 3 dots at 26
                // that is 39 - 13 = 26, giving base-26, base and base+26. A single dot moves by 0.
                dotSpriteList_[i].transform.localPosition -= Vector3.right * ((float)((dotCount * dotDistance / 2) - dotDistance / 2));
            }

            SetCurrentDot(currentDot);
        }

        /// <summary>
        /// カレントの位置を変更します
        /// </summary>
        /// <param name="currentDot">移動先のカレント</param>
        public void SetCurrentDot(int currentDot)
        {
            // Values outside 1..dotCount are ignored and leave both the stored index and the
            // colors unchanged.
            if (currentDot <= 0 || dotCount_ < currentDot)
                return;

            currentDot_ = currentDot;

            for (int i = 0; i < dotSpriteList_.Count; i++)
            {
                // The list index is 0-based while currentDot is 1-based, hence i + 1.
                if (i + 1 == currentDot)
                {
                    dotSpriteList_[i].color = currentColor_;
                }
                else
                {
                    dotSpriteList_[i].color = otherColor_;
                }
            }
        }

        /// <summary>
        /// currentDotを左に値を進めます。0に到達したら最後の位置に戻ります
        /// </summary>
        public void MoveLeftCurrentDot()
        {
            int currentNum = currentDot_ - 1;
            // From dot 1 the step gives 0, which wraps to the last dot.
            if (currentNum <= 0)
            {
                currentNum = dotCount_;
            }

            SetCurrentDot(currentNum);
        }

        /// <summary>
        /// currentDotを右に値を進めます。limitに到達したら最初の位置に戻ります
        /// </summary>
        public void MoveRightCurrentDot()
        {
            int currentNum = currentDot_ + 1;
            // Past the last dot the step wraps to dot 1.
            if (dotCount_ < currentNum)
            {
                currentNum = 1;
            }

            SetCurrentDot(currentNum);
        }

        private void DestroyDots()
        {
            // The list itself is not cleared here; Initialize replaces it with a new one right
            // after.
            for (int i = 0; i < dotSpriteList_.Count; i++)
            {
                if (i != 0)
                {
                    Destroy(dotSpriteList_[i].gameObject);
                }
                else
                {
                    // dotSpriteList_[0]はprefab元なので、destroy対象ではない。
                }
            }
        }

        public void SetCurrentDotColor(Color color)
        {
            // Takes effect on the next SetCurrentDot call; colors already applied are not changed.
            currentColor_ = color;
        }

        public void SetOtherDotColor(Color color)
        {
            otherColor_ = color;
        }
        #endregion
    }

}
