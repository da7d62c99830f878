/*
 * Runs the tutorial movie screen. On activation it picks a starting stage from the saved tutorial
 * progress, fills the subject labels and navigator portrait, and starts a marquee, a voice line
 * and background music. Before the final stage, each tap opens a lesson dialog and advances
 * lessonState at once. Accepting plays a movie through a CRI Mana player; declining shows the next
 * stage's subject directly. When a movie ends or is skipped, movieFin restores the UI and
 * setNaviCharacter shows the stage lessonState now holds. At the final stage a tap fades the
 * marquee, records progress with the server if needed, prepares fixed play data and moves to
 * in-game play.
 */
namespace Valdezo.Scene.TutorialMovie
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Valdezo.Data;
    using Valdezo.Debug;
    using Valdezo.Dialog;
    using Valdezo.Dialog.lessonPopUp;
    using Valdezo.Utility;
    using Valdezo.Scene.tutorial;
    using Valdezo.Common;
    using Valdezo.Game.NoteData;

    using UnityEngine;
    using Object = UnityEngine.Object;
    using Valdezo.Scene.CommonUI;

    /// <summary>
    /// ストーリーモード 画面管理
    /// </summary>
    public class TutorialMovieSceneDisplay : DisplayBase
    {
        /// <summary>
        /// 説明ムービー（01）ファイル名称
        /// </summary>
        public const string TutorialMovie01FileName = "tm1.usm";

        /// <summary>
        /// 説明ムービー（02）ファイル名称
        /// </summary>
        public const string TutorialMovie02FileName = "tm2.usm";

        #region 変数定義
        /// <summary>
        /// ダイアログ格納場所
        /// </summary>
        [SerializeField]
        private UIPanel dialogYard_;

        /// <summary>
        /// UIマネージャー
        /// </summary>
        [SerializeField]
        private GameObject uiManager_;

        /// <summary>
        /// ムービー
        /// </summary>
        [SerializeField]
        private GameObject tutorialMovie_;

        /// <summary>
        /// ムービー
        /// </summary>
        [SerializeField]
        private GameObject tutorialMoviePrefab_;

        /// <summary>
        /// Assigned by tag lookup in playTutorialMovie. Once it is non-null, Update polls its
        /// status every frame to detect the end of playback.
        /// </summary>
        [SerializeField]
        private CriManaPlayer manaPlayer_;

        /// <summary>
        /// スキップボタン
        /// </summary>
        [SerializeField]
        private GameObject SkipButton_;

        /// <summary>
        /// subject
        /// </summary>
        [SerializeField]
        private GameObject subject_;

        /// <summary>
        /// ナビゲーター
        /// </summary>
        [SerializeField]
        private GameObject naviCharacter_;

        /// <summary>
        /// レッスン数
        /// </summary>
        [SerializeField]
        private UILabel subjectTitleLabel_;

        /// <summary>
        /// レッスン内容
        /// </summary>
        [SerializeField]
        private UILabel subjectNoteLabel_;

        /// <summary>
        /// レッスンモデル
        /// </summary>
        [SerializeField]
        private UIPanel titleDressUP_;

        /// <summary>
        /// 吹き出し
        /// </summary>
        [SerializeField]
        private GameObject balloon_;

        /// <summary>
        /// レッスンダイアログ
        /// </summary>
        [SerializeField]
        private lessonPopUp lessonPopup_;

        //立ち絵
        [SerializeField]
        private UITextureCacher uiTexture_;

        /// <summary>
        /// 「最新ファイルを取得中です」通知オブジェクト
        /// </summary>
        [SerializeField]
        private GameObject downloadNotification_;

        /// <summary>
        /// スキップボタン押下済みフラグ
        /// </summary>
        private bool skipButtonEnabled_;

        /// <summary>
        /// Current stage. openLessonPopup advances it as soon as a dialog opens, so it already
        /// reads Lesson2 while movie 1 plays and LessonFin while movie 2 plays. The skip and
        /// end-of-movie logging depend on this.
        /// </summary>
        public lessonType lessonState;

        /// <summary>
        /// Records which lesson dialog is open, so Escape in Update can call the matching reject
        /// handler. Every apply and reject handler sets it back to Close.
        /// </summary>
        public dialogType isOpenDialog_;

        /// <summary>
        /// Rows are indexed by itemType and columns by lessonType; for example, the Lesson2 title
        /// is strings_[0][1], key Tutorial_Serif_Movie01_00. The Dialog row has an empty string for
        /// LessonFin. The texts are looked up by this field initializer when the component instance
        /// is constructed.
        /// </summary>
        private string[][] strings_ = new string[][]
        {
            new string[3] //タイトル文
            {
                Localization.Get("Tutorial_Serif_Movie00_00"),
                Localization.Get("Tutorial_Serif_Movie01_00"),
                Localization.Get("Tutorial_Serif_Movie02_00")


            },
            new string[3] //本文
            {
                Localization.Get("Tutorial_Serif_Movie00_01"),
                Localization.Get("Tutorial_Serif_Movie01_01"),
                Localization.Get("Tutorial_Serif_Movie02_01")
            },
            new string[3] //マーキー
            {
                Localization.Get("Tutorial_Serif_Movie00_02"),
                Localization.Get("Tutorial_Serif_Movie01_02"),
                Localization.Get("Tutorial_Serif_Movie02_02")
            },
            new string[3] //レッスンダイアログ文
            {
                Localization.Get("Tutorial_Serif_Movie00_03"),
                Localization.Get("Tutorial_Serif_Movie01_03"),
                string.Empty,
            }

        };

        /// <summary>
        /// Portrait texture keys indexed by characterType_: FUKAMI (0) selects the first entry and
        /// NARUMI (1) the second. setNaviCharacter uses index 1 directly.
        /// </summary>
        public static string[] characterImage_ = new string[2]
        {
            "070",
            "071"
        };

        /// <summary>
        /// The integer values index the columns of strings_, and openLessonPopup steps through them
        /// in order: Lesson1, then Lesson2, then LessonFin.
        /// </summary>
        public enum lessonType
        {
            Lesson1,
            Lesson2,
            LessonFin

        }

        public enum characterType_
        {
            FUKAMI,
            NARUMI
        }

        /// <summary>
        /// Row indexes into strings_; ItemMax equals the row count, 4.
        /// </summary>
        private enum itemType
        {
            Title,
            Subject,
            Serif,
            Dialog,
            ItemMax
        }
        #region

        public enum dialogType
        {
            Close,
            Lesson1,
            Lesson2
        }

        #endregion

        #endregion

        /// <summary>
        /// 画面種別取得
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.TutorialMovieSceneDisplay;
            }
        }

        /// <summary>
        /// Undoes what playback leaves behind if the screen is left mid-movie: the instantiated
        /// prefab and the hidden common UI. It also unhooks the shared marquee so it no longer
        /// calls back into this screen.
        /// </summary>
        public override IEnumerator OnDeactivateStart()
        {
            // ビデオインスタンス破棄
            Object.Destroy(tutorialMovie_);
            tutorialMovie_ = null;
            uiManager_.SetActive(true);
            //マーキー終了デリゲート外し
            CommonUIManager.Instance_.Marquee_.setMarqueeScrollOutDelegate(null);
            MainSoundManager.Instance_.StopBGM();
            
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            // Finds the CommonUIManager root object by its full type name at scene root, replacing
            // the serialized reference.
            uiManager_ = GameObject.Find("/" + typeof(CommonUIManager).FullName);
            uiManager_.SetActive(true);

            //立ち絵のオブジェクト取得
            uiTexture_ = transform.FindChild("NaviCharacter").FindChild("CharacterAnim").FindChild("CharacterImage").GetComponent<UITextureCacher>();

            skipButtonEnabled_ = false;

            // If the stored tutorial state's integer value is below 9200, the screen starts at
            // Lesson1 with the FUKAMI portrait. Otherwise it goes straight to LessonFin, where a
            // tap leads to play.
            if ((int)DataManager.UserPreference.TutorialState < 9200)
            {
                //ムービー未視聴の場合の初期設定

                lessonState = lessonType.Lesson1;
                uiTexture_.LoadTexture(characterImage_[(int)characterType_.FUKAMI]);

            }
            else
            {
                lessonState = lessonType.LessonFin;
            }

            // No dialog is open on entry, so Escape does nothing until a tap opens one.
            isOpenDialog_ = dialogType.Close;
            yield break;
        }

        /// <summary>
        /// 画面遷移完了
        /// </summary>
        /// <returns></returns>
        public override IEnumerator OnActivateComplete()
        {
            // These child lookups by name replace the serialized references. They must come before
            // openSubject, which writes to the labels and balloon found here.
            subject_ = this.gameObject.transform.FindChild("suject").gameObject;
            subjectNoteLabel_ = subject_.transform.FindChild("StoryBegining").transform.FindChild("TitlePanel").transform.FindChild("TitleLabel").GetComponent<UILabel>();
            subjectTitleLabel_ = subject_.transform.FindChild("StoryBegining").transform.FindChild("StoryContainer").transform.FindChild("DialogNumText").GetComponent<UILabel>();
            titleDressUP_ = subject_.transform.FindChild("StoryBegining").transform.FindChild("Center_Begining").GetComponent<UIPanel>();
            titleDressUP_.alpha = 0.5f;
            balloon_ = this.gameObject.transform.FindChild("balloon").gameObject;
            // Hidden here; openSubject turns it on only for LessonFin.
            balloon_.SetActive(false);
            openSubject(lessonState);

            naviCharacter_ = this.gameObject.transform.FindChild("NaviCharacter").gameObject;
            naviCharacter_.SetActive(true);

            //マーキー
            string[] message1_ = new string[1];
            // The marquee starts with the Lesson1 line. For LessonFin, setNaviCharacter below
            // replaces it with the Movie02 texts before activating it.
            message1_[0] = Localization.Get("Tutorial_Serif_Movie00_02");
            CommonUIManager.Instance_.Marquee_.setMarqueeText(message1_, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 490, 1266, Marquee.textType.Text, Marquee.textAline.Left, Marquee.actionType.FadeOut, 1, 0);
                


            MainSoundManager.Instance_.StopVoice(true);

            MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie00_02s"));
                      

            // Registers the empty callback; OnDeactivateStart clears it.
            CommonUIManager.Instance_.Marquee_.setMarqueeScrollOutDelegate(marqueeFadeOutDelegate);
            // On entry lessonState can only be Lesson1 or LessonFin. For LessonFin,
            // setNaviCharacter re-shows the subject, portrait 1 and the Movie02 marquee and voice.
            // For Lesson1, the marquee set above is simply activated.
            if (lessonState == lessonType.LessonFin)
            {
                  setNaviCharacter();
            }
            else
            {
                   CommonUIManager.Instance_.Marquee_.setActivate(true);

            }
            // Preview BGM at half volume. movieFin plays the same track again after a movie,
            // because playTutorialMovie stops it.
            MainSoundManager.Instance_.PlayBGMByID(1, 0, "PreviewMusic_15s");
            MainSoundManager.Instance_.SetBGMVolumeOption(0.5f);
            yield break;

        }

        /// <summary>
        /// 更新処理
        /// </summary>
        private void  Update()
        {
            //escキーでダイアログをキャンセル
            if (Input.GetKey(KeyCode.Escape))
            {
                // GetKey stays true on every frame the key is held. Each reject handler sets
                // isOpenDialog_ to Close, so holding the key rejects an open dialog only once.
                if(isOpenDialog_ == dialogType.Lesson1)
                {
                    Lesson1Reject();
                }
                else if(isOpenDialog_ == dialogType.Lesson2)
                {
                    Lesson2Reject();
                }
            }


            // 終了したら消えるように
            if (manaPlayer_ != null)
            {
    
                // The log status is chosen from the already advanced stage: LessonFin means movie
                // 2 ended and logs TutorialDemonstrationMovieFin; otherwise movie 1 ended and logs
                // SpecialLesson1Finish.
                if (manaPlayer_.GetStatus() == CriManaPlayer.Status.PlayEnd)
                {
                    //チュートリアルログ
                    TutorialData.tutorialStatusType logStatus =  TutorialData.tutorialStatusType.SpecialLesson1Finish;

                    if(lessonState == lessonType.LessonFin)
                    {
                        logStatus = TutorialData.tutorialStatusType.TutorialDemonstrationMovieFin;
                    }
                
                tutorialScript.Logger4TutorialEvent(logStatus);
                    movieFin();
                }
                else
                {
                    // Until playback reports PlayEnd, the skip button is re-shown on every frame.
                    SkipButton_.SetActive(true);
                }
            }
        }

        /// <summary>
        /// チュートリアル動画を再生
        /// </summary>
        /// <param name="_moviePlayer">ムービープレイヤーのリソースパス</param>
        /// <param name="_movieName">ムービーファイル名称</param>
        public bool playTutorialMovie(string _moviePlayer,string _movieName = null)
        {
            // BGM is stopped before the checks, so a false return still leaves the music off. The
            // method returns false when no movie name is given or the prefab cannot be loaded from
            // Resources. Callers hide uiManager_ only when it returns true.
            MainSoundManager.Instance_.StopBGM();
            if (_movieName == null)
            {
                return false;
            }
            tutorialMoviePrefab_ = (GameObject)Resources.Load(_moviePlayer);
            if (tutorialMoviePrefab_ == null)
            {
                return false;
            }
            // ビデオをインスタンス
            tutorialMovie_ = (GameObject)Instantiate(tutorialMoviePrefab_,
                new Vector3(0, 0, 0),
                Quaternion.identity);

            // 「最新ファイルを取得中」通知オブジェクト
            this.downloadNotification_ = tutorialMovie_.transform.FindChild("DownloadNotification").gameObject;
            this.downloadNotification_.transform.localPosition = new Vector3(0, 0, -1);

            // スキップボタン
            this.SkipButton_ = tutorialMovie_.transform.FindChild("SkipButton").gameObject;
            //開始ボタンを非表示
            tutorialMovie_.transform.FindChild("StartButton").gameObject.SetActive(false);
            this.SkipButton_.SetActive(true);
            this.SkipButton_.transform.localPosition = new Vector3(this.SkipButton_.transform.localPosition.x, this.SkipButton_.transform.localPosition.y, -1);
            // Clears the skip guard so each new movie can be skipped once.
            skipButtonEnabled_ = false;
            // This screen's skipButton is added to onClick. The prefab's own
            // OpeningMovie.OnSkipButton is then removed from the same list, so a click goes only
            // through this screen's logging path.
            EventDelegate.Add(this.SkipButton_.gameObject.GetComponent<UIButton>().onClick, skipButton);

            // スキップボタンイベント削除
            try
            {
                EventDelegate.Remove(SkipButton_.gameObject.GetComponent<UIButton>().onClick, tutorialMovie_.GetComponent<OpeningMovie>().OnSkipButton);
            }
            catch (Exception _e)
            {
                // If the removal throws, the error is logged and playback setup continues.
                Log.Error(" : " + _e);
            }

            // PC and iOS read from the "iPhone" folder, and every other OS from "Android". For
            // example, tm1.usm on Android resolves to the persistent data path plus
            // "/ast/Android/tm1.usm".
            string os = null;
            Dictionary<string, string> DeviceInfo = DeviceUtility.GetDeviceInfo();
            if (DeviceInfo["OS"] == "PC" || DeviceInfo["OS"] == "iOS")
            {
                os = "iPhone";
            }
            else
            {
                os = "Android";
            }

            // Needs an active object tagged ManaPlayer. Without one, FindGameObjectWithTag returns
            // null and this line throws.
            manaPlayer_ = GameObject.FindGameObjectWithTag("ManaPlayer").GetComponent<CriManaPlayer>();
            manaPlayer_.moviePath = FileUtility.GetPersistentDataPath() + "/ast/" + os + "/" + _movieName;

            // 動画再生
            manaPlayer_.Play();
            return true;

            
        }

        /// <summary>
        /// レッスンダイアログを開く
        /// </summary>
        private void openLessonPopup(lessonType _type)
        {
            //テキスト内容
            var text = strings_[(int)itemType.Dialog][(int)_type];
            // The dialog text comes from the Dialog row of strings_. tapScreen calls this method
            // only for Lesson1 or Lesson2, whose entries are non-empty. The dialog is created
            // under dialogYard_ and placed at z -20.
            lessonPopup_ = DialogsManager.CreateDialog<lessonPopUp>("Prefab/Dialog/Dialogs/tutorial/lessonPopUp", dialogYard_.cachedGameObject);
            lessonPopup_.transform.localPosition = new Vector3(0.0f, 0.0f, -20);
            lessonPopup_.transform.localScale = new Vector3(1.0f, 1.0f, 0);

            lessonPopup_.transform.FindChild("MoveParent").transform.FindChild("noticeText").GetComponent<UILabel>().text = text;

            //ボタン格納
            GameObject OKButton_ = lessonPopup_.transform.FindChild("MoveParent").transform.FindChild("buttons").transform.FindChild("applyButton").gameObject;
            GameObject NoButton_ = lessonPopup_.transform.FindChild("MoveParent").transform.FindChild("buttons").transform.FindChild("rejectButton").gameObject;


            //ボタンのイベント登録
            if ((int)_type == (int)lessonType.Lesson1)
            {
                // lessonState is advanced here, before the user answers. Both apply (after the
                // movie) and reject (immediately) therefore show the next stage. A LessonFin
                // argument would open the dialog with no button handlers.
                EventDelegate.Add(OKButton_.gameObject.GetComponent<UIButton>().onClick, Lesson1Apply);
                EventDelegate.Add(NoButton_.gameObject.GetComponent<UIButton>().onClick, Lesson1Reject);

                lessonState = lessonType.Lesson2;
                isOpenDialog_ = dialogType.Lesson1;
            }
            else if (_type == lessonType.Lesson2)
            {
                EventDelegate.Add(OKButton_.gameObject.GetComponent<UIButton>().onClick, Lesson2Apply);
                EventDelegate.Add(NoButton_.gameObject.GetComponent<UIButton>().onClick, Lesson2Reject);

                lessonState = lessonType.LessonFin;
                isOpenDialog_ = dialogType.Lesson2;
            }
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");

            lessonPopup_.OpenDialog();


        }


        /// <summary>
        /// ナビキャラ設定
        /// </summary>
        private void setNaviCharacter()
        {
            //lessonPopupが開いているかどうかどうか
            if (lessonPopup_ == null)
            {
                // Acts only when lessonPopup_ compares equal to null; Unity's == also treats a
                // destroyed object as null. Lesson2 shows the Movie01 marquee and voice, LessonFin
                // shows both Movie02 lines, and Lesson1 changes nothing.
                if (lessonState == lessonType.Lesson2)
                {
                    subject_.SetActive(true);
                    openSubject(lessonState);
                    naviCharacter_.SetActive(true);
                    uiTexture_.LoadTexture(characterImage_[1]);

                    CommonUIManager.Instance_.Marquee_.resetMarqueeText(new string[] { Localization.Get("Tutorial_Serif_Movie01_02") });

                    MainSoundManager.Instance_.StopVoice(true);
                    MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie01_02s"));
                    CommonUIManager.Instance_.Marquee_.setActivate(true);

                }
                else if (lessonState == lessonType.LessonFin)
                {
                                   
                    subject_.SetActive(true);
                    openSubject(lessonState);
                    naviCharacter_.SetActive(true);                  
                    uiTexture_.LoadTexture(characterImage_[1]);

                    CommonUIManager.Instance_.Marquee_.resetMarqueeText(new string[] { Localization.Get("Tutorial_Serif_Movie02_02"), Localization.Get("Tutorial_Serif_Movie02_03") });
                    CommonUIManager.Instance_.Marquee_.setActivate(true);

                    MainSoundManager.Instance_.StopVoice(true);
                    MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie02_02s"));
                    

                }
            }
        }

        /// <summary>
        /// 説明ムービー終了時の処理
        /// </summary>
        private void movieFin()
        {
            //uiManagerを起動
            uiManager_.SetActive(true);

            // ビデオインスタンス破棄
            Object.Destroy(tutorialMovie_);

            // Reached from Update at PlayEnd and from skipButton4Tutorial. Just above, it
            // re-enables the common UI the apply handlers hid and destroys the prefab instance. It
            // then shows the stage that lessonState already points to and restarts the BGM stopped
            // by playTutorialMovie.
            setNaviCharacter();
            MainSoundManager.Instance_.PlayBGMByID(1, 0, "PreviewMusic_15s");
            MainSoundManager.Instance_.SetBGMVolumeOption(0.5f);

        }

        #region ソング選択遷移処理



        //スキップボタン
        private void skipButton()
        {
            // A true flag means a skip was already requested for this movie. Further clicks are
            // ignored while the log request is pending.
            if (skipButtonEnabled_)
            {
                return;
            }
            skipButtonEnabled_ = true;

            // lessonState has already advanced: Lesson2, during movie 1, keeps
            // SpecialLesson1_1Skip; LessonFin, during movie 2, gives SpecialLesson2_1Skip.
            TutorialData.tutorialStatusType logStatus = TutorialData.tutorialStatusType.SpecialLesson1_1Skip;

            if (lessonState == lessonType.Lesson2)
            {
                
            }
            else if (lessonState == lessonType.LessonFin)
            {
                logStatus = TutorialData.tutorialStatusType.SpecialLesson2_1Skip;
            }

                tutorialScript.Logger4TutorialEvent(logStatus, skipButton4Tutorial);
        }
        private void skipButton4Tutorial()
        {
            // The player is stopped before movieFin destroys the prefab instance.
            manaPlayer_.Stop();
            movieFin();
        }

        //1段階目ムービー 決定
        private void Lesson1Apply()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            // isOpenDialog_ is cleared before logging so Escape cannot also reject this dialog.
            // The movie starts only in the logging callback.
            isOpenDialog_ = dialogType.Close;
            tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.SpecialLessonMovie1Ok, Lesson1Apply4Tutorial);
        }
        //1段階目ムービー 決定　ここから
        private void Lesson1Apply4Tutorial()
        {
            // The common UI is hidden only when the movie actually started; movieFin turns it back
            // on.
            if (playTutorialMovie("Prefab/OpeningMovie/OpeningMovie", TutorialMovie01FileName))
            {
                uiManager_.SetActive(false);
            }
        }

        //1段階目ムービー キャンセル
        private void Lesson1Reject()
        {
            MainSoundManager.Instance_.PlaySE("se_002_cancel");
            isOpenDialog_ = dialogType.Close;
            tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.SpecialLessonMovie1No, Lesson1Reject4Tutorial);
        }

        //1段階目ムービー キャンセルここから
        private void Lesson1Reject4Tutorial()
        {
            // lessonState is already Lesson2 here, so this shows the Lesson2 texts, the NARUMI
            // portrait and the Movie01 marquee and voice, matching the Lesson2 branch of
            // setNaviCharacter.
            subject_.SetActive(false);
            naviCharacter_.SetActive(false);

            subject_.SetActive(true);
            openSubject(lessonState);



            naviCharacter_.SetActive(true);
            uiTexture_.LoadTexture(characterImage_[(int)characterType_.NARUMI]);//立ち絵

            CommonUIManager.Instance_.Marquee_.resetMarqueeText(new string[] { Localization.Get("Tutorial_Serif_Movie01_02") });

            MainSoundManager.Instance_.StopVoice(true);
            MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie01_02s"));
            CommonUIManager.Instance_.Marquee_.setActivate(true);

        }

        //2段階目ムービー 決定
        private void Lesson2Apply()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            // Same order as Lesson1Apply: clear the Escape target, log, then start movie 2 in the
            // callback.
            isOpenDialog_ = dialogType.Close;
            tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.SpecialLessonMovie2Ok, Lesson2Apply4Tutorial);
        }

        //2段階目ムービー 決定ここから
        private void Lesson2Apply4Tutorial()
        {
            if (playTutorialMovie("Prefab/OpeningMovie/OpeningMovie", TutorialMovie02FileName))
            {
                // As for movie 1, the common UI is hidden only when playback started.
                uiManager_.SetActive(false);
            }
        }

        //2段階目ムービー キャンセル
        private void Lesson2Reject()
        {
            MainSoundManager.Instance_.PlaySE("se_002_cancel");
            // Clearing isOpenDialog_ first keeps Escape from rejecting twice.
            isOpenDialog_ = dialogType.Close;
            tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.SpecialLessonMovie2No, Lesson2Reject4Tutorial);
        }
        //2段階目ムービー キャンセル　ここから
        private void Lesson2Reject4Tutorial()
        {
            // lessonState is already LessonFin, so openSubject also turns on the balloon. The
            // marquee gets the two Movie02 lines that setNaviCharacter uses for LessonFin.
            subject_.SetActive(false);

            naviCharacter_.SetActive(false);

            subject_.SetActive(true);
            openSubject(lessonState);
            naviCharacter_.SetActive(true);
            uiTexture_.LoadTexture(characterImage_[(int)characterType_.NARUMI]);//立ち絵

            CommonUIManager.Instance_.Marquee_.resetMarqueeText(new string[] { Localization.Get("Tutorial_Serif_Movie02_02"), Localization.Get("Tutorial_Serif_Movie02_03") });

            MainSoundManager.Instance_.StopVoice(true);
            MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie02_02s"));
            CommonUIManager.Instance_.Marquee_.setActivate(true);


        }

        #endregion

        #region その他
        private void transitionDisplay()
        {
            // Play data is set first. The score path for music 10001 at difficulty 1 matches the
            // ids that setPlayDta writes.
            setPlayDta();
            NoteDataFileManager.SelectedString = Valdezo.Utility.MusicScoreUtility.GetMusicScoreFilePath(10001, 1);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InGamePlay, Color.black);
        }
        /// <summary>
        /// ゲームプレイ用データの設定 チュートリアル用固定データ
        /// </summary>
        public static void setPlayDta()
        {
            // Fixed tutorial setup: music 10001 at difficulty 1, a recommended Pink deck, the
            // first dummy guest and the player's first avatar. AvatarList must hold at least one
            // entry. Being static, it can be called without this screen.
            DataManager.InGamePrepareData.MusicId_ = 10001;
            DataManager.InGamePrepareData.Difficulty_ = 1;
            DataManager.InGamePrepareData.PlayType_ = PlayType.Tutorial;
            DataManager.InGamePrepareData.InGameType_ = InGameType.Play;
            DataManager.InGamePrepareData.GameType_ = Scene.InGame.GameType.NormalPlay;
            DataManager.InGamePrepareData.DeckInfo_ = new DeckInfoFactory().CreateRecommendDeck(ValdezoAttribute.Pink, true, true);
            DataManager.InGamePrepareData.StageGuestInfo_ = new Scene.PrepareInGame.SelectGuestDisplay.TutorialDummyGuestListFactory().CreateDummyGuestList()[0];
            DataManager.InGamePrepareData.PlayerAvatarId_ = DataManager.PlayerData.AvatarList[0].AvatarInfo.PlayerAvatarId;
            DataManager.InGamePrepareData.LeftPlayerCostumeId_ = string.Empty;
            DataManager.InGamePrepareData.RightPlayerCostumeId_ = string.Empty;
            DataManager.InGamePrepareData.IsAutoBlow_ = false;
        }
        /// <summary>
        /// 内容表示
        /// </summary>
        public void openSubject(lessonType _type)
        {
            // Looks up the item row, then the stage column. The balloon is switched on for
            // LessonFin but never switched off here.
            subjectTitleLabel_.text = strings_[(int)itemType.Title][(int)_type];
            subjectNoteLabel_.text = strings_[(int)itemType.Subject][(int)_type];

            if(_type == lessonType.LessonFin )
            {
                balloon_.SetActive(true);
            }

        }

        /// <summary>
        /// 画面タップ
        /// </summary>
        public void tapScreen()
        {
            // Before LessonFin, a tap hides the subject and navigator and opens the dialog for the
            // current stage. At LessonFin, the tap goes on only when fadeOutRequest(0.5f) returns
            // false.
            if (lessonState == lessonType.LessonFin)
            {
                //マーキーフェードアウト
                if (!CommonUIManager.Instance_.Marquee_.fadeOutRequest(0.5f))
                {
                    // If the saved state is below PeformanceLessonPractice, the server is updated
                    // first. The local state change, the save, the screen transition and the
                    // tutorial log all wait for the API callback. Otherwise the screen transitions
                    // at once.
                    if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.PeformanceLessonPractice)
                    {
                        RequestTutorialSetstatus tutorialSetstatus = new RequestTutorialSetstatus();
                        tutorialSetstatus.Status = (int)TutorialData.tutorialStatusType.PeformanceLessonPractice;
                        Singleton<ApiManager>.Instance.TutorialSetstatus(tutorialSetstatus, () =>
                        {
                            DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.PeformanceLessonPractice;
                            UserPreferenceUtility.Save(DataManager.UserPreference);
                            transitionDisplay();
                            Singleton<LogManager>.Instance.SendTutorialLog();
                        }
                            );
                    }
                    else
                    {
                        transitionDisplay();

                    }
                }
            }
            else
            {
                // Hiding both objects clears the view before openLessonPopup shows the dialog and
                // advances lessonState.
                subject_.SetActive(false);
                naviCharacter_.SetActive(false);

                openLessonPopup(lessonState);
            }

        }

        /// <summary>
        /// マーキー　フェードアウトデリゲート
        /// </summary>
        public void marqueeFadeOutDelegate(int count)
        {
            //処理なし
        }

        #endregion
    }
}
