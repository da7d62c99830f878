/*
 * Drives the information panel below a music banner by hiding every widget and then showing only
 * the parts the chosen Mode needs. The public CreateDisplay overloads look up the master music and
 * play type and pass them to the private CreateDisplay. The private overload re-initializes the
 * panel, loads the stage and profile master data, and calls the Set helpers for that mode. Each
 * helper returns early on missing data, which leaves its widget hidden, and clamps numbers into
 * the range of its sprite table or icon array. Textures load through UITextureCacher components
 * that share one container key, which OnDestroy clears. The play-setting button keeps its own
 * remembered on/off state across re-initializations.
 */
using UnityEngine;
using System;
using Valdezo;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.MusicSelect;
using Valdezo.Utility;

namespace Valdezo.Scene.Common
{
    /// <summary>
    /// 楽曲情報の下のパーツ.
    /// バナー、楽曲名、ブロックいと、難易度アイコン、星、Lp,獲得EXPなどを表示する
    /// </summary>
    public class MusicInfoBottomParts : MonoBehaviour
    {
        #region Public_Enum

        /// <summary>
        /// Chooses which widgets CreateDisplay shows and where it places the moving parent. The two
        /// game prepare modes use a left offset, the video mode its own offset, and both result
        /// modes the origin.
        /// </summary>
        public enum Mode
        {
            PrepareInGameMode = 0,  // ゲーム準備と初回起動時
            ResultInGameMode,       // リザルト画面
            GhostPrepareInGameMode, // ゴースト画像表示のゲーム準備と初回起動時
            GhostResultInGameMode,  // ゴースト画像表示のリザルト画面
            PrepareMusicVideoMode,  // 動画準備と初回起動時
        }

        #endregion

        #region Private_Variable

        /// <summary>テクスチャキャッシュコンテナのキー.</summary>
        private static readonly string TextureCacherContainerKey = "MusicInfoBottomParts";

        /// <summary>
        /// 難易度アイコンのスプライト名。
        /// [プレイタイプ][難易度]で要素を指定する。
        /// </summary>
        private static readonly string[,] DIFFICULTY_SPRITE_NAME = 
        {
        {   // Normalの場合
            "sprite/x/MusicBannerDifficulty_Normal_Easy",
            "sprite/x/MusicBannerDifficulty_Normal_Normal",
            "sprite/x/MusicBannerDifficulty_Normal_Hard",
            null,   // ノーマルEXPERTは存在しない
        },
        {   // Specialの場合
            "sprite/x/MusicBannerDifficulty_Special_Easy",
            "sprite/x/MusicBannerDifficulty_Special_Normal",
            "sprite/x/MusicBannerDifficulty_Special_Hard",
            "sprite/x/MusicBannerDifficulty_Special_Expert", 
        },
        };

        /// <summary>星アイコンの配列. */easyハードは３つ、それ以外は５こ</summary>
        [SerializeField] 
        private UISprite[] starIconArray_ = new UISprite[10];

        /// <summary>黒フェードのスプライト.</summary>
        [SerializeField]
        private UISprite blackFade_;

        /// <summary>楽曲バナーのテクスチャ.</summary>
        [SerializeField]
        private UITextureCacher bannerImage_;

        /// <summary>タッチスクリーン表示のスプライト.</summary>
        [SerializeField]
        private UISprite touchScreen;

        /// <summary>楽曲アートワークのテクスチャ.</summary>
        [SerializeField]
        private UITextureCacher musicArtworkImage_;

        /// <summary>持ち属性のスプライト.</summary>
        [SerializeField]
        private UISprite elementIcon_;
        
        /// <summary>楽曲名のラベル.</summary>
        [SerializeField]
        private UILabel musicTitleText_;
        
        /// <summary>楽曲の歌のラベル.</summary>
        [SerializeField]
        private UILabel musicVocalText_;
        
        /// <summary>難易度のスプライト.</summary>
        [SerializeField]
        private UISprite difficultyIcon_;

        /// <summary>必要スタミナのラベル.</summary>
        [SerializeField]
        private UILabel needLpText_;

        /// <summary>獲得経験値のラベル.</summary>
        [SerializeField]
        private UILabel getExpText_;

        /// <summary>移動オブジェクト</summary>
        [SerializeField]
        private GameObject MoveParent_;

        /// <summary>ゴースト画像のステージ名のラベル.</summary>
        [SerializeField]
        private UILabel ghostStageNameText_;

        /// <summary>ゴースト画像のテクスチャ.</summary>
        [SerializeField]
        private UITextureCacher ghostStageImage_;

        /// <summary>ゴースト画像の説明文のラベル.</summary>
        [SerializeField]
        private UILabel ghostStageExplainationText_;

        /// <summary>プレイ設定ボタン</summary>
        [Header("タップタイミング調整ボタン")]
        [SerializeField]
        private UIButton playSettingButton_;

        /// <summary>Awake呼んだかどうか</summary>
        private bool isAwakeComplete;

        /// <summary>プレイ設定ボタンのActive状態を記憶</summary>
        private bool isActivePlaySettingButton_;

        #endregion

        #region Unity_Callback_Method

        /// <summary>
        /// 初期化.
        /// </summary>
        private void Awake()
        {
            // Unity and CreateDisplay can both reach this method. The flag makes the first call
            // initialize the panel and turns any later call into a no-op.
            if (isAwakeComplete)
            {
                return;
            }

            Initialize();
            isAwakeComplete = true;
        }

        /// <summary>
        /// 表示を初期化する.
        /// </summary>
        private void Initialize()
        {
            // Modeによって表示するものを使い分ける
            // 画像用
            bannerImage_.enabled = false;
            musicArtworkImage_.enabled = false;

            // 楽曲名、属性、スプライト、星系
            musicTitleText_.enabled = false;
            elementIcon_.enabled = false;
            difficultyIcon_.enabled = false;
            // Hides every star; SetStarIcons later re-enables only the first few.
            foreach (UISprite starIcon in starIconArray_)
            {
                starIcon.enabled = false;
            }
            // 楽曲の歌
            musicVocalText_.enabled = false;
            // タッチ用
            blackFade_.enabled = false;
            touchScreen.enabled = false;
            // 必要Lp
            getExpText_.enabled = false;
            needLpText_.enabled = false;
            // ゴースト画像
            ghostStageNameText_.enabled = false;
            ghostStageImage_.enabled = false;
            ghostStageExplainationText_.enabled = false;

            // プレイ設定ボタンON/OFF
            this.playSettingButton_.gameObject.SetActive(isActivePlaySettingButton_);
        }

        /// <summary>
        /// オブジェクトが破棄された時に呼ばれる
        /// </summary>
        private void OnDestroy()
        {
            // Drops every texture cached under this panel's shared key, which covers the banner,
            // artwork and ghost images.
            TextureCacher.ClearByKey(TextureCacherContainerKey);
        }

        /// <summary>
        /// banner
        /// </summary>
        private void SetMusicBannerImage(MasterMusic masterMusic)
        {
            if (masterMusic == null)
            {
                return;
            }

            // テクスチャ表示
            bannerImage_.ContainerKey_ = TextureCacherContainerKey;
            // The id is zero-padded to at least three digits, so 7 becomes 007 and 1234 stays
            // 1234. The banner is enabled only inside the load callback, so it stays hidden until
            // its texture has arrived.
            bannerImage_.LoadTexture(
                String.Format("{0:000}", masterMusic.Music_recouce_id),
                delegate(string str) {

                    Log.Debug("_musicArtworkTextureLoadComplete:in.");
                    bannerImage_.enabled = true;
                    return;
                });
        }

        /// <summary>
        /// アートワーク
        /// </summary>
        private void SetMusicArtWorkImage(MasterMusic masterMusic)
        {
            if (masterMusic == null)
            {
                return;
            }

            // テクスチャ表示
            musicArtworkImage_.ContainerKey_ = TextureCacherContainerKey;
            // Uses the same padded resource id as the banner but a separate cacher, and it
            // likewise becomes visible only once loading completes.
            musicArtworkImage_.LoadTexture(
                String.Format("{0:000}", masterMusic.Music_recouce_id),
                delegate(string str) {

                    Log.Debug("_musicBannerTextureLoadComplete:in.");
                    musicArtworkImage_.enabled = true;
                    return;
                });
        }

        /// <summary>
        /// 楽曲を持つ属性アイコンを設定する。
        /// </summary>
        private void SetElementIcon(MasterMusic masterMusic)
        {
            if (masterMusic == null)
            {
                return;
            }

            // Clamps the category into 1 to the table length and then makes it zero-based. A
            // category of 0 uses the first sprite, and any value past the end uses the last.
            int roundedElement = Mathf.Clamp(masterMusic.Category, 1,
                                             MusicSelectScene.ELEMENT_SPRITE_NAME.Length);
            elementIcon_.spriteName
                = MusicSelectScene.ELEMENT_SPRITE_NAME[roundedElement - 1];
            elementIcon_.enabled = true;
        }

        /// <summary>
        /// 星アイコンの数を設定
        /// </summary>
        private void SetStarIcons(MasterStage masterStage)
        {
            if (masterStage == null)
            {
                return;
            }

            // Stage difficulty becomes a star count between 1 and the array length, so a found
            // stage shows at least one star. For example, level 12 with 10 icons lights all 10.
            int roundedStarIconNum = Mathf.Clamp(masterStage.Difficulty_level, 1, this.starIconArray_.Length);
            for (int i = 0; i < roundedStarIconNum; i++)
            {
                // Stars beyond the count stay hidden from Initialize.
                this.starIconArray_[i].enabled = true;
            }
        }

        /// <summary>
        /// 楽曲のタイトルラベルを設定
        /// </summary>
        private void SetMusicTitleLabel(MasterMusicProfile masterMusicProfile, bool isResult = false)
        {
            if (masterMusicProfile == null)
            {
                return;
            }

            musicTitleText_.text = masterMusicProfile.Name;
            musicTitleText_.enabled = true;

            // Result screens let the title grow in height, while other modes shrink the text to
            // fit the label.
            if (isResult) {
                musicTitleText_.overflowMethod = UILabel.Overflow.ResizeHeight;
            } else {
                musicTitleText_.overflowMethod = UILabel.Overflow.ShrinkContent;
            }
            
        }

        /// <summary>
        /// 楽曲の歌ラベルを設定
        /// </summary>
        private void SetMusicVocalLabel(MasterMusicProfile masterMusicProfile)
        {
            if (masterMusicProfile == null)
            {
                return;
            }

            // The label text is a fixed prefix followed by the vocal field.
            musicVocalText_.text = "歌：" + masterMusicProfile.Vocal;
            musicVocalText_.enabled = true;
        }
        
        /// <summary>
        /// 難易度アイコンを設定する。
        /// </summary>
        private void SetDifficultyIcon(int difficute, int? playType)
        {
            // 引数で与えられたプレイタイプもしくは難易度から
            // 灰色の画像か色ありの画像かを決める。
            // 現在やっているプレイタイプはNormalとSpecialのみである。
            if (playType == null)
            {
                // Without a play type the icon stays hidden; this happens, for example, when no
                // master music was found for an id.
                return;
            }

            // Both values are 1-based and clamped to the 2-by-4 table before indexing. For
            // example, play type 2 and difficulty 9 clamp to 2 and 4 and select entry [1, 3]. Row
            // 1's fourth entry is null, so play type 1 with difficulty 4 or higher gives a null
            // sprite name.
            int playTypeNum    = Mathf.Clamp(playType.Value,   1, DIFFICULTY_SPRITE_NAME.GetLength(0));
            int roundDifficult = Mathf.Clamp(difficute,        1, DIFFICULTY_SPRITE_NAME.GetLength(1));

            // The icon is enabled even when the selected entry is null.
            difficultyIcon_.spriteName = DIFFICULTY_SPRITE_NAME[playTypeNum - 1, roundDifficult - 1];
            difficultyIcon_.enabled = true;
        }
                
        /// <summary>
        /// 楽曲のプレイ情報のラベルを設定
        /// </summary>
        private void SetMusicPlayInfoLabel(MasterStage masterStage)
        {
            if (masterStage == null)
            {
                return;
            }

            // These defaults remain if the play type matches no case below.
            int needLpOrSoulNum = 0;
            string languageKey = string.Empty;

            // The play type comes from the shared in-game prepare data, not from the stage.
            // Event-style plays therefore show the event's LP cost instead of the stage's own
            // Need_lp.
            switch(Valdezo.Data.DataManager.InGamePrepareData.PlayType_)
            {
                case PlayType.Event:
                case PlayType.SoulNormal:
                case PlayType.SoulDaily:
                case PlayType.SoulSpecial:
                    // イベント中は、イベントの値を使う
                    needLpOrSoulNum 
                        = DataManager.PlayerData.EventInfo.NeedLp;
                    languageKey = "MusicBottomParts_NeedLp";
                    break;

                // Uses the same event number as the cases above; only the caption key differs.
                case PlayType.SoulTask:
                    needLpOrSoulNum 
                        = DataManager.PlayerData.EventInfo.NeedLp;
                    languageKey = "MusicBottomParts_NeedSoul";
                    break;

                case PlayType.Normal:
                case PlayType.Daily:
                case PlayType.Special:
                case PlayType.Tutorial:
                    needLpOrSoulNum = masterStage.Need_lp;
                    languageKey = "MusicBottomParts_NeedLp";
                    break;

                // An unlisted play type is logged with a stack trace, and the labels are still
                // filled with a count of 0.
                default:
                    Log.WithStack("playType is out range. setup case!("
                                  + Valdezo.Data.DataManager.InGamePrepareData.PlayType_ + ")");
                    break;
            }
            
            // The count is appended directly after the localized caption.
            needLpText_.text
                = Localization.Get(languageKey) + needLpOrSoulNum;
            // Experience always comes from the stage, whatever the play type.
            getExpText_.text
                = Localization.Get("MusicBottomParts_GetExp") + masterStage.Reward_exp;

            getExpText_.enabled  = true;
            needLpText_.enabled = true;
        }

        /// <summary>
        /// ゴーストのイベント情報を表示
        /// </summary>
        private void SetGhostStageNameLabel(EventGhostInfo eventInfo)
        {
            // ステージが固定なのでここで切り替え
            switch (eventInfo.ChallengeId)
            {
            // Only challenge ids 1 to 3 have captions. Any other id keeps the label's previous
            // text, and the label is still shown.
            case 1:
                ghostStageNameText_.text = Localization.Get("Ghost_Event_Stage_1");
                break;
            case 2:
                ghostStageNameText_.text = Localization.Get("Ghost_Event_Stage_2");
                break;
            case 3:
                ghostStageNameText_.text = Localization.Get("Ghost_Event_Stage_3");
                break;
            }

            ghostStageNameText_.enabled = true;
        }

        /// <summary>
        /// ゴーストのテクスチャ
        /// </summary>
        private void SetGhostStageTexture(EventGhostInfo eventInfo)
        {
            // テクスチャ
            ghostStageImage_.ContainerKey_ = TextureCacherContainerKey;
            ghostStageImage_.format = Format.GhostStageSmall;
            ghostStageImage_.LoadTexture(eventInfo.EventId.ToString(), eventInfo.ChallengeId.ToString());
            // Unlike the banner, this image is enabled at once instead of waiting for its load to
            // finish.
            ghostStageImage_.enabled = true;
        }

        /// <summary>
        /// ゴーストの説明文
        /// </summary>
        private void SetGhostStageExplainationLabel(int? ghostBonusRate)
        {
            // Without a rate there is no explanation; otherwise the rate fills the localized
            // format string.
            if (ghostBonusRate == null)
            {
                return;
            }

            // 説明
            ghostStageExplainationText_.text = string.Format(Localization.Get("Ghost_Event_BonusRate"), ghostBonusRate.Value);

            ghostStageExplainationText_.enabled = true;
        }

        #endregion

        #region Public_Method

        #region 楽曲・演奏情報を1セットで表示する場合

        /// <summary>
        /// 楽曲と演奏に関する情報UI部品を生成
        /// レスポンスからの情報でUIを生成します。
        /// </summary>
        public void CreateDisplay(ResponseStageClose response, Mode mode)
        {
            // Uses the play type carried in the response instead of the music master's type.
            CreateDisplay(FindData.GetMasterMusic(response.MusicId),
                          response.Difficulty, response.PlayType, mode);
        }

        /// <summary>
        /// 楽曲と演奏に関する情報UI部品を生成
        /// 楽曲ID、難易度からUIを生成します。
        /// </summary>
        public void CreateDisplay(int musicId, int difficute, Mode mode, int? ghostBonusRate = null)
        {
            MasterMusic mastermusic = FindData.GetMasterMusic(musicId);
            // The play type comes from the music master. An unknown music id gives null, so the
            // difficulty icon is skipped.
            int? playType = mastermusic != null ? (int?)mastermusic.Type : null;
            
            CreateDisplay(mastermusic, difficute, playType, mode, ghostBonusRate);
        }

        /// <summary>
        /// 楽曲と演奏に関する情報UI部品を生成
        /// </summary>
        private void CreateDisplay(MasterMusic masterMusic, int difficulty, int? playType, Mode mode, int? ghostBonusRate = null)
        {
            // Hiding everything first keeps widgets shown by an earlier call or mode from
            // lingering. If Awake has not run yet, it is called here, does the same hiding and
            // sets its flag.
            if (isAwakeComplete)
            {
                Initialize();
            }
            else
            {
                Awake();
            }

            // ステージのマスタデータ
            MasterStage masterStage = (masterMusic != null) 
                                      ? FindData.GetMasterStage(masterMusic.Music_id, difficulty)
                                      : null;

            // 楽曲情報マスタを取得
            MasterMusicProfile masterMusicProfile = (masterMusic != null)
                                                    ? FindData.GetMasterMusicProfile(masterMusic.Music_id)
                                                    : null;

            // When the music is missing, the stage and profile are null too, and each Set helper
            // then returns without showing its widget.
            switch(mode)
            {
            case Mode.PrepareInGameMode:
                // *** 演奏前の場合 or 初回起動用 ***
                // ゲームの準備の情報を画面で再現する
                // Awake で表示を消してから行う

                // 表示の位置を規定値に戻す
                MoveParent_.transform.localPosition = new Vector3(-275.0f,0.0f,0.0f);
                // Prepare modes restore the left offset and a vocal label height of 25, undoing
                // the centred, shorter layout that a result mode may have set.
                musicVocalText_.height = 25;

                // 楽曲に関する項目の準備
                SetMusicBannerImage(masterMusic);
                SetElementIcon(masterMusic);
                SetDifficultyIcon(difficulty, playType);
                SetStarIcons(masterStage);
                SetMusicTitleLabel(masterMusicProfile);
                SetMusicVocalLabel(masterMusicProfile);
                SetMusicPlayInfoLabel(masterStage);

                break;

            case Mode.ResultInGameMode:
                // *** リザルトの時（のみ表示）***
                // リザルトの情報を画面で再現する

                // 表示の位置を規定値から真ん中に移動
                MoveParent_.transform.localPosition = Vector3.zero;
                // Result modes also turn on the black fade and touch overlay and let the title
                // grow. They leave the vocal and LP/EXP labels hidden.
                musicVocalText_.height = 12;

                // タッチ用の表示
                blackFade_.enabled = true;
                touchScreen.enabled = true;

                // 楽曲に関する項目をリザルト用に設定
                SetMusicBannerImage(masterMusic);
                // Only the normal result mode loads the artwork; the ghost result mode does not.
                SetMusicArtWorkImage(masterMusic);
                SetElementIcon(masterMusic);
                SetDifficultyIcon(difficulty, playType);
                SetStarIcons(masterStage);
                SetMusicTitleLabel(masterMusicProfile, true);

                break;

            case Mode.GhostPrepareInGameMode:
                // *** ゴースト画像の楽曲選択画面での初期表示モード ***
                // ゲームの準備の情報を画面で再現する
                // Awake で表示を消してから行う

                // 表示の位置を規定値に戻す
                MoveParent_.transform.localPosition = new Vector3(-275.0f,0.0f,0.0f);
                musicVocalText_.height = 25;

                // 楽曲に関する項目の準備
                SetMusicBannerImage(masterMusic);
                SetElementIcon(masterMusic);
                SetDifficultyIcon(difficulty, playType);
                SetStarIcons(masterStage);
                SetMusicTitleLabel(masterMusicProfile);
                SetMusicVocalLabel(masterMusicProfile);
                SetMusicPlayInfoLabel(masterStage);

                // ゴースト画像表示用
                EventGhostInfo eventInfo = (EventGhostInfo)DataManager.PlayerData.EventInfo;
                // eventInfo comes from casting the player's event info, which throws
                // InvalidCastException unless that object is an EventGhostInfo.
                SetGhostStageNameLabel(eventInfo);
                SetGhostStageTexture(eventInfo);
                SetGhostStageExplainationLabel(ghostBonusRate);

                break;

            case Mode.GhostResultInGameMode:
                // *** ゴースト画像の演奏結束時のリザルト画面モード ***
                // リザルトの情報を画面で再現する

                // 表示の位置を規定値から真ん中に移動
                MoveParent_.transform.localPosition = Vector3.zero;
                musicVocalText_.height = 12;

                // タッチ用の表示
                blackFade_.enabled = true;
                touchScreen.enabled = true;

                // 楽曲に関する項目をリザルト用に設定
                SetMusicBannerImage(masterMusic);
                SetElementIcon(masterMusic);
                SetDifficultyIcon(difficulty, playType);
                SetStarIcons(masterStage);
                SetMusicTitleLabel(masterMusicProfile, true);

                // ゴースト画像表示用
                EventGhostInfo eventInfoResult = (EventGhostInfo)DataManager.PlayerData.EventInfo;
                SetGhostStageNameLabel(eventInfoResult);
                SetGhostStageTexture(eventInfoResult);
                SetGhostStageExplainationLabel(ghostBonusRate);

                break;

            // The video mode shows only the banner, element, title and vocal. Stars, difficulty
            // and the LP/EXP labels stay hidden.
            case Mode.PrepareMusicVideoMode:
                // ******* バナー付き動画の準備画面 *******

                // 表示の位置を規定値に戻す
                MoveParent_.transform.localPosition = new Vector3(-282, -26.5f, 0);
                musicVocalText_.height = 25;

                // 動画に関する項目の準備
                SetMusicBannerImage(masterMusic);
                SetElementIcon(masterMusic);
                SetMusicTitleLabel(masterMusicProfile);
                SetMusicVocalLabel(masterMusicProfile);

                break;
            }
        }

        #endregion

        /// <summary>
        /// 全て非表示にする
        /// </summary>
        public void RemoveDisplay()
        {
            // Hides the same widgets that CreateDisplay hides first. The play-setting button keeps
            // the last state set by OptionPlaySettingButton.
            Initialize();
        }

        /// <summary>タップタイミング調整ボタンの設定</summary>
        public void OptionPlaySettingButton(bool isActive, Action pushButtonAction)
        {
            // ON/OFF状態を記憶
            this.isActivePlaySettingButton_ = isActive;

            // ボタンの表示とコールバックを設定
            this.playSettingButton_.gameObject.SetActive(isActive);
            // Set replaces any earlier callback, so only the latest pushButtonAction runs.
            EventDelegate.Set(this.playSettingButton_.onClick, delegate()
            {
                Utility.Utility.ExecuteAction(pushButtonAction);
            });
        }

        /// <summary>遷移する演出が被らないようにバナーを前面に出すオプション設定</summary>
        public void OptionChangeBannerRootPanelLayer(GameObject gameObject)
        {
            // A null target or a missing panel is logged and leaves the layers unchanged.
            if(gameObject == null)
            {
                Log.Error("[MusicInfoBottomParts] OptionChangeBannerRootPanelLayer() gameObject is null");
                return;
            }

            // Transform.Find with a plain name searches only direct children, so the panel must be
            // an immediate child of this object.
            Transform panelTrans = this.transform.Find("MusicBannerRootPanel");
            if(panelTrans == null)
            {
                Log.Error("[MusicInfoBottomParts] OptionChangeBannerRootPanelLayer() panelTrans is not found.");
                return;
            }

            // NGUITools.SetLayer gives the panel and all its descendants the layer of the given
            // object.
            NGUITools.SetLayer(panelTrans.gameObject, gameObject.layer);
        }

        #endregion
    }
}
