/*
 * Drives the deck selection step shown before a song starts. On activation it requests the deck
 * list, puts a recommended deck first, drops decks without seven filled card ids and slides the
 * panel in, and only then lets the start button act. A start tap copies the chosen deck, costumes
 * and auto mode into DataManager.InGamePrepareData, saves choice history and picks the score file.
 * A coroutine then downloads voices, sets up the voice director from a CSV, plays and reports an
 * entry voice, and moves on to gameplay, back to music select, or through ghost matching.
 * canTapStartButton_ is the shared gate: cleared on activation and set true only when the slide-in
 * finishes.
 */
namespace Valdezo.Scene.PrepareInGame.SelectUnitDisplay
{
    using Valdezo.AvatarRenderTexture;
    using Valdezo.Card;
    using Valdezo.Common;
    using Valdezo.Data;
    using Valdezo.External.Fox;
    using Valdezo.Game.NoteData;
    using Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation;
    using Valdezo.Scene;
    using Valdezo.Scene.CommonUI;
    using Valdezo.Scene.CommonUI.PopUpDefinition;
    using Valdezo.Scene.EventScene;
    using Valdezo.Scene.InGame;
    using Valdezo.Scene.InGame.Sound;
    using Valdezo.Scene.TutorialMovie;
    using Valdezo.Utility;
    using DG.Tweening;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using EventType = Valdezo.Scene.EventScene.EventUtility.EventType;

    /// <summary>
    /// セレクトユニット画面
    /// </summary>
    public class SelectUnitDisplay : DisplayBase
    {
        /// <summary>
        /// セレクトユニット画面テクスチャキャッシャーコンテナキー
        /// </summary>
        public const string textureCacherContainerKey = "SelectUnitDisplay";

        /// <summary>
        /// フォックス向けLTV用選曲
        /// </summary>
        private const int FoxLtvMusicNo = 4;

        /// <summary>
        /// フォックス向けLTV用難易度
        /// </summary>
        private const int FoxLtvDifficultyNo = 1;

        /// <summary>
        /// デフォルトコスチュームID.
        /// </summary>
        private const int DefaultCostumeId = 0;

        /// <summary>
        /// スライドパネルSelectUnit
        /// </summary>
        [SerializeField]
        private SlidePanelSelectUnit slidePanelSelectUnit_ = null;

        /// <summary>
        /// スタートボタン
        /// </summary>
        [SerializeField]
        private UIButton startButton_ = null;

        /// <summary>
        /// スタートボタンを押せる
        /// </summary>
        private bool canTapStartButton_ = false;

        /// <summary>
        /// Displayが見えなくなった。
        /// </summary>
        /// <returns>コルーチン</returns>
        public override IEnumerator OnDeactivateStart()
        {
            // Runs when the display starts to hide. The panel slide back is yielded on, so hiding
            // waits for the tween to finish.
            Dbg.iPadLog("SelectUnitScene OnDeactivateStart");

            // Tutorial progress is compared as an integer against a fixed threshold; the same
            // check recurs in this class, and any state below it counts as still in the tutorial.
            if ((int)DataManager.UserPreference.TutorialState < 11200)
            {
                //チュートリアル終了
                gameObject.transform.parent.transform.parent.FindChild("tutorialObject(Clone)").GetComponent<global::Valdezo.Scene.tutorial.tutorialScript>().tutorialFin();
            }

            // スライドパネルを元の位置に戻す
            yield return slidePanelSelectUnit_.MoveParentPosition(
                slidePanelSelectUnit_.InitPositionX_).WaitForCompletion();
            
            // The memory figure is only logged, so a failure while reading it is caught and logged
            // instead of ending the coroutine.
            try
            {
                Dbg.Info("SelectUnitScene OnDeactivateStart Ended. useMemory: " + MemoryDebug.GetTotalReserveMemoryMb());
            }
            catch (Exception e)
            {
                Dbg.Exception("SelectUnitSceneOnDeactiveStart: " + e.ToString());
            }
        }

        /// <summary>
        /// Displayが非表示になった。
        /// </summary>
        /// <returns>コルーチン</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            // Undoes OnActivateStart, which hides this object during the tutorial; it is turned
            // back on here whatever the tutorial state is.
            transform.parent.parent.transform.FindChild("MusicInfoBottomParts").gameObject.SetActive(true);
            // Puts the panel back at its starting position so the next activation slides in from
            // the same place.
            slidePanelSelectUnit_.SetInitParentPosition();

            // Drops the textures cached under this display's key, so they do not stay cached after
            // the display is hidden.
            TextureCacher.ClearByKey(textureCacherContainerKey);
            yield break;
        }

        /// <summary>
        /// ディスプレイコード
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                // Identifies this display to GameManager, which uses the same enum value as a
                // transition target.
                return GameManager.Displays.PrepareInGameSelectUnit;
            }
        }

        /// <summary>
        /// Displayが初期化した。
        /// </summary>
        protected override void OnAwake()
        {
            // データのセット
            Valdezo.Utility.Utility.AddEventDelegateOnce(startButton_.onClick, new EventDelegate(this, "StartButtonDelegateMethod"));
        }

        /// <summary>
        /// スタートボタンが押された。
        /// </summary>
        public void StartButtonDelegateMethod()
        {
            // チュートリアル中の場合のみ実行
            if (!DataManager.UserPreference.TutorialClearFlag)
            {
                // While the tutorial is not cleared, each tap first advances the tutorial's text
                // counter. Example: with stringCountMax_ 3, the first two taps only fade the
                // marquee and return, and the third ends the tutorial and goes on to start the
                // song.
                global::Valdezo.Scene.tutorial.tutorialScript tutorial = GameObject.Find("/PrepareInGameScene_UIRoot").transform.FindChild("tutorialObject(Clone)").GetComponent<global::Valdezo.Scene.tutorial.tutorialScript>();
                tutorial.stringCount_++;
                if (tutorial.stringCount_ < tutorial.stringCountMax_)
                {
                    CommonUIManager.Instance_.Marquee_.fadeOutRequest(0.5f);
                    return;
                }
                else
                {
                    tutorial.tutorialFin();
                }
            }

            // Cleared in OnActivateStart and set only when the slide-in of ApiComplete finishes,
            // so taps during loading or the slide do nothing.
            if (!canTapStartButton_)
            {
                return;
            }

            // The deck under the panel's current point is the one used; with no container there,
            // the tap is ignored before any data is changed.
            SlidePanelContainerSelectUnit container = this.slidePanelSelectUnit_.GetSelectUnitPanelContainerByPoint(this.slidePanelSelectUnit_.currentPoint);

            if (container == null)
            {
                return;
            }

            // Activated before anything is written. This path does not deactivate it, so it stays
            // up while the voice and scene-change coroutine runs.
            Modal_.Activate();

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // The costume order of the container supplies the left player (entry 0) and the right
            // player (entry 1), as FindByOrder resolves them.
            List<string> order = container.GetSelectedCostumeListInOrder();

            DataManager.InGamePrepareData.DeckInfo_ = container.DeckInfo_;
            DataManager.InGamePrepareData.LeftPlayerCostumeId_ = order.FindByOrder(0);
            DataManager.InGamePrepareData.RightPlayerCostumeId_ = order.FindByOrder(1);
            DataManager.InGamePrepareData.IsAutoBlow_ = container.AppealSelectData_.IsAutoMode_;
            // The history and per-music deck are saved on every start, tutorial or not, so the
            // next visit can read the latest choice.
            SaveCenterGirlSelectedHistory(
                DataManager.InGamePrepareData.PlayerAvatarId_);
            SaveMusicSelectedDeck(
                DataManager.InGamePrepareData.MusicId_,
                container.DeckInfo_.PlayerDeckId);
            // Each card of the chosen deck records its normal skill voice; this needs every id in
            // the deck to resolve to a card.
            RegistGirlsNormalSkillVoice(container.DeckInfo_);

            // フォックス向けLTV用処理： 選曲4:Hard選択した艦隊1人目のアバター起動直後の1回目外部送信
            FourthMusicFirstPlay();

            // チュートリアル中の場合
            if ((int)DataManager.UserPreference.TutorialState < 11200)
            {
                // 音楽選択画面で、「次へ」が押されていないとき
                if ((int)DataManager.UserPreference.TutorialState <= (int)TutorialData.tutorialStatusType.TutorialDemonstrationMovie)
                {
                    // チュートリアル進行状況を更新
                    RequestTutorialSetstatus ts = new RequestTutorialSetstatus();
                    // Only reached when progress is at or before the demonstration movie step. The
                    // local state is saved after the server accepts the new status, and only then
                    // does the fade to the movie display start and the log get sent.
                    ts.Status = (int)TutorialData.tutorialStatusType.TutorialDemonstrationMovie;
                    ApiManager.Instance.TutorialSetstatus(ts, delegate
                    {
                        DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialDemonstrationMovie;
                        UserPreferenceUtility.Save(DataManager.UserPreference);

                        GameManager.Instance_.FadeTransitionDisplay(
                            GameManager.Displays.TutorialMovieSceneDisplay,
                            Color.black);
                        
                        LogManager.Instance.SendTutorialLog();
                    });
                }
                else
                {
                    // Past the movie step but still in the tutorial, a fixed score file is used in
                    // place of the chosen music and difficulty, and the normal voice and
                    // scene-change coroutine follows.
                    TutorialMovieSceneDisplay.setPlayDta();

                    //InGameで参照するNoteDataの切り替え
                    NoteDataFileManager.SelectedString = MusicScoreUtility.GetMusicScoreFilePath(10001, 1);
                    StartCoroutine(this.PlayRandomVoiceAndSceneMove());
                }
            }
            else
            {
                // Outside the tutorial the score file comes from the music and difficulty already
                // stored in InGamePrepareData.
                int musicID = DataManager.InGamePrepareData.MusicId_;
                int difficulty = DataManager.InGamePrepareData.Difficulty_;

                //InGameで参照するNoteDataの切り替え
                NoteDataFileManager.SelectedString = MusicScoreUtility.GetMusicScoreFilePath(musicID, difficulty);
                StartCoroutine(this.PlayRandomVoiceAndSceneMove());
            }

            // This runs right after the coroutine starts, so notifications are cleared before the
            // voice download and scene change have finished.
            CommonNotification_.ForceStackClear();
        }

        /// <summary>
        /// アクティベート開始処理
        /// </summary>
        /// <returns>コルーチン</returns>
        public override IEnumerator OnActivateStart()
        {
            // During the tutorial the bottom info parts are hidden while this display is up;
            // OnDeactivateComplete turns them back on.
            if ((int)DataManager.UserPreference.TutorialState < 11200)
            {
                // ゲーム起動して初めてプレイが行われましたの表示を消す
                GameObject hukidasi_object = transform.parent.parent.transform.FindChild("MusicInfoBottomParts").gameObject;
                hukidasi_object.SetActive(false);
            }

            // The start button stays inert from here until the deck list has loaded and the panel
            // has finished sliding in.
            canTapStartButton_ = false;
            yield break;
        }

        /// <summary>
        /// アクティベート完了処理
        /// </summary>
        /// <returns>コルーチン</returns>
        public override IEnumerator OnActivateComplete()
        {
            // 強制選曲期間の場合は、メニューとショップボタンを非表示に
            if (DataManager.PlayerData.EventInfo.IsDecided == (int)EventWarmupInfo.IsDecidedType.Force)
            {
                // When the song choice is forced, the menu and shop button are hidden so the
                // player stays in this flow.
                Menu_.Hide();
                UserStatusHeader_.SetShopButton(false);
            }

            // APIリクエスト
            ApiManager.Instance.DeckList(() =>
            {
                // The panel is built only after the deck list response, because ApiComplete reads
                // DataManager.ResponseDeckList.
                ApiComplete();
            });

            yield break;
        }

        /// <summary>
        /// トランジション終了時
        /// </summary>
        /// <returns>コルーチン</returns>
        public override IEnumerator OnTransitionEnd()
        {
            // IsCenterGirlOnePerson returns a nullable bool; only an explicit false ends the
            // method, while null or true go on to set the back target and tutorial effect.
            var isOnePerson = PrepareInGameSceneManager.IsCenterGirlOnePerson();
            if (isOnePerson != null && !isOnePerson.Value)
            {
                yield break;
            }

            // Sets the header's back action to slide to the guest selection display.
            CommonUIManager.DisplayHeaderToUseInOnDestroy.SetBackTransitionData(
                new BackTransitionData(
                    GameManager.Displays.PrepareInGameSelectGuest,
                    GameManager.TransitionType.Slide));

            // チュートリアル中の場合
            if ((int)DataManager.UserPreference.TutorialState < 11200)
            {
                //fingerEffect再生
                global::Valdezo.Scene.tutorial.tutorialScript tutorial = gameObject.transform.parent.transform.parent.FindChild("tutorialObject(Clone)").GetComponent<global::Valdezo.Scene.tutorial.tutorialScript>();
                // Points the tutorial finger effect at the start button found by the path
                // OtherPats/StartButton under this display.
                tutorial.fingerEffect(global::Valdezo.Scene.tutorial.tutorialScript.fingerSituationType.TUTORIAL_START, transform.Find("OtherPats/StartButton").transform);
            }
        }

        /// <summary>
        /// API通信完了
        /// </summary>
        private void ApiComplete()
        {
            // Input is blocked while the list is built and the panel slides in; the Modal is
            // released in the slide's completion callback.
            Modal_.Activate();

            // おすすめ編成を取得
            DeckInfo deckInfo = this.CreateRecommendDeckInfoByMusicId(DataManager.InGamePrepareData.MusicId_);

            // デッキリストの複製
            List<DeckInfo> normalGirlsDeckList = DataManager.ResponseDeckList.DeckList.CloneList(false);

            // 複製を行ったデッキリストの先頭におすすめ編成の追加
            this.AddToFirstOfDeckList(ref normalGirlsDeckList, deckInfo);

            // 指揮官リストに足りない子がいる場合、デッキリストから削除する
            this.RemoveGirlsMissingList(ref normalGirlsDeckList, 7);

            // The list is a copy, so the insert and removals above leave
            // DataManager.ResponseDeckList unchanged. The recommended deck is added before
            // filtering, so it is dropped too if it lacks seven filled ids. Tapping a card opens
            // its detail popup; a null card is ignored.
            slidePanelSelectUnit_.CreateData(normalGirlsDeckList, null, delegate (PlayerCardInfo playerCardInfo)
            {
                if (playerCardInfo != null)
                {
                    CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(playerCardInfo);
                }
            });

            // The slide sound plays as the panel starts moving to x = 0.
            MainSoundManager.Instance_.PlaySE(SeConst.Slide);

            // 無理やり横に移動させて表示
            this.slidePanelSelectUnit_.MoveParentPosition(
                    0f,
                    delegate
                    {
                        // Both steps happen only at the end of the slide, so the start button
                        // unlocks once the panel is in place.
                        Modal_.Deactivate();
                        canTapStartButton_ = true;
                    }
                );
        }

        /// <summary>
        /// おすすめ編成取得
        /// </summary>
        /// <param name="musicId">楽曲ID</param>
        /// <returns>おすすめの編成 存在しない場合はnull</returns>
        private DeckInfo CreateRecommendDeckInfoByMusicId(int musicId)
        {
            // おすすめ編成のカテゴリを取得
            // MasterMusicからカテゴリを取得
            MasterMusic masterMusic = FindData.GetMasterMusic(musicId);
            // An unknown music id gives no recommended deck, and AddToFirstOfDeckList then leaves
            // the list unchanged.
            if (masterMusic == null)
            {
                return null;
            }
            else
            {
                // おすすめの編成を作成
                DeckInfoFactory deckInfoFactory = new DeckInfoFactory();
                // The music's integer Category is converted to an attribute, and the factory
                // builds the recommended deck for it.
                return deckInfoFactory.CreateRecommendDeck(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterMusic.Category), true, true);
            }
        }

        /// <summary>
        /// デッキリストの先頭に追加
        /// </summary>
        /// <param name="originalList">デッキリスト</param>
        /// <param name="addDeck">追加したいデッキ情報</param>
        private void AddToFirstOfDeckList(ref List<DeckInfo> originalList, DeckInfo addDeck)
        {
            // A null list or null deck makes this a no-op. Otherwise the deck becomes entry 0, so
            // it appears first in the panel.
            if (originalList != null && addDeck != null)
            {
                originalList.Insert(0, addDeck);
            }
        }

        /// <summary>
        /// 指揮官リストに足りない子がいる場合、デッキリストから削除する
        /// </summary>
        /// <param name="deckList">デッキリスト</param>
        /// <param name="normalGirlNumber">ノーマルガール人数</param>
        private void RemoveGirlsMissingList(ref List<DeckInfo> deckList, int normalGirlNumber)
        {
            // A null list is left as is. For a non-null list, every deck is checked and removed in
            // place.
            if (deckList != null)
            {
                // 指定のノーマルガール人数いなかったら削除する
                deckList.RemoveAll((DeckInfo a) =>
                {
                    // ガールがNULL
                    if (a.PlayerCardIdList == null || a.PlayerCardIdList.Count != normalGirlNumber)
                    {
                        // Example with normalGirlNumber 7: a deck with 6 ids, or one with a null
                        // id list, is removed here.
                        return true;
                    }

                    // ガールに指揮官のからのデータがある
                    foreach (string girl in a.PlayerCardIdList)
                    {
                        if (string.IsNullOrEmpty(girl))
                        {
                            // A deck with the right count is still removed if any id is null or
                            // empty, e.g. seven ids with one blank.
                            return true;
                        }
                    }

                    // Kept only when it has exactly normalGirlNumber ids and all of them are
                    // non-empty.
                    return false;
                });
            }
        }

        /// <summary>
        /// 遷移準備OK
        /// </summary>
        /// <returns>コルーチン</returns>
        private IEnumerator PlayRandomVoiceAndSceneMove()
        {
            // Set by either the success or the failure callback of the CSV request; the loop below
            // polls it once per frame, so the coroutine goes on either way.
            bool isCSVLoadEnd = false;
            // The downloader is added as a component of this GameObject, and the voice download is
            // awaited before the CSV is requested.
            InGameVoiceDownLoader voiceDownLoader = gameObject.AddComponent<InGameVoiceDownLoader>();
            yield return StartCoroutine(voiceDownLoader.DownLoadVoice());
            // The avatar info is read once here, and both the CSV callback and the CSV name use
            // it.
            PlayerAvatarInfo tempAvatarInfo = FindData.GetPlayerAvatarInfo(DataManager.InGamePrepareData.PlayerAvatarId_);

            AssetDownloadManager.Instance.GetCSVFile((byte[] bytes) =>
            {
                // The CSV bytes are decoded to text, split into rows and turned into end-info
                // entries for the voice director.
                string csvString = ConvertUtility.ConvertByteToStringEncode(bytes);
                List<string[]> csvDataListAll = CsvUtility.CsvToList(csvString);
                List<InGameEndInfomation> infList = InGameEndInfomation.GetAllGameEndInfomationTypeList(csvDataListAll);

                // The director's old data is released and it is set up again with this avatar,
                // difficulty, end-info list and deck. On CSV failure none of this happens and the
                // director keeps its earlier state.
                PlayVoiceDirector.Instatnce.ReleaseData();

                List<string> PlayerCardIdList = DataManager.InGamePrepareData.DeckInfo_.PlayerCardIdList;
                PlayVoiceDirector.Instatnce.Initialize(tempAvatarInfo,
                                                        DifficultyConverter.ConvertDifficultyFromInt(DataManager.InGamePrepareData.Difficulty_),
                                                        infList,
                                                        PlayerCardIdList);
                // Marks the load as done for the wait loop below.
                isCSVLoadEnd = true;
            }, () =>
            {

                // A failed CSV load also ends the wait, so the scene change is not blocked.
                isCSVLoadEnd = true;
            },
            CSVFormat.InGameEndInfomation, tempAvatarInfo.MasterAvatar.Avatar_id.ToString("000"), 0);

            // Yields one frame per pass until one of the CSV callbacks has run.
            while (!isCSVLoadEnd)
            {
                yield return null;
            }


            // The entry voice is read from the director; a null result or an empty cue name skips
            // voice playback and the server report.
            MainSoundManager.SpeechSound speechSound = PlayVoiceDirector.Instatnce.GetInGameEnterVoiceName();
            if (speechSound != null)
            {
                if (!string.IsNullOrEmpty(speechSound.CueName))
                {
                    Dbg.iPadLog("SelectUnitDisplay PlayVoice: " + speechSound.CueName);
                    // Any current voice is stopped before the entry voice plays; the returned
                    // length is only logged.
                    MainSoundManager.Instance_.StopVoice(true);
                    long playVoiceLength = MainSoundManager.Instance_.PlayVoice(speechSound.CueName);

                    Dbg.iPadLog("SelectUnitDisplay playVoiceLength: " + playVoiceLength);

                    // Looks for the owned card whose master card id equals the voice's
                    // CardGroupID; with no match the server report is skipped.
                    PlayerCardInfo playerCardInfo =
                    DataManager.PlayerData.CardList.Find((PlayerCardInfo obj) =>
                    {
                        return obj.MasterCard.Card_id == speechSound.CardGroupID;
                    });

                    // When a matching card is found, the scene change waits for the server
                    // report's callback before going on.
                    if (playerCardInfo != null)
                    {
                        bool isApiEnd = false;
                        CardVoiceLibraryManager.Instance.ApiSendServer(playerCardInfo, speechSound,
                            () =>
                            {
                                isApiEnd = true;
                                Dbg.iPadLog("ApiSendServer is End in SelectUnitDisplay");
                            }
                        );

                        // Polls once per frame until the report's callback sets isApiEnd.
                        while (!isApiEnd)
                        {
                            yield return null;
                        }
                    }
                }
            }

            // The ghost branch needs a forced choice and a Ghost event type, which is what makes
            // the cast to EventGhostInfo below valid. The forced flag is reset first, so a later
            // visit is no longer forced.
            if (DataManager.PlayerData.EventInfo != null && DataManager.PlayerData.EventInfo.IsDecided == (int)EventWarmupInfo.IsDecidedType.Force && DataManager.PlayerData.EventInfo.EventType == (int)EventUtility.EventType.Ghost)
            {
                DataManager.PlayerData.EventInfo.IsDecided = (int)EventWarmupInfo.IsDecidedType.NotDecided;
                EventGhostInfo info = (EventGhostInfo)DataManager.PlayerData.EventInfo;
                // The matching request carries the event, music, difficulty, challenge, a copy of
                // the deck's card ids and its three costume ids.
                RequestEventGhostMatching param = new RequestEventGhostMatching();
                param.EventId = info.EventId;
                param.MusicId = DataManager.InGamePrepareData.MusicId_;
                param.Difficulty = DataManager.InGamePrepareData.Difficulty_;
                param.ChallengeId = info.ChallengeId;
                List<string> list = new List<string>();
                foreach (string card in DataManager.InGamePrepareData.DeckInfo_.PlayerCardIdList)
                {
                    list.Add(card);
                }
                param.PlayerCardIdList = list.ToArray();
                param.HeadPlayerCostumeId = DataManager.InGamePrepareData.DeckInfo_.HeadPlayerCostumeId;
                param.BodyPlayerCostumeId = DataManager.InGamePrepareData.DeckInfo_.BodyPlayerCostumeId;
                param.FootPlayerCostumeId = DataManager.InGamePrepareData.DeckInfo_.FootPlayerCostumeId;
                // After matching, the returned ghost data must decode before the ghost avatar
                // costumes are downloaded; that download's callback moves to the matching-finish
                // display.
                ApiManager.Instance.EventGhostMatching(param,
                    () =>
                    {
                        string data = DataManager.ResponseEventGhostMatching.Data;
                        this.EnsureGhostData(
                            data,
                            () =>
                            {
                                this.DownLoadGhostAvatarCostume(info);
                            });
                    });
            }
            else
            {
                // Any decided state is reset to not decided on this path as well.
                DataManager.PlayerData.EventInfo.IsDecided = (int)EventWarmupInfo.IsDecidedType.NotDecided;

                // ソウルイベント中の場合は、対象の楽曲IDをセットしておく
                EventUtility.UpdateSoulEventDataOnEntry(
                    () =>
                    {
                        // On success the soul task progress is saved and the fade to gameplay
                        // starts; the other callback sends the player back to music select.
                        UpdatePlayTaskMusicData();
                        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InGamePlay, Color.black);
                    },
                    () =>
                    {
                        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black);
                    });
            }
        }

        /// <summary>
        /// 強制選曲またはBAN楽曲を選んだときのコールバック
        /// </summary>
        /// <param name="buttonCallBack">通常モードに戻す時のボタンのコールバック</param>
        private void OpenForceMusicSelectPopup(EventDelegate.Callback buttonCallBack)
        {
            // Builds a full-size popup whose text comes from localization keys, so the wording
            // lives in the localization data.
            var popup = CommonUIManager.Instance_.PopUp_;
            PopUp.Size popupSize = PopUp.Size.Full;
            string title = "  " + Localization.Get("Soul_Event_UpdateDataPopup_Title");
            string detail = Localization.Get("Soul_Event_UpdateDataPopup_Detail");
            List<ButtonData> buttonList = new List<ButtonData>();
            /// 通常モードに戻す
            buttonList.Add(new ButtonData(ButtonData.Type.Pink, Localization.Get("Soul_Event_UpdateDataPopup_Ok"), new EventDelegate(buttonCallBack)));

            // The popup is shown with a single button that runs the given callback.
            popup.Activate(popupSize, title, detail, buttonList);
        }

        /// <summary>
        /// ソウルイベントの曲を始めた時に、ソウルイベントの進捗を1プレイ分遊んだ状態にする
        /// </summary>
        private void UpdatePlayTaskMusicData()
        {
            // Returns early unless a Soul event is open and the play type is SoulTask, so other
            // plays leave the preference alone.
            var responseList = DataManager.ResponseEventGetopenevent;
            bool isSoulEvent = EventUtility.IsNowEvent(responseList, EventType.Soul);
            if (!isSoulEvent || DataManager.InGamePrepareData.PlayType_ != PlayType.SoulTask)
            {
                return;
            }

            // The open event's id is written to the preference.
            int eventId = responseList.ValdezoEvent.Id;

            UserPreference userPreference = DataManager.UserPreference;
            // It is saved only when the id changes. Example: with 12 already stored and event 12
            // open, nothing is written.
            if (userPreference.PlayToTaskMusicEventId != eventId)
            {
                userPreference.PlayToTaskMusicEventId = eventId;
                UserPreferenceUtility.Save(userPreference);
            }
        }

        /// <summary>
        /// Builds one model tuple for the ghost's avatar and its head, body and foot costumes; the
        /// foot costume id goes into shoeCostumeMasterId_.
        /// </summary>
        private void DownLoadGhostAvatarCostume(EventGhostInfo ghostInfo)
        {
            int avatarId = ghostInfo.GhostData.avatarMasterId;
            // A missing costume entry falls back to DefaultCostumeId through GetAvatarCostumeId.
            int headCostumeId = this.GetAvatarCostumeId(ghostInfo.GhostData.headCostumeInfo);
            int bodyCostumeId = this.GetAvatarCostumeId(ghostInfo.GhostData.bodyCostumeInfo);
            int footCostumeId = this.GetAvatarCostumeId(ghostInfo.GhostData.footCostumeInfo);

            List<LoadModelIdTuple> avatarIdList = new List<LoadModelIdTuple>();
            avatarIdList.Add(new LoadModelIdTuple
            {
                headCostumeMasterId_ = headCostumeId,
                bodyCostumeMasterId_ = bodyCostumeId,
                shoeCostumeMasterId_ = footCostumeId,
                masterAvatarId_ = avatarId
            });
            // The download is run as a coroutine with an empty asset-struct list and no download
            // display; its completion callback fades to the matching-finish display.
            StartCoroutine(AvatarRenderTextureManager.Instance.avatarParentManager_.DownLoadGhostAvatarCostume(DownloadShow.None, avatarIdList, true, new List<List<ModelAssetBundleTypeStruct>>(), delegate()
            {
                GameManager.Instance_.FadeTransitionDisplay(
                    GameManager.Displays.EventGhostMatchingFinish,
                    Color.black);
            }));
        }

        /// <summary>
        /// Maps a costume entry to its id, using DefaultCostumeId when the entry is null.
        /// </summary>
        private int GetAvatarCostumeId(CostumeInfo costume)
        {
            // Example: a ghost with no head costume info gives head id 0 in the load tuple.
            if (costume == null)
            {
                return DefaultCostumeId;
            }
            return costume.CostumeId;
        }

        /// <summary>
        /// Decodes the server's base64 ghost data into GhostData and stores it on the current ghost
        /// event info. complete runs only after a successful decode.
        /// </summary>
        private void EnsureGhostData(string data, Action complete)
        {
            EventGhostInfo info = (EventGhostInfo)DataManager.PlayerData.EventInfo;
            // A bad base64 string makes Convert.FromBase64String throw FormatException, which
            // derives from SystemException, so it is caught here along with deserialization
            // failures of that kind.
            try
            {
                Byte[] deserializedByteData = Convert.FromBase64String(data);
                info.GhostData = ReplayUtility.Deserialize<GhostData>(deserializedByteData);
            }
            catch (SystemException)
            {
                // 受け取ったデータを展開できなかったらリトライを指示
                RequestEventGhostRetry param = new RequestEventGhostRetry();
                // The retry request repeats the matching parameters and adds the raw data that
                // failed to decode.
                param.EventId = info.EventId;
                param.MusicId = DataManager.InGamePrepareData.MusicId_;
                param.Difficulty = DataManager.InGamePrepareData.Difficulty_;
                param.ChallengeId = info.ChallengeId;
                param.Data = data;
                List<string> list = new List<string>();
                foreach (string card in DataManager.InGamePrepareData.DeckInfo_.PlayerCardIdList)
                {
                    list.Add(card);
                }
                param.PlayerCardIdList = list.ToArray();
                param.HeadPlayerCostumeId = DataManager.InGamePrepareData.DeckInfo_.HeadPlayerCostumeId;
                param.BodyPlayerCostumeId = DataManager.InGamePrepareData.DeckInfo_.BodyPlayerCostumeId;
                param.FootPlayerCostumeId = DataManager.InGamePrepareData.DeckInfo_.FootPlayerCostumeId;
                // The retry's response is fed back into this method with the same callback, so
                // decoding is tried again on each new response.
                ApiManager.Instance.EventGhostRetry(param, () =>
                {
                    string dataNew = DataManager.ResponseEventGhostRetry.Data;
                    this.EnsureGhostData(dataNew, complete);
                });
                // Returns without calling complete, so the next step waits for a decode that
                // succeeds.
                return;
            }

            // コールバックを呼ぶ
            complete.Invoke();
        }

        /// <summary>
        /// 指揮官選択履歴保存
        /// </summary>
        /// <param name="playerAvaterId">プレイヤーAVaterID</param>
        private void SaveCenterGirlSelectedHistory(string playerAvaterId)
        {
            // An empty id leaves the history and preference file untouched.
            if (!string.IsNullOrEmpty(playerAvaterId))
            {
                // Any earlier copy is removed before adding, so each id appears once and the
                // newest is last. Example: [A, B, C] with B chosen becomes [A, C, B].
                DataManager.UserPreference.CenterGirlSelectedHistoryPlayerAvatarIdList_.RemoveAll((string element) => element == playerAvaterId);
                DataManager.UserPreference.CenterGirlSelectedHistoryPlayerAvatarIdList_.Add(playerAvaterId);
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }
        }

        /// <summary>
        /// 楽曲ごとの選択デッキ保存
        /// </summary>
        /// <param name="musiciId">楽曲ID</param>
        /// <param name="playerDeckId">プレイヤーデッキID</param>
        private void SaveMusicSelectedDeck(int musiciId, string playerDeckId)
        {
            // Null and empty deck ids are both stored as an empty string.
            string deckId = !string.IsNullOrEmpty(playerDeckId) ? playerDeckId : string.Empty;

            // Adds the music id or overwrites its entry, so each music keeps only its last chosen
            // deck; the preference is saved either way.
            if (DataManager.UserPreference.MusicSelectedDeckDic_.ContainsKey(musiciId))
            {
                DataManager.UserPreference.MusicSelectedDeckDic_[musiciId] = deckId;
            }
            else
            {
                DataManager.UserPreference.MusicSelectedDeckDic_.Add(musiciId, deckId);
            }

            UserPreferenceUtility.Save(DataManager.UserPreference);
        }

        /// <summary>
        /// 選択したガールズのノーマルスキル遷移音声をローカルに保存
        /// </summary>
        /// <param name="deck">デッキインフォ</param>
        private void RegistGirlsNormalSkillVoice(DeckInfo deck)
        {
            // Looks up each card id of the deck and records that card's normal skill voice in its
            // history.
            foreach (string id in deck.PlayerCardIdList)
            {
                PlayerCardInfo playerCardInfo = FindData.GetPlayerCardInfo(id);
                playerCardInfo.RegistGirlsNormalSkillVoiceToHistory();
            }
        }

        /// <summary>
        /// 4曲目Hardを初回のみ外部送信
        /// </summary>
        private void FourthMusicFirstPlay()
        {
            // Only music id FoxLtvMusicNo with difficulty FoxLtvDifficultyNo goes on; every other
            // play returns here.
            if (DataManager.InGamePrepareData.MusicId_ != FoxLtvMusicNo)
            {
                return;
            }

            if (DataManager.InGamePrepareData.Difficulty_ != FoxLtvDifficultyNo)
            {
                return;
            }

            // The preference flag makes the send happen once: after the first matching play it is
            // true and stays saved, so later plays of that music and difficulty skip the send.
            bool fourthMusicFirstPlay = DataManager.UserPreference.FourthMusicFirstPlay_;
            if (fourthMusicFirstPlay == false)
            {
                ValdezoFoxWrapper foxWrapper = new ValdezoFoxWrapper();
                foxWrapper.SendLtvClearFourthMusic();

                DataManager.UserPreference.FourthMusicFirstPlay_ = true;
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }
        }
    }
}
