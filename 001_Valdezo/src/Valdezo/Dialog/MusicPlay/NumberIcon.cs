/*
 * Draws a count badge from a background sprite and a label. Every frame, Update reads the number,
 * shows or hides both parts, clamps the value to 99 and picks a narrow or wide background by digit
 * count. Awake zeroes the number and Start hides both parts, so the badge stays hidden until
 * Number is set above zero.
 */
using UnityEngine;

namespace Valdezo.Dialog.MusicPlay
{
    public class NumberIcon : MonoBehaviour
    {
        #region serializefield

        // 表示する数字
        [SerializeField]
        private int number;

        // バックグラウンド
        [SerializeField]
        private GameObject BgObj;

        // 数字表示エリア
        [SerializeField]
        private GameObject NumberObj;

        #endregion

        #region paroperty

        /// <summary>
        /// 表示する数字取得セット
        /// </summary>
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        #endregion

        #region unity event

        /// <summary>
        /// 起動時
        /// </summary>
        void Awake()
        {
            number = 0;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        void Start()
        {
            BgObj.GetComponent<UISprite>().enabled = false;
            NumberObj.GetComponent<UILabel>().enabled = false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        void Update()
        {
            var BgUISprite = BgObj.GetComponent<UISprite>();
            var NumberUILabel = NumberObj.GetComponent<UILabel>();

            // Zero or below hides the badge entirely, and negative values are left as they are.
            if (number <= 0)
            {
                BgUISprite.enabled = false;
                NumberUILabel.enabled = false;
                return;
            }

            BgUISprite.enabled = true;
            NumberUILabel.enabled = true;

            // The clamp is stored back, so after a value of 150 Number reads 99 and the badge uses
            // NoticeNumberBG02 at width 74. A value of 7 uses NoticeNumberBG01 at width 58.
            if (number > 99)
            {
                number = 99;
            }

            if (number < 10)
            {
                BgUISprite.spriteName = "NoticeNumberBG01";
                BgUISprite.width = 58;
            }
            else
            {
                BgUISprite.spriteName = "NoticeNumberBG02";
                BgUISprite.width = 74;
            }

            NumberUILabel.text = number.ToString();
        }

        #endregion
    }
}
