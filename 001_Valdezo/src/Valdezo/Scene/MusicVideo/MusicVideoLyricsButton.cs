using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.MusicVideo {
    /// <summary>
    /// ビデオ向け詳細ボタンクラス
    /// </summary>
    public class MusicVideoLyricsButton : MonoBehaviour {

        /// <summary>
        /// 歌詞情報表示切り替えボタン
        /// </summary>
        [SerializeField]
        private UIButton button_ = null;

        /// <summary>
        /// 歌詞情報表示ONオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject onObject_ = null;

        /// <summary>
        /// 歌詞情報表示OFFオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject offObject_ = null;

        /// <summary>
        /// 映し出す歌詞情報の有無変更
        /// </summary>
        /// <param name="hasLyrics">歌詞情報の有無</param>
        public void ChangeHasLyricsData(bool hasLyrics) {
            // Hides the whole button when the song has no lyrics.
            this.gameObject.SetActive(hasLyrics);
        }

        /// <summary>
        /// ボタンのON/OFF表示切り替え
        /// </summary>
        /// <param name="isViewLyrics">歌詞情報の表示フラグ</param>
        public void SwitchButtonState(bool isViewLyrics) {
            // Exactly one of the on and off visuals is shown at any time.
            this.onObject_.SetActive(isViewLyrics);
            this.offObject_.SetActive(!isViewLyrics);
        }

        /// <summary>
        /// ボタン操作フラグの変更
        /// </summary>
        /// <param name="isEnabled">ボタン操作フラグ</param>
        public void ChangeEnabled(bool isEnabled) {
            // Turns off the clicks only; visibility is unchanged.
            this.button_.enabled = isEnabled;
        }
    }
}
