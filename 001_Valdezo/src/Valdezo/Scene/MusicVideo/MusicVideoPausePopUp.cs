/*
 * Pause popup that shows the track's jacket, attribute icon, title and credits, and offers buttons
 * for lyrics, resume and finish. The controller calls Initialize during its Start, and later opens
 * the popup from the paused state. OpenPopup grows it to a size fitted to the UI screen width and
 * only then enables the buttons. ClosePopUp shrinks it and hands control back through the
 * controller's Resume. The finish button instead starts the controller's FinishMusicVideo with
 * Retire. status_ gates the Escape key so it only works while the popup is fully open.
 */
using Valdezo.Utility;
using Valdezo.Common;
using DG.Tweening;
using System.Collections;
using System.Text;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Scene.MusicVideo {
    public class MusicVideoPausePopUp : MonoBehaviour {

        /// <summary>
        /// 状態
        /// </summary>
        private enum Status {
            Close = 0, // 終了
            Open, // 開き中
        }

        /// <summary>
        /// ミュージックビデオ制御クラス
        /// </summary>
        private MusicVideoController musicVideo_ = null;

        /// <summary>
        /// 状態
        /// </summary>
        private Status status_ = Status.Close;

        /// <summary>
        /// ジャケット画像
        /// </summary>
        [SerializeField]
        private UITextureCacher jacket_ = null;

        /// <summary>
        /// 属性画像
        /// </summary>
        [SerializeField]
        private UISprite attributeSprite_ = null;

        /// <summary>
        /// ダンス企画映像画像
        /// </summary>
        [SerializeField]
        private UISprite IsDanceMotionSprite_ = null;

        /// <summary>
        /// 曲名
        /// </summary>
        [SerializeField]
        private UILabel titleLabel_ = null;

        /// <summary>
        /// 詳細
        /// </summary>
        [SerializeField]
        private UILabel detailLabel_ = null;

        /// <summary>
        /// 歌詞情報ボタン
        /// </summary>
        [SerializeField]
        private MusicVideoLyricsButton lyricsButton_ = null;

        /// <summary>
        /// 終了ボタン
        /// </summary>
        [SerializeField]
        private UIButton finishButton_ = null;

        /// <summary>
        /// 再開ボタン
        /// </summary>
        [SerializeField]
        private UIButton resumeButton_ = null;

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Awake()
        {
          // Starting at zero scale keeps the popup invisible until OpenPopup scales it up.
          this.transform.localScale = new Vector3(0, 0, 1);
        }

        private void Update()
        {
          // 閉じてる場合は処理しない
          if (this.status_ == Status.Close) {
            return;
          }

          // Escape acts like the resume button, but only while status_ is Open.
          if (Input.GetKeyDown(KeyCode.Escape)) {
            this.OnPressResumeButton();
          }
        }

        public IEnumerator Initialize(MusicVideoController musicVideoController)
        {
          if (musicVideoController == null) {
            throw new System.ArgumentNullException();
          }
          this.musicVideo_ = musicVideoController;

          MasterMusic masterMusic = musicVideoController.MasterMusic_;
          MasterMusicProfile masterMusicProfile = musicVideoController.MasterMusicProfile_;
          if (masterMusic == null || masterMusicProfile == null) {
            // A missing master record is only logged, and Initialize continues.
            Debug.Log.Error("Masterが取得できていません.");
          }

          // ジャケット画像
          yield return this.StartCoroutine(this.LoadJacketTexture(masterMusic.Music_recouce_id));

          // 属性テクスチャ
          this.ChangeAttributeSprite((ValdezoAttribute)masterMusic.Category);

          // ダンス企画情報画像
          if (masterMusic.Dance_motion == 0) {
            // The dance-motion sprite is destroyed rather than hidden when the track's
            // Dance_motion is 0.
            Destroy(this.IsDanceMotionSprite_.gameObject);
          }

          // 楽曲情報ラベル
          this.ChangeMusicInfoLabel(masterMusicProfile);

          // 歌詞情報ボタン：存在確認と現在のonoff切り替え
          this.lyricsButton_.ChangeHasLyricsData(this.musicVideo_.HasLyrics_);
          // The lyric button is shown only when the controller has lyrics, and its on or off look
          // follows the saved preference.
          this.lyricsButton_.SwitchButtonState(DataManager.UserPreference.IsShowLyrics);
          
          // Scale is reset to zero again after setup, so the popup stays hidden until it is
          // opened.
          this.transform.localScale = new UnityEngine.Vector3(0, 0, 1);

        }

        /// <summary>
        /// ジャケットテクスチャ読み込み
        /// </summary>
        private IEnumerator LoadJacketTexture(int musicResourceId)
        {
          bool isLoaded = false;
          // Both callbacks set the flag, so a failed load also ends the wait; the "D3" format pads
          // the id to three digits, so 7 becomes "007".
          this.jacket_.LoadTexture(musicResourceId.ToString("D3"), (string x) => { isLoaded = true; }, () => { isLoaded = true; });
          while (isLoaded == false) {
              yield return null;
          }
        }

        /// <summary>
        /// 属性に対応した属性アイコン画像を貼り付け
        /// </summary>
        private void ChangeAttributeSprite(ValdezoAttribute attribute)
        {
          this.attributeSprite_.spriteName = ValdezoSpriteNameConst.GetAttributeIcon(attribute);
        }

        /// <summary>
        /// 楽曲情報ラベル書き換え
        /// </summary>
        private void ChangeMusicInfoLabel(MasterMusicProfile profile)
        {
          this.titleLabel_.text = profile.Name;

          StringBuilder builder = new StringBuilder();
          builder.Append("作詞：");
          builder.Append(profile.Songwriter);
          builder.Append("　作曲：");
          builder.Append(profile.Composer);
          builder.Append("　編曲：");
          builder.Append(profile.Arranger);
          builder.Append("\n歌：");
          builder.Append(profile.Vocal);
          this.detailLabel_.text = builder.ToString();
        }

        /// <summary>
        /// ボタンの活性状態を切り替え
        /// </summary>
        private void SwitchButtonEnabled(bool isEnabled)
        {
          this.finishButton_.enabled = isEnabled;
          this.resumeButton_.enabled = isEnabled;
          this.lyricsButton_.ChangeEnabled(isEnabled);
        }

        /// <summary>
        /// 歌詞表示切り替えボタン押下時処理
        /// </summary>
        public void OnPressLyricsButton()
        {
          MainSoundManager.Instance_.PlaySE(SeConst.Ok);
          // The toggled preference is saved at once, and the controller reads it every frame
          // during play.
          DataManager.UserPreference.IsShowLyrics = !DataManager.UserPreference.IsShowLyrics;
          UserPreferenceUtility.Save(DataManager.UserPreference);
          this.lyricsButton_.SwitchButtonState(DataManager.UserPreference.IsShowLyrics);
        }

        /// <summary>
        /// ポップアップ表示
        /// </summary>
        public IEnumerator OpenPopup()
        {
          MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

          this.transform.localScale = new UnityEngine.Vector3(0, 0, 1);
          Vector2 screen = this.musicVideo_.GetUIScreenSize();
          // The scale is the UI screen width divided by 1920, so a 1920-wide UI gives 1 and a
          // 2340-wide UI gives about 1.22.
          float scale = screen.x / 1920;
          yield return this.transform.DOScale(new Vector3(scale, scale, 1), 0.3f).WaitForCompletion();

          // Buttons are enabled and the status set to Open only after the scale tween ends, so
          // input during the opening animation is ignored.
          this.SwitchButtonEnabled(true);
          this.status_ = Status.Open;
        }

        /// <summary>
        /// ポップアップ非表示
        /// </summary>
        public IEnumerator ClosePopUp()
        {
          // The status and buttons are turned off before the shrink animation, so repeated presses
          // or Escape during it are not processed.
          this.status_ = Status.Close;
          MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

          this.SwitchButtonEnabled(false);
          yield return this.transform.DOScale(new Vector3(0, 0, 1), 0.3f).WaitForCompletion();
          // The controller resumes only after the popup has fully shrunk.
          this.musicVideo_.Resume();
        }

        /// <summary>
        /// 復帰ボタン押下時処理
        /// </summary>
        public void OnPressResumeButton()
        {
          MainSoundManager.Instance_.PlaySE(SeConst.Ok);
          this.StartCoroutine(this.ClosePopUp());
        }

        /// <summary>
        /// 終了ボタン押下時処理
        /// </summary>
        public void OnPressFinishButton()
        {
          MainSoundManager.Instance_.PlaySE(SeConst.Cancel);

          this.SwitchButtonEnabled(false);
          // Closing the status here stops Escape from resuming while the finish sequence runs.
          this.status_ = Status.Close;
          // リトライに関する情報は設定しない
          this.StartCoroutine(this.musicVideo_.FinishMusicVideo(MusicVideoController.FinishMode.Retire));
        }
    }
}
