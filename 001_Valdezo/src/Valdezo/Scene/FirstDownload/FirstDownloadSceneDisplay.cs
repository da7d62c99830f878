/*
 * Runs the first-download screen. On activation it spawns the opening movie prefab, starts
 * downloading all assets and keeps the movie's progress text up to date. The download's completion
 * callback sets BeforeTutorialCompleteFlag and saves the tutorial state, and Update reacts to that
 * flag and animates the loading dots. When the movie ends or its start button fires,
 * openingMovieEnd goes to the title at once. If a download is still running at that point, it
 * instead shows the download screen and sets a flag that Update checks each frame.
 */
using System;
using System.Collections;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Scene.FirstDownload
{


    /// <summary>
    /// 初回ダウンロード画面の始まり
    /// </summary>

    public class FirstDownloadSceneDisplay : DisplayBase
    {
        private UnityEngine.GameObject openingMovie_;
        private OpeningMovie openingMovieScript_;
        private CriManaPlayer.Status movieStatus_;
        private bool gotoTitleSceneFlag;
        public bool BeforeTutorialCompleteFlag;

        /// <summary>
        /// These are the dot strings that Update cycles through and the frame counter that drives
        /// them; InitializeData resets both.
        /// </summary>
        private string[] downloading_ = null;
        private int downloadingCount_ = 0;

        protected override GameManager.Displays Displays_
        {
            get {  return GameManager.Displays.FirstDownload;  }
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            InitializeData();//遷移開始時に通知されてくる
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// データを初期化
        /// </summary>
        private void InitializeData()
        {
            // These resets must come before StartOpeningMovie, because once openingMovieScript_ is
            // set, Update starts indexing downloading_.
            downloadingCount_ = 0;
            downloading_ = new string[]{"","."  ,".." ,"..."};
            gotoTitleSceneFlag = false;
            StartOpeningMovie();
        }

        void Update() {


            // This runs on every frame after the download finishes until the movie's start button
            // is enabled, so the end animation may be requested repeatedly.
            if (BeforeTutorialCompleteFlag && openingMovieScript_ != null && openingMovieScript_.StartButtonEnable != true)
            {
                // ダウンロード完了時には「Now Loading.」を変更
                openingMovieScript_.DownloadProgressEndAnimation();
            }

            // The flag is cleared before GotoTitle is called, so this branch runs once each time
            // the flag is set.
            if (gotoTitleSceneFlag && AssetDownloadManager.GetDownloadStatus() == AssetDownloadStatus.Idle)
            {
                gotoTitleSceneFlag = false;
                GotoTitle();
            }

            // Unity's bool cast is false for a null or destroyed script, so the dots stop once the
            // reference is cleared.
            if ( ( bool )openingMovieScript_ )
            {
                downloadingCount_ ++;
                // The counter advances per frame, not per second. Frames 0–29 show no dots, frames
                // 30–59 show one, frames 60–89 two and frames 90–119 three, and frame 120 starts
                // over.
                int downloadingProegressNum_ = ( downloadingCount_ / 30 ) % downloading_.Length;
                openingMovieScript_.DownloadProgressDotText( downloading_[downloadingProegressNum_] );
            }

        }

        /// <summary>
        /// 進捗を反映する
        /// </summary>
        public void Progression(float p)
        {
            // The percentage is only shown while the tutorial state's int value is at or below
            // tutorialFailed. Convert.ToInt32 rounds the value, so a p of 0.5 shows 50.
            if ( ( int )Valdezo.Data.DataManager.UserPreference.TutorialState <= ( int )TutorialData.tutorialStatusType.tutorialFailed )
            {
                if ( openingMovieScript_ )
                {
                    openingMovieScript_.DownloadProgressPersentText( Convert.ToInt32( p * 100 ).ToString() );
                }
            }
        }

        /// <summary>
        /// ファイル数を進捗表示に反映する
        /// </summary>
        public void FileCount(int successCounter, int downloadFileTotalCount, DownloadType downloadType)
        {
            // The count is shown as success/total, for example 3/10, through the same text setter
            // as the percentage, so whichever call comes last is what is displayed. downloadType
            // is not used.
            string fileCount = string.Format("{0}/{1}", successCounter, downloadFileTotalCount);

            if ( openingMovieScript_ != null )
            {
                openingMovieScript_.DownloadProgressPersentText(fileCount);
            }

        }

        /// <summary>
        /// 動画再生中かどうか
        /// </summary>
        public bool IsPlayingMovie()
        {
            if( openingMovieScript_.IsPlayMovie() ){
                return true;
            }else{
                return false;
            }
        }

        /// <summary>
        /// 開始動画再生
        /// </summary>
        private void StartOpeningMovie() {
            // The prefab is built only while openingMovie_ is null. The download and the SE stop
            // below run on every activation.
            if (openingMovie_ == null)
            {
                // -1 equals SleepTimeout.NeverSleep, which keeps the screen from dimming.
                UnityEngine.Screen.sleepTimeout = -1;

                //盤面作成
                UnityEngine.GameObject demo_mov = (UnityEngine.GameObject)UnityEngine.Resources.Load("Prefab/OpeningMovie/OpeningMovie");

                openingMovie_ = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(
                                                                                    demo_mov,
                                                                                    new UnityEngine.Vector3(0, 0, 0),
                                                                                    UnityEngine.Quaternion.identity
                                                                                    );
                openingMovieScript_ = openingMovie_.GetComponent<OpeningMovie>();
                openingMovieScript_.SkipButtonEnable	= false;
                openingMovieScript_.StartButtonEnable	= false;
                // openingMovieEnd is wired both to the start button and as the movie's end
                // callback, so both paths run the same exit logic.
                openingMovieScript_.StartButtonCallback = openingMovieEnd;
                
                openingMovieScript_.StartMovie( openingMovieEnd );
				
				Singleton<AssetDownloadManager>.Instance.FirstDownLoadSceneDisplay_ = this;

            }

            // ダウンロード
            DownloadBeforeTutorialTimingFiles();

            MainSoundManager.Instance_.StopStaticSE(SeConst.TitleBgm);
        }
	
        private void DownloadBeforeTutorialTimingFiles()
        {
            //ダウンロード前にスピナーを表示させるようにした

            CommonUI.CommonUIManager.Instance_.Spinner_.Active();
            Singleton<AssetDownloadManager>.Instance.Download(
                                                                () =>
                                                                {
                                                                    //Download---コールバック---
                                                                    // 初回ダウンロード画面終了処理
                                                                    BeforeTutorialCompleteFlag = true;

                                                                    Valdezo.Data.DataManager.UserPreference.TutorialState =
                                                                        TutorialData.tutorialStatusType.TutorialAfterDownload;
                                                                    UserPreferenceUtility.Save( Valdezo.Data.DataManager.UserPreference );
                                                                },
                                                                DownloadShow.Init,
                                                                DownloadType.All,
                                                                false,
                                                                null,
                                                                this,
                                                                "2"
                                                            );

            // The spinner is hidden as soon as the Download call returns, not when its completion
            // callback runs.
            CommonUI.CommonUIManager.Instance_.Spinner_.Deactive();
        }

        /// <summary>
        /// オープニングムービが終了したら直ぐにタイトルに行くようにするメソッド
        /// </summary>
        private void openingMovieEnd()
        {
            // openingMovie_ is set to null so that a later StartOpeningMovie builds a new movie.
            UnityEngine.Object.Destroy(openingMovie_);
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Spinner_.Deactive();

            Singleton<AssetDownloadManager>.Instance.FirstDownLoadSceneDisplay_ = null;
            openingMovie_ = null;

            // While the download is still running, clearing the script reference stops Update and
            // Progression from touching the destroyed movie. gotoTitleSceneFlag then leaves the
            // move to the title to Update, which makes it once the manager reports Idle.
            if (AssetDownloadManager.GetDownloadStatus() != AssetDownloadStatus.Idle)
            {
                //初回のスタートボタンタップ後のダウンロード中にゲームを完全に終了させたい場合にタイトル画面に戻るメソッドを走らせる
                openingMovieScript_ = null;
                // ダウンロード中画面を表示
                Singleton<AssetDownloadManager>.Instance.ShowDownloadPrefab(1);
                MainSoundManager.Instance_.PlayBGM(
                    "bgm_001_title", 2f);
                Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Spinner_.Deactive();
                gotoTitleSceneFlag = true;
            }
            else
            {
                //ダウンロード完了後にタイトルボタンを押した場合
                GotoTitle();
            }

        }

        /// <summary>
        /// タイトル画面へ遷移する（チュートリアル前でポップアップ表示中の場合は遷移しない）
        /// </summary>
        public void GotoTitle()
        {
            //ポップアップが出ていたらboolを返す＝ポップアップが閉じるまで画面遷移禁止にする。
            if (Valdezo.Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.tutorial
             && CommonUI.CommonUIManager.Instance_.PopUp_.IsShow())
            {
                return;
            }

            // Fades to the TitleTop display through black by way of GameManager.
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TitleTop,
                                                        UnityEngine.Color.black, true,
                                                        null);

        }
    }
}
