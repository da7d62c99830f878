/*
 * Plays login campaign animations listed in the home-login response. OnActivateStart sorts the
 * list by SortOrder, highest first, and blocks activation until each campaign's BGM and its
 * background and camera bundles are downloaded. Once activation completes and the screen
 * transition ends, Update starts a script for the first list entry through EventManager2. The
 * script's end callback records browse history, saves preferences and removes that entry. When the
 * list is empty, the display moves on to my page or the introduce animation, going through the
 * login bonus screen when DataChecker sends it there.
 */
namespace Valdezo.Scene.CampaignAct
{
    using Valdezo.AvatarRenderTexture;
    using Valdezo.Data;
    using Valdezo.EventScript;
    using Valdezo.EventScript.Command;
    using Valdezo.Scene.CommonUI;
    using Valdezo.Scene.IntroduceAnimation;
    using Valdezo.Utility;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class CampaignActDisplay : DisplayBase
    {
        [SerializeField]
        private UIButton skipButton_;
        /// <summary>
        /// The same list object as DataManager.ResponseHomeLogin.LoginAnimationList, so sorting it
        /// also reorders the shared response data.
        /// </summary>
        private List<LoginAnimationInfo> masterLoginAnimationList_;
        /// <summary>
        /// Starts true so Update cannot start a script until StartNewYearAnimation clears it.
        /// </summary>
        private bool isTransitionNewYearCalled_ = true;
        private int currentScriptListIndex_;
        private bool isActivateCompleted_;
        private bool isTransitionCalled_;
        private static Action cle;

        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.CampaignAct;
            }
        }

        private void ExecuteTransitionNextDisplay()
        {
            // Set first so the second branch of Update does not schedule another transition.
            this.isTransitionCalled_ = true;
            GameManager.Displays gotoDisplay = GameManager.Displays.MyPageTop;
            if (IntroduceJudgement.NewIntroduceJudgement() > 0)
            {
                gotoDisplay = GameManager.Displays.IntroduceAnimationTop;
            }

            // DataChecker picks which delegate runs; the second stores the final destination in
            // LoginBonusPrepareData before showing the login bonus screen.
            DataChecker.CheckLoginBonus(delegate {
                GameManager.Instance_.FadeTransitionDisplay(gotoDisplay, Color.black, true, null);
            }, delegate {
                DataManager.LoginBonusPrepareData.GoToDisplay_ = gotoDisplay;
                GameManager.Instance_.FadeTransitionDisplay(Valdezo.Scene.GameManager.Displays.LoginBonus, Color.black, true, null);
            });
        }

        public void OnClickSkipButton()
        {
        }

        private String GetCampaignBGMPath(int campaignId)
        {
          // Pads the id to three digits: campaign 7 gives "bgm_campaign_007" and campaign 1234
          // gives "bgm_campaign_1234".
          return "bgm_campaign_" + campaignId.ToString("000");
        }

        private void DownLoadBGMAndResources(List<LoginAnimationInfo> loginAnimationInfoList, Action action)
        {
            // With nothing to play, the action runs at once so the waiting coroutine can finish.
            if ((loginAnimationInfoList == null) || (loginAnimationInfoList.Count <= 0))
            {
                if (action != null)
                {
                    action();
                }
            } else
            {
                int count = loginAnimationInfoList.Count;
                List<string> resourcePathList = new List<string>(count);
                List<int> list3 = new List<int>(count);
                for (int i = 0; i < count; i++)
                {
                    // Each campaign id is handled once: two entries with id 5 give one .acb/.awb
                    // pair, plus the background and camera of the first such entry.
                    if (!list3.Contains(loginAnimationInfoList[i].CampaignId))
                    {
            list3.Add(loginAnimationInfoList[i].CampaignId);
            string item = this.GetCampaignBGMPath(loginAnimationInfoList[i].CampaignId);
                        resourcePathList.Add(item + ".acb");
                        resourcePathList.Add(item + ".awb");
                        if (!string.IsNullOrEmpty(loginAnimationInfoList[i].Background))
                        {
                            string str2 = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(loginAnimationInfoList[i].Background);
                            resourcePathList.Add(str2);
                        }
                        if (!string.IsNullOrEmpty(loginAnimationInfoList[i].CameraResourceName))
                        {
                            string str3 = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(loginAnimationInfoList[i].CameraResourceName);
                            resourcePathList.Add(str3);
                        }
                    }
                }
                if (resourcePathList.Count > 0)
                {
                    Singleton<AssetDownloadManager>.Instance.Download(delegate {
                        // The downloaded paths are registered in the sound dictionary before the
                        // action runs, so the BGM is available once activation continues.
                        SoundDictionary.SoundResourceDictionary.Instance_.AddSoundDictionary(resourcePathList);
                        if (action != null)
                        {
                            action();
                        }
                    }, DownloadShow.Full, DownloadType.Asset, false, null, resourcePathList.ToArray());
                }
            }
        }

        protected override void OnAwake()
        {
            base.OnAwake();
        }

        private void StartScript()
        {
            if ((this.masterLoginAnimationList_ != null) && (this.masterLoginAnimationList_.Count > 0))
            {
                CommonUIManager.Instance_.Marquee_.setActivate(true);
                CommonUIManager.Instance_.Marquee_.setMarqueeText(new string[] { string.Empty }, new Vector4(0f, 969f, 1920f, 112f), new Vector3(0.75f, 0.2f, 0.8f), 0f, 1920f, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 0x2710, 10, 0x22);
                // Releases the shown avatar objects before the campaign script runs.
                Valdezo.AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
                LoginAnimationInfo info = DataManager.ResponseHomeLogin.LoginAnimationList[0];
                Singleton<EventManager2>.Instance.StartScript(Valdezo.EventScript.EventManager2.EventType.Campaign, info.AvatarId, info.ScriptId, info.CampaignId, delegate {
                    // The end callback reads entry 0 again and then removes it, so the next entry
                    // moves to the front.
                    int campaignId = DataManager.ResponseHomeLogin.LoginAnimationList[0].CampaignId;
                Valdezo.Utility.BrowseUtility.AddHistory(campaignId, Browse.SeasonCampaign);
                UserPreferenceUtility.Save(DataManager.UserPreference);
                DataManager.ResponseHomeLogin.LoginAnimationList.RemoveAt(0);
            }, GameManager.Instance_.CurrentDisplay_);
            }
            else
            {
                this.ExecuteTransitionNextDisplay();
            }
        }

        public override IEnumerator OnActivateStart()
        {
            this.isTransitionCalled_ = false;
            this.isActivateCompleted_ = false;
            if ((DataManager.ResponseHomeLogin.LoginAnimationList != null) && (DataManager.ResponseHomeLogin.LoginAnimationList.Count > 0))
            {
                this.masterLoginAnimationList_ = DataManager.ResponseHomeLogin.LoginAnimationList;
                // Sorts descending: SortOrder "10" comes before "3". A SortOrder that is not an
                // integer makes int.Parse throw.
                this.masterLoginAnimationList_.Sort((x, y) => int.Parse(y.SortOrder) - int.Parse(x.SortOrder));
                bool isCompleteDLBGM = false;
                this.DownLoadBGMAndResources(DataManager.ResponseHomeLogin.LoginAnimationList, delegate {
                    isCompleteDLBGM = true;
                });
                // Activation does not finish until the download callback sets the flag; with an
                // empty list this wait is skipped.
                while (!isCompleteDLBGM)
                {
                    yield return null;
                }
            }
        }

        public override IEnumerator OnActivateComplete()
        {
            this.isActivateCompleted_ = true;
            this.skipButton_.gameObject.SetActive(false);
            base.StartCoroutine(this.StartNewYearAnimation());
            yield break;
        }

        /// <summary>
        /// Waits until GameManager's transition ends, then clears the guard so Update may start the
        /// first script.
        /// </summary>
        private IEnumerator StartNewYearAnimation()
        {
            if (GameManager.Instance_.IsTransition_)
            {
                do
                {
                    yield return null;
                }
                while (GameManager.Instance_.IsTransition_);
            }
            this.isTransitionNewYearCalled_ = false;
        }

        public override IEnumerator OnDeactivateStart()
        {
            PlayVoice.IsExist = true;
            Message.SetNotificationMessageEnd(null);
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        private void Update()
        {
            // The guard is set before StartScript, so this branch starts at most one script until
            // StartNewYearAnimation runs again.
            if (((this.isActivateCompleted_ && !this.isTransitionCalled_) && !this.isTransitionNewYearCalled_) && (DataManager.ResponseHomeLogin.LoginAnimationList != null) && (DataManager.ResponseHomeLogin.LoginAnimationList.Count > 0))
            {
                this.isTransitionNewYearCalled_ = true;
                this.StartScript();
            }
            // With no entries left, once activation is complete and no transition is running, the
            // next-display transition is scheduled once.
            if (!this.isTransitionCalled_ && ((DataManager.ResponseHomeLogin.LoginAnimationList == null) || (DataManager.ResponseHomeLogin.LoginAnimationList.Count <= 0)) && (this.isActivateCompleted_ && !GameManager.Instance_.IsTransition_))
            {
                this.isTransitionCalled_ = true;
                // Invoke finds ExecuteTransitionNextDisplay by name and calls it after 0.2
                // seconds.
                base.Invoke("ExecuteTransitionNextDisplay", 0.2f);
            }
        }
    }
}
