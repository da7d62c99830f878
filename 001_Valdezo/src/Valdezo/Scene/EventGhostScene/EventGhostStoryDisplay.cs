/*
 * Shows the ghost event's story list. When the screen starts showing it sets a blurred background
 * from the master event matching the player's current event and, if that master event is found,
 * loads the reward girl's texture; when showing completes it activates the story scroll view and
 * starts the reward girl blinking.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.Home.Girls.Top;

namespace Valdezo.Scene.EventGhostScene
{
    /// <summary>
    /// イベントのストーリーリストを表示するクラス
    /// </summary>
    public class EventGhostStoryDisplay : DisplayBase
    {
        /// <summary>
        /// スクロールビュー
        /// </summary>
        [SerializeField]
        private ScrollViewEventStory scrollViewEventStory_;

        /// <summary>
        /// イベントで入手できるガール
        /// </summary>
        [SerializeField]
        private GirlsBlinkTexture rewardGirlTexture_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.EventGhostStory; }
        }

        /// <summary>
        /// 表示演出（開始）
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnActivateStart()
        {
            SetBackGround(true);

            // When no master event is found, the reward girl texture is left unchanged.
            MasterEvent masterEvent = FindData.GetMasterEvent(DataManager.PlayerData.EventInfo.EventId);
            if(masterEvent != null)
            {
                // The reward girl id is passed in its string form, so id 12 becomes "12".
                rewardGirlTexture_.SetTexture(masterEvent.Reward_girl_id.ToString());
            }

            yield break;
        }

        /// <summary>
        /// 表示演出(終了)
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnActivateComplete()
        {
            // Setup waits for activation to complete, so the list panel is activated only once the
            // screen is fully shown.
            SetUp();

            yield break;
        }

        /// <summary>
        /// 非表示演出(開始)
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        /// <summary>
        /// 非表示演出(終了)
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void SetUp()
        {
            scrollViewEventStory_.PanelActivate();
            // 報酬ガール立ち絵のパチパチするやつのため
            if(rewardGirlTexture_ != null)
            {
                rewardGirlTexture_.StartBlink();
            }
        }


        /// <summary>
        /// 背景とブラーの設定
        /// </summary>
        /// <param name="isBlur">true:ブラーかける</param>
        private void SetBackGround(bool isBlur)
        {
            // 変数の定義
            int backgroud = 0;

            // Every master event is scanned without stopping at a match, so if several share the
            // id the last one's background wins; with no match, backgroud stays 0.
            for (int i = 0; i < DataManager.MasterData.MasterEvent.Count; i++)
            {
                // イベントのIDに一致したらマスタイベントからTopの背景の名前を入れる
                if (DataManager.PlayerData.EventInfo.EventId == DataManager.MasterData.MasterEvent[i].Id)
                {
                    // int.Parse throws if Top_file_name is not a whole number, unlike the TryParse
                    // used in the roulette display.
                    backgroud = int.Parse(DataManager.MasterData.MasterEvent[i].Top_file_name);
                }
                else
                {
                    // This message is logged for each master event whose id differs, not only when
                    // nothing matches.
                    Valdezo.Debug.Log.Debug("Bg not found!!");
                    continue;
                }
            }

            Background_.SetById(backgroud, false);
            Background_.ChangeBlur(isBlur, null);
        }
        
    }
}
