/*
 * Shows one message-log entry as an optional speaker name above a message, and reports how tall
 * the entry is. SetUp writes both texts and moves the message label to one of two fixed Y
 * positions, depending on whether the name is empty. GetCellHeight sums the labels' current sizes,
 * so it should be called after SetUp to measure the new text. Valid runs from OnValidate in the
 * editor and logs when a label is unassigned.
 */
using Valdezo.Common;
using Valdezo.Debug;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    //====================================================================================================
    // @brief: メッセージログ用 ScrollRow
    //====================================================================================================
    public class ScrollRowMessageLog : ScrollRowBase
    {
        // 固定設定値
        private const float NameAndMessageSpace_ = 14.0f;   // 名前とメッセージの物理幅
        /// <summary>
        /// Used when the name is empty, which places the message higher; with a name the message
        /// sits at 47 instead of 112.
        /// </summary>
        private const float NoneNameMessageY = 112.0f;      // 名前を表示しないときのメッセージY位置
        private const float NameMessageY = 47.0f;           // 名前を表示するときのメッセージY位置

        //==================================================
        // パブリックプロパティ
        //==================================================
        [HeaderAttribute("名前ラベル")]
        [SerializeField]
        private UILabel nameLabel;

        /// <summary>
        /// This field is public as well as serialized, so other code can reach the message label
        /// directly.
        /// </summary>
        [HeaderAttribute("メッセージラベル")]
        [SerializeField]
        public UILabel messageLabel;
       
        //==================================================
        // プライベートメッソド
        //==================================================
        //==================================================
        // @brief: パラメタの有効チェック
        //--------------------------------------------------
        // @return: true:成功 false:失敗
        //--------------------------------------------------
        private bool Valid()
        {
            // Each check logs and returns at the first missing label, so at most one error is
            // reported per call.
            if (null == nameLabel)
            {
                Log.Error("nameLabel is not set.");
                return false;
            }
            if (null == messageLabel)
            {
                Log.Error("messageLabel is not set.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs when values change in the editor; the check is skipped in play mode and for
        /// behaviours that are not active.
        /// </summary>
        private void OnValidate()
        {
            if (UnityEngine.Application.isPlaying == false)
            {
                if (NGUITools.GetActive(this))
                {
                    // The returned flag is ignored here; only the log output matters.
                    Valid();
                }
            }
        }

        //==================================================
        // パブリックメソッド
        //==================================================
        //==================================================
        // @brief: セットアップ
        // @param name: 名前文字列
        // @param message: メッセージ文字列
        //--------------------------------------------------
        public void SetUp(string name, string message)
        {
            // Neither label is null-checked in this method, so both must be assigned before SetUp
            // is called.
            nameLabel.text = name;
            messageLabel.text = message;

			// The text length decides the layout, not the label's visibility; an empty string
			// counts as having no name.
			if (0 < nameLabel.text.Length)
            {
                // 名前が表示されるときは、名前とメッセージの高さ調整する
                messageLabel.transform.localPosition =
                    new Vector3(messageLabel.transform.localPosition.x, NameMessageY, messageLabel.transform.localPosition.z);
            }
            else
            {
                // 名前が表示されないときは、位置調整
                messageLabel.transform.localPosition =
                    new Vector3(messageLabel.transform.localPosition.x, NoneNameMessageY, messageLabel.transform.localPosition.z);
            }
        }

        //==================================================
        // @brief: ラベルのサイズに合わせて高さを調整する
        // @return: 調整した高さ
        //--------------------------------------------------
        public float GetCellHeight()
        {
            // Worked example: a name label 30 high and a message 60 high give 30 + 14 + 60 = 104;
            // with no name the result is just 60.
            float adjustHeight = 0;

            if (0 < nameLabel.text.Length)
            {
                // 名前の表示がある場合は、表示分の高さをプラス
                adjustHeight += nameLabel.localSize.y;

                // 名前とメッセージの間の物理的サイズを足す
                adjustHeight += NameAndMessageSpace_;
            }

            // The message height is always added, even for an empty message.
            adjustHeight += messageLabel.localSize.y;

            return adjustHeight;
        }
    }
}
