/*
 * Runs the music select display through its DisplayBase lifecycle, working with the
 * MusicSelectScene component that each step looks up on the object named
 * MusicSelectRotateScene_UIRoot. Activation checks for a campaign popup, resets the in-game
 * prepare data and cold-starts the scene. Once activation completes, the header title is set for
 * the current play mode, a tutorial is spawned if it is not finished, and the common UI z
 * positions are set. Deactivation clears two static MusicSelectScene flags, stops lesson time and
 * then lets the scene tidy up, and after a transition the header back button may be pointed at the
 * soul event top using a mark kept on the player's EventSoulInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.tutorial;
using Valdezo.Data;
using Valdezo.Utility;
using TutorialState = TutorialData.tutorialStatusType;

namespace Valdezo.Scene.MusicSelect
{
    public class MusicSelectRotateDisplay : DisplayBase
    {
        private ValdezoSceneManagerBase displayManager_;
        private GameObject CachedGameObject_;
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.MusicSelectRotate; } }
        /// <summary>
        /// Caches this object and the nearest ValdezoSceneManagerBase among its parents;
        /// OnActivateComplete later places the tutorial object under that manager.
        /// </summary>
        protected override void OnAwake()
        {
            CachedGameObject_ = gameObject;
            displayManager_ = NGUITools.FindInParents<ValdezoSceneManagerBase>(CachedGameObject_);
        }

        public override IEnumerator OnDeactivateStart()
        {
            // Clears the static flags before the scene found by name stops its lesson time.
            MusicSelectScene.IsSpecialButtonActiveEvent = false;
            MusicSelectScene.IsMusicSelectReady = false;

            GameObject obj = GameObject.Find("MusicSelectRotateScene_UIRoot");
            MusicSelectScene musicSelectScene = obj.GetComponent<MusicSelectScene>();
            musicSelectScene.StopLessonTime();
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            GameObject obj = GameObject.Find("MusicSelectRotateScene_UIRoot");
            MusicSelectScene musicSelectScene = obj.GetComponent<MusicSelectScene>();
            // The scene is looked up by name again here; if the object has no MusicSelectScene,
            // OnDiactivate is skipped.
            if (musicSelectScene)
            {
                musicSelectScene.OnDiactivate();
            }
            yield break;
        }

        /// <summary>
        /// When the player's event info is not soul event info, this logs with a stack trace and
        /// returns null, so callers check for null before using it.
        /// </summary>
        EventSoulInfo EventSoulInfo_ { get { var info = DataManager.PlayerData.EventInfo as EventSoulInfo; if (info == null) { Valdezo.Debug.Log.WithStack("EventInfo != EventSoulInfo!!", true); } return info; } }

        public override IEnumerator OnActivateStart()
        {
            // Runs before the prepare data is reset and before the scene cold start, so any
            // campaign popup is raised first.
            CheckCampaign();

            // データ初期化
            DataManager.InGamePrepareData.Initialize();

            GameObject obj = GameObject.Find("MusicSelectRotateScene_UIRoot");            
            MusicSelectScene musicSelectScene = obj.GetComponent<MusicSelectScene>();

            if (musicSelectScene)
            {
                // The play mode button is reset to NONE before ColdStart runs.
                musicSelectScene.SetPlayModeButton(MusicSelectScene.PLAY_MODE.NONE);
                musicSelectScene.ColdStart();
            }
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // DisplayHeaderのタイトル更新.
            DisplayHeader displayHeader = CommonUIManager.Instance_.DisplayHeader_;
            // NORMAL and any unlisted mode share the default font size and spacing. DAILY and
            // SOULEVENT use size 92 and SPECIAL uses 78, all three with an x spacing of -2.
            switch (MusicSelectScene.musicPlayMode)
            {
                case MusicSelectScene.PLAY_MODE.NORMAL:                    
                default:
                    displayHeader.UpdateTitleSettings(Localization.Get("MusicSelectTitle_Normal")
                                                    , DisplayHeaderSetting.DefaultFontSize, DisplayHeaderSetting.DefaultFontSpacingX);
                    break;
                case MusicSelectScene.PLAY_MODE.DAILY:
                    displayHeader.UpdateTitleSettings(Localization.Get("MusicSelectTitle_Daily")
                                                        , 92, -2);
                    break;
                case MusicSelectScene.PLAY_MODE.SPECIAL:
                    displayHeader.UpdateTitleSettings(Localization.Get("MusicSelectTitle_Total")
                                                    , 78, -2);
                    break;
                case MusicSelectScene.PLAY_MODE.SOULEVENT:
                    displayHeader.UpdateTitleSettings(Localization.Get("MusicSelectTitle_SoulEvent")
                                                    , 92, -2);
                    break;
            }

            // Any tutorial state below CompleteTutorial spawns the tutorial prefab at the origin,
            // under the scene manager found in OnAwake.
            if ((TutorialState)DataManager.UserPreference.TutorialState < TutorialState.CompleteTutorial)
            {

                GameObject tutorialObject_ = Instantiate(Resources.Load("Prefab/tutorial/tutorialObject"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                tutorialObject_.transform.parent = displayManager_.gameObject.transform;
                tutorialScript tutorialScript_ = tutorialObject_.GetComponent<tutorialScript>();
                tutorialScript_.initTutorial();
            }

            MusicSelectScene scene = GameObject.Find("MusicSelectRotateScene_UIRoot").GetComponent<MusicSelectScene>();
            scene.CommonUIZpositionSet();

            yield break;
        }

        private void CheckCampaign()
        {
            // No campaign is checked until the tutorial reaches CompleteDailyProductsPremessage.
            if (DataManager.UserPreference.TutorialState < TutorialState.CompleteDailyProductsPremessage)
            {
                return;
            }

            int count = DataManager.MasterData.MasterCampaignTop.Count;
            if (count > 0)
            {
                System.DateTime nowDate = System.DateTime.Now;

                MasterCampaignTop masterCampaignTop = null;
                // Takes the first campaign, in master data order, whose window contains the
                // current local time, with the start inclusive and the end exclusive; any later
                // overlapping campaign is ignored.
                for (int i = 0; i < count; i++)
                {
                    var item = DataManager.MasterData.MasterCampaignTop[i];
                    if (item.Start_date <= nowDate && item.End_date > nowDate)
                    {
                        masterCampaignTop = item;
                        break;
                    }
                }

                // The popup shows only for an id that is new in the CampaignTitle history. The id
                // is recorded there, and also in CampaignTitleCheck if it is new there, before the
                // popup is raised.
                if (masterCampaignTop != null && BrowseUtility.IsNew(masterCampaignTop.Campaign_top_id, Browse.CampaignTitle))
                {
                    BrowseUtility.AddHistory(masterCampaignTop.Campaign_top_id, Browse.CampaignTitle);

                    if (BrowseUtility.IsNew(masterCampaignTop.Campaign_top_id, Browse.CampaignTitleCheck))
                    {
                        BrowseUtility.AddHistory(masterCampaignTop.Campaign_top_id, Browse.CampaignTitleCheck);
                    }

                    //ポップアップ発火
                    NetworkException.FindCampaign(masterCampaignTop.Dialog_message);
                }
            }
        }

        /// <summary>
        /// Fades to the my page top over black.
        /// </summary>
        private void OnBackButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, false);
        }

        public override IEnumerator OnTransitionEnd()
        {
            // OneAgoDisplay_ is the display shown before this one, and it decides whether the back
            // button targets the soul event top.
            SetUpBackButtonToEventSoulTop(GameManager.Instance_.OneAgoDisplay_);
            yield break;
        }

        // ソウルEvのページを戻れるように 直前のページを記録
        private void SetUpBackButtonToEventSoulTop(GameManager.Displays oneAgoDisplay)
        {
            // Outside an open soul event nothing changes, and the header keeps its existing back
            // target.
            if (EventUtility.IsNowEvent(DataManager.ResponseEventGetopenevent, EventUtility.EventType.Soul))
            {
                switch (oneAgoDisplay)
                {
                    case GameManager.Displays.EventSoulTop:
                        // Arriving from EventSoulTop sets the mark and falls through to point the
                        // back button there.
                        if (EventSoulInfo_ != null){   EventSoulInfo_.IsBackMusicSelectToEventTop = true; } // 楽曲選択を履歴に記録する
                        break;
                    case GameManager.Displays.PrepareInGameSelectGuest: // ゲストの編成 戻る際には、記録を保持する
                    case GameManager.Displays.TotalRankingEachMusic:    // 結果画面
                        // Coming back from guest selection or the ranking keeps the back target
                        // only if the mark was set earlier. For example, EventSoulTop, then music
                        // select, then guest selection and back still leads to EventSoulTop.
                        if (EventSoulInfo_ == null || EventSoulInfo_.IsBackMusicSelectToEventTop == false){ return; }
                        break;
                    default:                                            // 楽曲選択に戻れない場合は、戻ってはいけない
                        // Any other origin clears the mark when EventSoulInfo_ is
                        // present.
                        if (EventSoulInfo_ != null){ EventSoulInfo_.IsBackMusicSelectToEventTop = false; } return;
                }
            }
            else
            {
                return;
            }

            // Reached only from the three origins listed above, and from the last two only when
            // the mark is set.
            CommonUIManager.Instance_.DisplayHeader_.SetBackTransitionData(
                    new BackTransitionData(GameManager.Displays.EventSoulTop, GameManager.TransitionType.Fade, Color.black));
        }
    }
}
