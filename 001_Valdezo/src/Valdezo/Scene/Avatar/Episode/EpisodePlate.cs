/*
 * Drives an episode title plate with two alternative panels, a beginning one and an ending one,
 * both filled from the same EpisodePlateData. SetUp first picks the container mode from the
 * tournament id and stores the close and next-story callbacks. It then makes the plate visible,
 * switches panels through SetFrameMode, and writes the title, episode number, optional title
 * texture and next-story state into both panels. Button handlers and outside clicks play a sound
 * and report back through the stored callbacks, passing the mode that is currently shown. Textures
 * cached under the shared key are cleared when the component is destroyed.
 */
using System;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.NGUIExtendTools;

namespace Valdezo.Scene.Avatar.Episode
{
    public sealed class EpisodePlate : MonoBehaviour
    {

        #region メンバ変数

        // ビューコンテナー
        [SerializeField]
        private BeginingViewContainer beginingViewContainer = null;
        /// <summary>
        /// Both containers are serializable nested classes, so their widget references are filled
        /// in the Inspector. Each container's Valid method logs the first reference it finds unset.
        /// </summary>
        [SerializeField]
        private EndingViewContainer endingViewContainer = null;

        // 次のストーリー遷移のデリゲート
        private OnNextStoryDelegate onNextStoryDelegate = null;
        // 閉じて終了のデリゲート
        private OnCloseDelegate onCloseDelegate = null;

        // 開始か終わり画面か
        [SerializeField]
        private Mode mode = Mode.INVALID;

        // 表示中か
        private bool isVisible = false;

        // テクスチャーキャッシュのキー
        private static readonly string CACHE_KEY = "EpisodePlate";

        // ビギンコンテナー表示モード
        [SerializeField]
        private BeginContainerMode beginContainerMode = BeginContainerMode.EPISODE;

        #endregion

        #region プロパティ

        /// <summary>
        /// 表示中かどうか
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible
        {
            // Writing false deactivates this whole GameObject, not just the panels, so the flag
            // and the object's active state always change together.
            set
            {
                this.isVisible = value;
                this.gameObject.SetActive(this.isVisible);
            }

            get
            {
                return this.isVisible;
            }
        }

        #endregion

        #region 初期化

        /// <summary>
        /// 破棄
        /// </summary>
        private void OnDestroy()
        {
            // キャッシュをクリアする
            TextureCacher.ClearByKey(CACHE_KEY);
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void RefleshView()
        {
            // 反映を行う
            this.SetFrameMode(this.mode, this.beginContainerMode);
        }

        /// <summary>
        /// 外をクリックした
        /// </summary>
        private void OnClick()
        {
            // 終わり画面でネクストストーリーボタンが表示されていないなら
            if (this.mode == Mode.END
                && !this.endingViewContainer.GetNextStoryContainerEnable())
            {
                // 閉じる
                this.OnClose();
            }
        }


        #endregion

        #region Publicメソッド

        /// <summary>
        /// 初期化
        /// </summary>
        public void SetUp(
            Mode mode,
            EpisodePlateData data,
            OnCloseDelegate onCloseDelegate,
            OnNextStoryDelegate onNextStoryDelegate = null)
        {
            //-------------------------------------------------
            // 初期化
            //-------------------------------------------------

            // データがnullなら
            if (data == null)
            {
                // A null data leaves the plate as it was: no callbacks are stored, visibility is
                // not changed and the panels are not switched.
                Log.Error("data is null, invalid.");
                return;
            }

            // ビギンコンテナー表示モードを決める Storyならストーリー
            if (data.TournamentId == 0)
            {
                // A tournament id of exactly 0 selects the avatar-episode layout. For example,
                // TournamentId 0 gives EPISODE and no title texture, while TournamentId 5 gives
                // STORY and later loads a title texture named "5".
                this.beginContainerMode = BeginContainerMode.EPISODE;
            }
            else
            {
                this.beginContainerMode = BeginContainerMode.STORY;
            }

            //-------------------------------------------------
            // デリゲート等
            //-------------------------------------------------

            // デリゲートを保持する
            this.onCloseDelegate = onCloseDelegate;
            // These callbacks replace any stored by an earlier SetUp. When no next-story callback
            // is passed, pressing the next-story button still plays its sound but reports nothing.
            this.onNextStoryDelegate = onNextStoryDelegate;

            //-------------------------------------------------
            // 表示や各コンテナーという領域
            //-------------------------------------------------

            // 表示する
            this.IsVisible = true;

            // 開始か終了かを設定する
            this.SetFrameMode(mode, this.beginContainerMode);

            //-------------------------------------------------
            // 情報
            //-------------------------------------------------

            // タイトルを設定する
            SetTitle(data.Title);

            // タイトルテクスチャは ストーリーなら
            if (this.beginContainerMode == BeginContainerMode.STORY)
            {
                // タイトルのテクスチャを設定する
                this.SetTitleTexture(data.TournamentId);
            }

            // エピソード番号を設定する
            SetEpisodeNumber(data.EpisodeNumber);


            // 次のストーリーがあるなら
            if (data.IsNexStoryExist)
            {
                // 次のストーリーに進めるなら
                if (data.MyLevel >= data.NextStoryReleaseLevel)
                {
                    // ネクストストーリーボタンを有効にして
                    this.endingViewContainer.SetNextStoryContainerEnable(true);
                    // ネクスト解放値をの表示を消す
                    this.endingViewContainer.SetNextLevelContainer(false);
                }
                // 進めないなら
                else
                {
                    // ネクストストーリーボタンを無効
                    this.endingViewContainer.SetNextStoryContainerEnable(false);
                    // ネクスト解放値を表示
                    this.endingViewContainer.SetNextLevelContainer(true);
                    // 次の解放レベル
                    this.endingViewContainer.SetNextLvNumber(data.NextStoryReleaseLevel);
                }
            }
            // ないなら
            else
            {
                // 隠す
                this.endingViewContainer.SetNextStoryContainerEnable(false);
                // Whenever the button ends up disabled, here or in the locked branch above,
                // GetNextStoryContainerEnable returns false and an outside click in END mode
                // closes the plate. For example, MyLevel 3 with NextStoryReleaseLevel 5 disables
                // the button and shows level 5, while MyLevel 5 enables the button and hides the
                // level display.
                this.endingViewContainer.SetNextLevelContainer(false);
            }
        }

        /// <summary>
        /// 大会idからタイトルテクスチャを設定する
        /// </summary>
        /// <param name="tornamentId">Tornament identifier.</param>
        public void SetTitleTexture(int tornamentId)
        {
            // Both panels load the same texture, named by the tournament id's decimal text, so 12
            // becomes "12". SetUp calls this only in STORY mode, but the method is public and
            // loads in either mode.
            this.beginingViewContainer.LoadTitleTexture(tornamentId);
            this.endingViewContainer.LoadTitleTexture(tornamentId);
        }

        /// <summary>
        /// 開始して表示する
        /// </summary>
        public void SetFrameMode(Mode mode, BeginContainerMode beginContainerMode)
        {
            // The mode is stored before anything else so that OnClick and the callbacks, which all
            // pass or test this.mode, see the panel that is now showing.
            this.mode = mode;

            // 開始なら
            if (mode == Mode.BEGIN)
            {
                // At most one panel is active at a time. BEGIN shows the opening panel, END shows
                // the closing one, and INVALID or any other value hides both.
                this.beginingViewContainer.SetEnable(true);
                this.endingViewContainer.SetEnable(false);
            }
            // 終了なら
            else if (mode == Mode.END)
            {
                this.beginingViewContainer.SetEnable(false);
                this.endingViewContainer.SetEnable(true);
            }
            // 無効なら
            else
            {
                this.beginingViewContainer.SetEnable(false);
                this.endingViewContainer.SetEnable(false);
            }

            // The container mode is applied to both panels even while one is hidden. A later
            // switch between BEGIN and END with the same container mode therefore shows the right
            // sub-layout at once.
            this.beginingViewContainer.SetContainerMode(beginContainerMode);
            this.endingViewContainer.SetContainerMode(beginContainerMode);
        }

        /// <summary>
        /// タイトルテキストを設定する
        /// </summary>
        /// <param name="titleText">Title text.</param>
        private void SetTitle(string titleText)
        {
            // 「」 を付ける
            var str = "「" + titleText + "」";

            // 設定する
            this.beginingViewContainer.SetTitle(str);
            // Both panels receive the same bracketed string, so a title X is shown as 「X」. A null
            // title yields just the two brackets, because string concatenation treats null as
            // empty.
            this.endingViewContainer.SetTitle(str);
        }

        /// <summary>
        /// 話数を設定する
        /// </summary>
        private void SetEpisodeNumber(int number)
        {
            // 開始、終了コンテナに設定
            this.beginingViewContainer.SetEpisodeNumber(number);
            // Each panel sets both its EPISODE and STORY number labels, so the number is correct
            // whichever sub-layout is active.
            this.endingViewContainer.SetEpisodeNumber(number);
        }

        /// <summary>
        /// 開始を押した
        /// </summary>
        public void OnClickBeginContainerStart()
        {
            // 効果音
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // 終了デリゲートを呼ぶ
            if (this.onCloseDelegate != null)
            {
                // The start button has no callback of its own; it invokes the close callback with
                // the current mode. That mode is BEGIN whenever the beginning panel was shown
                // through SetFrameMode.
                this.onCloseDelegate(this.mode);
            }
        }

        /// <summary>
        /// 閉じるを押した
        /// </summary>
        public void OnClose()
        {
            // 効果音
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // デリゲートを呼ぶ
            if (this.onCloseDelegate != null)
            {
                // Reached both from the close button and from OnClick in END mode. The sound plays
                // even when no close callback is set.
                this.onCloseDelegate(this.mode);
            }
        }

        /// <summary>
        /// 次のストーリーを押した
        /// </summary>
        public void OnClickNextStory()
        {
            // 効果音
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // 次のストーリーデリゲートを呼ぶ
            if (this.onNextStoryDelegate != null)
            {
                // The sound plays whether or not a callback is set. The callback receives the
                // current mode, which is END when the button is pressed on the ending panel.
                this.onNextStoryDelegate(this.mode);
            }
        }
        #endregion

        #region クラス・構造体宣言

        /// <summary>
        /// Selects which sub-layout each panel shows, and it is applied to the ending panel as well
        /// as the beginning one. INVALID hides both sub-layouts, and on the ending panel it also
        /// hides both next-level variants.
        /// </summary>
        public enum BeginContainerMode
        {
            INVALID = 0,

            EPISODE,    // アバターエピソード
            STORY,      // ストーリー
        }

        // 実行モード
        public enum Mode
        {
            /// <summary>
            /// This is the default value, and SetFrameMode hides both panels for it.
            /// </summary>
            INVALID = 0,

            BEGIN,
            END
        }

        /// <summary>
        /// ビギンコンテナー
        /// </summary>
        [Serializable]
        private class BeginingViewContainer
        {

            /// <summary>
            /// This root object is toggled by SetEnable to show or hide the whole beginning panel
            /// at once.
            /// </summary>
            [Header("フレーム")]
            [SerializeField]
            private GameObject container = null;

            /// <summary>
            /// SetContainerMode keeps at most one of these two groups active: this one for EPISODE
            /// and the next for STORY.
            /// </summary>
            [Header("アバターエピソード用のまとまり")]
            [SerializeField]
            private UIWidget AvatarEpisodeContainer = null;

            [Header("ストーリー用のまとまり")]
            [SerializeField]
            private UIWidget StoryContainer = null;

            [Header("タイトルラベル")]
            [SerializeField]
            private UILabel titleLabel = null;

            /// <summary>
            /// Both number labels are written on every SetEpisodeNumber call, but only this EPISODE
            /// label is resized by digit count.
            /// </summary>
            [Header("話数の数値ラベル Episode")]
            [SerializeField]
            private UILabel episodeNumberLabelEpisode = null;

            [Header("話数の数値ラベル Story")]
            [SerializeField]
            private UILabel episodeNumberLabelStory = null;

            [Header("タイトルイメージ")]
            [SerializeField]
            private UITextureCacher titleImg = null;


            /// <summary>
            /// 有効かどうか
            /// </summary>
            /// <returns><c>true</c>, if valid was ed, <c>false</c> otherwise.</returns>
            public bool Valid()
            {
                // The checks run in declaration order, and only the first missing reference is
                // logged before the method returns false.
                if (this.container == null)
                {
                    Log.Error("container is not set.");
                    return false;
                }

                if (AvatarEpisodeContainer == null)
                {
                    Log.Error("AvatarEpisodeContainer is not set.");
                    return false;
                }

                if (StoryContainer == null)
                {
                    Log.Error("StoryContainer is not set.");
                    return false;
                }

                if (this.titleLabel == null)
                {
                    Log.Error("titleLabel is not set.");
                    return false;
                }

                if (this.episodeNumberLabelEpisode == null)
                {
                    Log.Error("episodeNumberLabelEpisode is not set.");
                    return false;
                }

                if (this.episodeNumberLabelStory == null)
                {
                    Log.Error("episodeNumberLabelStory is not set.");
                    return false;
                }

                if (this.titleImg == null)
                {
                    Log.Error("titleImg is not set.");
                    return false;
                }

                return true;
            }

            /// <summary>
            /// コンテナモードを設定する
            /// </summary>
            public void SetContainerMode(BeginContainerMode cmode)
            {
                // A value other than EPISODE or STORY, such as INVALID, falls through to the last
                // branch and hides both groups.
                if(cmode == BeginContainerMode.EPISODE)
                {
                    AvatarEpisodeContainer.cachedGameObject.SetActive(true);
                    StoryContainer.cachedGameObject.SetActive(false);
                }
                else if (cmode == BeginContainerMode.STORY)
                {
                    AvatarEpisodeContainer.cachedGameObject.SetActive(false);
                    StoryContainer.cachedGameObject.SetActive(true);
                }
                else
                {
                    AvatarEpisodeContainer.cachedGameObject.SetActive(false);
                    StoryContainer.cachedGameObject.SetActive(false);
                }
            }

            /// <summary>
            /// 全体を有効にする
            /// </summary>
            /// <param name="isEnable">If set to <c>true</c> is enable.</param>
            public void SetEnable(bool isEnable)
            {
                // This toggles only the frame; the sub-layout choice made by SetContainerMode is
                // kept underneath it.
                this.container.SetActive(isEnable);
            }

            /// <summary>
            /// タイトルテキストを設定する
            /// </summary>
            /// <param name="titleText">Title text.</param>
            public void SetTitle(string titleText)
            {
                this.titleLabel.text = titleText;
            }

            /// <summary>
            /// 話数を設定する
            /// </summary>
            public void SetEpisodeNumber(int number)
            {
                //エピソードのエピソード横幅調整値
                var episodeWidth = 0;
                // 3桁以上なら
                if (number >= 100)
                {
                    // The width grows with the digit count so the number fits. For example, 7
                    // gives 100, 42 gives 170 and 128 gives 240, and zero or negative numbers fall
                    // into the 100 case.
                    episodeWidth = 240;
                }
                // 2桁以上なら
                else if (number >= 10)
                {
                    episodeWidth = 170;
                }
                else
                {
                    episodeWidth = 100;
                }

                this.episodeNumberLabelEpisode.width = episodeWidth;
                // Adding the number to an empty string gives its decimal text, so 42 becomes "42".
                this.episodeNumberLabelEpisode.text = string.Empty + number;

                // ストーリー画面のエピソードの数値

                this.episodeNumberLabelStory.text = string.Empty + number;
            }

            /// <summary>
            /// タイトルの画像を読み込む
            /// </summary>
            public void LoadTitleTexture(int tornamentId)
            {
                // The texture is requested by the id's decimal text, the same name the ending
                // panel uses for the same id.
                this.titleImg.LoadTexture(string.Empty + tornamentId);
            }
        }

        /// <summary>
        /// 終了コンテナー
        /// </summary>
        [Serializable]
        private class EndingViewContainer
        {
            /// <summary>
            /// This root object is shown or hidden by SetEnable. The next-story and next-level
            /// parts below are toggled separately by EpisodePlate.SetUp.
            /// </summary>
            [Header("フレーム")]
            [SerializeField]
            private GameObject container = null;

            [Header("アバターエピソード用のまとまり")]
            [SerializeField]
            private UIWidget AvatarEpisodeContainer = null;

            [Header("ストーリー用のまとまり")]
            [SerializeField]
            private UIWidget StoryContainer = null;

            [Header("タイトルラベル")]
            [SerializeField]
            private UILabel titleLabel = null;

            [Header("話数の数値ラベル Episode")]
            [SerializeField]
            private UILabel episodeNumberLabelEpisode = null;

            [Header("話数の数値ラベル Story")]
            [SerializeField]
            private UILabel episodeNumberLabelStory = null;


            // 次のストーリーコンテナー
            [Header("次のストーリーコンテナー")]
            [SerializeField]
            private GameObject nextStoryContainer = null;
            // 次のストーリー遷移を有効にするかどうか
            private bool nextStoryContainerEnable = false;

            // 次の解放なかよしレベルコンテナー
            [Header("次のLvコンテナー 大元")]
            [SerializeField]
            private GameObject nextLevelContainer = null;
            /// <summary>
            /// The outer nextLevelContainer is toggled by SetNextLevelContainer, while
            /// SetContainerMode picks which of these two inner variants is active. A variant is
            /// therefore visible only when both choices allow it.
            /// </summary>
            [Header("次のLvコンテナー Episode")]
            [SerializeField]
            private GameObject nextLevelContainerEpisode = null;
            [Header("次のLvコンテナー Story")]
            [SerializeField]
            private GameObject nextLevelContainerStory = null;

            /// <summary>
            /// SetNextLvNumber writes the level into both labels every time, so switching the
            /// container mode later needs no rewrite.
            /// </summary>
            [Header("次のなかよしLvラベル Episode")]
            [SerializeField]
            private UILabel nextLvNumberLabelEpisode = null;
            [Header("次のなかよしLvラベル Story")]
            [SerializeField]
            private UILabel nextLvNumberLabelStory = null;

            // タイトル画像
            [Header("タイトルイメージ")]
            [SerializeField]
            private UITextureCacher titleImg = null;


            /// <summary>
            /// 有効かどうか
            /// </summary>
            /// <returns><c>true</c>, if valid was ed, <c>false</c> otherwise.</returns>
            public bool Valid()
            {
                // The references are checked in declaration order, and the first missing one found
                // is logged.
                if (this.container == null)
                {
                    Log.Error("container is not set.");
                    return false;
                }

                if (AvatarEpisodeContainer == null)
                {
                    Log.Error("AvatarEpisodeContainer is not set.");
                    return false;
                }

                if (StoryContainer == null)
                {
                    Log.Error("StoryContainer is not set.");
                    return false;
                }

                if (this.titleLabel == null)
                {
                    Log.Error("titleLabel is not set.");
                    return false;
                }

                if (this.episodeNumberLabelEpisode == null)
                {
                    Log.Error("episodeNumberLabelEpisode is not set.");
                    return false;
                }

                if (this.episodeNumberLabelStory == null)
                {
                    Log.Error("episodeNumberLabelStory is not set.");
                    return false;
                }

                if (this.nextStoryContainer == null)
                {
                    Log.Error("nextStoryContainer is not set.");
                    return false;
                }

                if (this.nextLevelContainerEpisode == null)
                {
                    Log.Error("nextLevelContainerEpisode is not set.");
                    return false;
                }

                if (this.nextLevelContainerStory == null)
                {
                    Log.Error("nextLevelContainerStory is not set.");
                    return false;
                }

                if (this.nextLvNumberLabelEpisode == null)
                {
                    Log.Error("nextLvNumberLabelEpisode is not set.");
                    return false;
                }

                if (this.nextLvNumberLabelStory == null)
                {
                    Log.Error("nextLvNumberLabelStory is not set.");
                    return false;
                }

                if (this.titleImg == null)
                {
                    Log.Error("titleImg is not set.");
                }

                return true;
            }

            /// <summary>
            /// コンテナモードを設定する
            /// </summary>
            public void SetContainerMode(BeginContainerMode cmode)
            {
                // Besides the two layout groups, this also switches the matching next-level
                // variant, so the locked-level display follows the same mode.
                if (cmode == BeginContainerMode.EPISODE)
                {
                    AvatarEpisodeContainer.cachedGameObject.SetActive(true);
                    StoryContainer.cachedGameObject.SetActive(false);

                    nextLevelContainerEpisode.gameObject.SetActive(true);
                    nextLevelContainerStory.gameObject.SetActive(false);
                }
                else if (cmode == BeginContainerMode.STORY)
                {
                    AvatarEpisodeContainer.cachedGameObject.SetActive(false);
                    StoryContainer.cachedGameObject.SetActive(true);

                    nextLevelContainerEpisode.gameObject.SetActive(false);
                    nextLevelContainerStory.gameObject.SetActive(true);
                }
                else
                {
                    AvatarEpisodeContainer.cachedGameObject.SetActive(false);
                    StoryContainer.cachedGameObject.SetActive(false);

                    nextLevelContainerEpisode.gameObject.SetActive(false);
                    nextLevelContainerStory.gameObject.SetActive(false);
                }
            }

            /// <summary>
            /// 全体を有効にする
            /// </summary>
            /// <param name="isEnable">If set to <c>true</c> is enable.</param>
            public void SetEnable(bool isEnable)
            {
                // This hides or shows the whole ending panel; the next-story flag and the
                // sub-layouts keep their state underneath.
                this.container.SetActive(isEnable);
            }

            /// <summary>
            /// タイトルテキストを設定する
            /// </summary>
            /// <param name="titleText">Title text.</param>
            public void SetTitle(string titleText)
            {
                this.titleLabel.text = titleText;
            }


            /// <summary>
            /// 話数を設定する
            /// </summary>
            public void SetEpisodeNumber(int number)
            {
                //エピソードのエピソード横幅調整値
                var episodeWidth = 0;
                // 3桁以上なら
                if (number >= 100)
                {
                    // These are the same digit-based widths as the beginning panel: 100 for one
                    // digit, 170 for two and 240 for three or more.
                    episodeWidth = 240;
                }
                // 2桁以上なら
                else if (number >= 10)
                {
                    episodeWidth = 170;
                }
                else
                {
                    episodeWidth = 100;
                }

                this.episodeNumberLabelEpisode.width = episodeWidth;
                this.episodeNumberLabelEpisode.text = string.Empty + number;

                // ストーリー画面のエピソードの数値
                this.episodeNumberLabelStory.text = string.Empty + number;
            }


            /// <summary>
            /// 次のストーリーへ行くボタンの表示を取得
            /// </summary>
            public bool GetNextStoryContainerEnable()
            {
                // Returns the flag last written by SetNextStoryContainerEnable rather than the
                // object's active state. EpisodePlate.OnClick uses it to decide whether an outside
                // click closes the plate.
                return this.nextStoryContainerEnable;
            }

            /// <summary>
            /// 次のストーリーボタンを表示する
            /// </summary>
            public void SetNextStoryContainerEnable(bool isEnable)
            {
                // The flag and the object are updated together so that the getter matches what is
                // shown.
                nextStoryContainerEnable = isEnable;
                this.nextStoryContainer.SetActive(isEnable);
            }

            /// <summary>
            /// 次の解放レベルを表示する
            /// </summary>
            public void SetNextLevelContainer(bool isEnable)
            {
                // This controls only the outer container; which inner variant shows is decided by
                // SetContainerMode.
                this.nextLevelContainer.SetActive(isEnable);
            }

            /// <summary>
            /// 次の解放レベルを設定する
            /// </summary>
            public void SetNextLvNumber(int nextLevelNumber)
            {
                // Both variant labels are given the level whichever one is active, so the hidden
                // variant is already correct if the mode changes.
                NguiMisc.LocalizeTextByFormat(this.nextLvNumberLabelEpisode, nextLevelNumber);
                NguiMisc.LocalizeTextByFormat(this.nextLvNumberLabelStory, nextLevelNumber);
            }


            /// <summary>
            /// タイトルの画像を読み込む
            /// </summary>
            public void LoadTitleTexture(int tornamentId)
            {
                // The texture is requested by the id's decimal text, so the two panels share one
                // name per tournament.
                this.titleImg.LoadTexture(string.Empty + tornamentId);

            }
        }
        #endregion

        #region デリゲート

        /// <summary>
        /// 閉じるデリゲート
        /// </summary>
        public delegate void OnCloseDelegate(Mode mode);

        /// <summary>
        /// 次のストーリーへ
        /// </summary>
        public delegate void OnNextStoryDelegate(Mode mode);
        #endregion
    }
}
