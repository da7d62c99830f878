/*
 * Starts the music video preparation flow and sets up its screen. The static TransitionDisplay
 * runs from a music list or the rotating music select. It requests MV top data from the API. Its
 * success callback picks a usable music ID, refills the shared PrepareMusicVideoData in
 * DataManager, fades to centre-girl or costume selection, and runs the caller's action. On the
 * scene object, OnAwake checks that the MV top response exists, and Start builds the footer from
 * the prepared music ID and difficulty.
 */
using System;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility.MusicVideo;
using Valdezo.Scene.InGame;
using Valdezo.Utility;
using Valdezo.Scene.Common;
using UnityEngine;
using DG.Tweening;


namespace Valdezo.Scene.PrepareMusicVideo
{
    //MV挑戦画面の管理
    public class PrepareMusicVideoSceneManager : ValdezoSceneManagerBase
    {
        // ---------------------------------
        // serialize members.

        [SerializeField]
        private DisplayHeader mvDisplayHeader_ = null;
        [SerializeField]
        private MusicInfoBottomParts musicInfoBottomParts_ = null;

        // ---------------------------------

        public InGamePrepareData InGamePrepareData_
        {
            get { return DataManager.InGamePrepareData; }
        }

        public PrepareMusicVideoData PrepareMvData_
        {
            get { return DataManager.PrepareMusicVideoData; }
        }

        public ResponseMusicVideoTop ResponseMusicVideoTop_
        {
            get { return DataManager.ResponseMusicVideoTop; }
        }

        public DisplayHeader MvDisplayHeader_
        {
            get { return mvDisplayHeader_; }
        }

        protected override void OnAwake()
        {
            //API必須.
            if (ResponseMusicVideoTop_ == null)
            {
                // FatalError only logs, so OnAwake goes on to initialize the prepare data and hide
                // the header even when the response is missing.
                MusicVideoUtility.FatalError("Manager OnAwake() ResponseMusicVideoTop is null. Before Called API?");
            }

            InGamePrepareData_.Initialize();

            MvDisplayHeader_.Hide();
        }

        void Start()
        {
            //フッターUI.
            musicInfoBottomParts_.CreateDisplay(PrepareMvData_.MusicId_, PrepareMvData_.Difficulty_, MusicInfoBottomParts.Mode.PrepareMusicVideoMode);
            musicInfoBottomParts_.OptionChangeBannerRootPanelLayer(Background_.gameObject);
        }

        /// <summary>
        ///     指定の楽曲IDと難易度のステージが無い場合は、
        ///     同じリソースIDを持つ別タイプの楽曲IDに変更する.
        /// </summary>
        /// <returns>有効な楽曲ID</returns>
        private static int GetValidMusicId(int musicId, int difficulty, int musicResourceId, int type)
        {
            // Keeps the requested ID when a stage exists for that music and difficulty. Otherwise
            // it takes another music with the same resource ID and a different Type; the caller
            // passes the play type cast to int as the type. Example: music 101 has no stage on
            // this difficulty and shares resource 50 with music 201 of another type, so 201 is
            // returned. With no such music, the error is logged and 101 comes back unchanged.
            MasterStage stage = DataManager.MasterData.MasterStage.Find(x => x.Music_id == musicId && x.Difficulty == difficulty);
            if (stage != null)
            {
                return musicId;
            }

            MasterMusic music = DataManager.MasterData.MasterMusic.Find(x => x.Music_recouce_id == musicResourceId && x.Type != type);
            if (music == null)
            {
                Dbg.Error("GetValidMusicId no matching master was found. musicId: " + musicId + " difficulty: " + difficulty);
                return musicId;
            }

            return music.Music_id;
        }

        /// <summary>
        /// Returns true as soon as the API request is issued, not when it succeeds. It returns
        /// false only when the current display is not permitted, and then nothing is requested. All
        /// data and screen changes happen later, in the success callback.
        /// </summary>
        public static bool TransitionDisplay(int musicId, int musicRecouceId, int difficulty, PlayType playType, Action apiSuccess)
        {
            // Captured before the request, so the callback stores where the player came from and
            // decides on preview music from that value.
            GameManager.Displays currentDisplay = GameManager.Instance_.CurrentDisplay_;

            //所定の遷移Displayにいない場合はエラー（プレイヤー目線から見た遷移元画面）.
            if (IsTransitionPermit(currentDisplay) == false)
            {
                MusicVideoUtility.FatalError("Util TransitionDisplay() IsTransitionPermit() == false. (currentDisplay:" + currentDisplay);
                return false;
            }

            // Built from the requested music ID for the request; the callback recomputes the play
            // ID from the validated ID before storing it.
            int playId = InGameUtility.GetRequestPlayId(playType, musicId, difficulty, DataManager.PlayerData.EventInfo.EventId);

            ApiManager.Instance.MusicVideoTop(
                new RequestMusicVideoTop((int)playType, playId, musicId, musicRecouceId, difficulty),
                () =>
                {
                    // 受け取っていない場合はクリアをしていないので違う楽曲になっている場合がある.
                    int validMusicId = GetValidMusicId(musicId, difficulty, musicRecouceId, (int)playType);
                    int validPlayId = InGameUtility.GetRequestPlayId(playType, validMusicId, difficulty, DataManager.PlayerData.EventInfo.EventId);

                    PrepareMusicVideoData prepareMvData = DataManager.PrepareMusicVideoData;

                    // Clears everything first, so no field from an earlier MV preparation survives
                    // into this one.
                    prepareMvData.ResetAllData();
                    prepareMvData.MusicId_ = validMusicId;
                    prepareMvData.Difficulty_ = difficulty;
                    prepareMvData.PlayType_ = playType;
                    prepareMvData.PlayId_ = validPlayId;
                    prepareMvData.BeforeDisplay_ = currentDisplay;
                    GameManager.Displays nextDisplay = GameManager.Displays.None;

                    // With fewer than two avatars there is no centre girl to pick, so the flow
                    // goes straight to costume selection.
                    if (MusicVideoUtility.IsCenterGirlMultiple())
                    {
                        nextDisplay = GameManager.Displays.MVCenterGirlSelect;
                    }
                    else
                    {
                        nextDisplay = GameManager.Displays.MVCostumeSelect;
                    }

                    // フェード選曲->画面遷移
                    GameManager.Instance_.FadeTransitionDisplay(nextDisplay, Color.black, false, () => {
                        // 回転選曲からのプレビュー曲鳴っている状態で与えるとプレビュー曲が更新されず前の曲になる
                        if(currentDisplay != GameManager.Displays.MusicSelectRotate) {
                            // プレビュー曲再生.
                            MainSoundManager.Instance_.PlayBGMByID(musicRecouceId, 0f, "PreviewMusic_15s");
                        }
                    });


                    // The caller's action runs right after the fade is requested, inside the API
                    // success callback.
                    Valdezo.Utility.Utility.ExecuteAction(apiSuccess);
                });

            return true;
        }

        /// <summary>
        /// Only the music list and the rotating music select may start this flow; every other
        /// display is refused.
        /// </summary>
        private static bool IsTransitionPermit(GameManager.Displays currentDisplay)
        {
            switch (currentDisplay)
            {
                case GameManager.Displays.MusicList:
                case GameManager.Displays.MusicSelectRotate:
                    return true;
            }

            return false;
        }
    }
}
