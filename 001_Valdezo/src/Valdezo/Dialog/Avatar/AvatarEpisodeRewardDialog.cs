/*
 * Reward dialog for avatar episodes that shows a jewel count. SetUp writes the count and hides the
 * next-level object. Each private setter does nothing when its serialized reference is not
 * assigned.
 */
using UnityEngine;
using Valdezo.NGUIExtendTools;

namespace Valdezo.Dialog.Avatar
{
    /// <summary>
    /// アバターエピソードの報酬を表示するためのダイアログ
    /// </summary>
    [DisallowMultipleComponent]
    public class AvatarEpisodeRewardDialog : DialogBase
    {
        /// <summary>
        /// パス
        /// </summary>
        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Avatar/AvatarEpisodeRewardDialog";

        /// <summary>
        /// 現在のジュエルの数
        /// </summary>
        [SerializeField]
        private UILabel jewelLabel;

        /// <summary>
        /// 次のレベルのジュエルを表示するObj
        /// </summary>
        [SerializeField]
        private UIWidget nextObj;

        /// <summary>
        /// 次のアバター報酬のレベルを表示するLabel
        /// </summary>
        [SerializeField]
        private UILabel nextMessageLabel;

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// 生成時の処理
        /// </summary>
        public override void OnCreate()
        {

        }

        /// <summary>
        /// アバター報酬の科目をセットする.
        /// </summary>
        /// <param name="getJewelNum"></param>
        public void SetUp(int getJewelNum)
        {
            SetJewelNumber(getJewelNum);
            // SetUp always hides the next-level object.
            SetNextObjVisible(false);
        }

        /// <summary>
        /// 現在のジュエルの数を設定します.
        /// </summary>
        /// <param name="number"></param>
        private void SetJewelNumber(int number)
        {
            if (jewelLabel != null)
            {
                // Example: a count of 25 is shown as "X25".
                jewelLabel.text = "X" + number;
            }
        }

        /// <summary>
        /// 次のレベルのジュエルの表示・非表示を設定します.
        /// </summary>
        /// <param name="isVisible"></param>
        private void SetNextObjVisible(bool isVisible)
        {
            if (nextObj != null)
            {
                nextObj.cachedGameObject.SetActive(isVisible);
            }
        }

        /// <summary>
        /// 次のアバター報酬のレベルを設定します.
        /// </summary>
        /// <param name="level"></param>
        private void SetNextMessageLabel(int level)
        {
            if (nextMessageLabel != null)
            {
                // The level is passed to LocalizeTextByFormat, which produces the label's
                // formatted text.
                nextMessageLabel.LocalizeTextByFormat(level);
            }
        }
    }
}
