/*
 * Screen for choosing the centre girl before a game. On activation it hides the menu during a
 * decided event and requests the avatar list from ApiManager. Once the request completes, it fills
 * the scroll list with the event or normal favored-avatar masters for the chosen music. Tapping a
 * cell stores the avatar in the prepare and event data, plays its voice, and slides to the unit
 * selection display. Deactivation animates the cells out, deactivates the panel, and finally
 * clears the portraits cached under TextureCacherContainerKey.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Scene.PrepareInGame.ScrollView;
using Valdezo.Scene.Common;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView.SelectScroll;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Debug;
using UnityEngine.SceneManagement;

namespace Valdezo.Scene.PrepareInGame.SelectCenterGirlDisplay
{
    public class SelectCenterGirlDisplay : DisplayBase
    {
        /// <summary>
	    /// TextureCacherの取得キー
	    /// </summary>
	    public const string TextureCacherContainerKey = "SelectCenterGirlSetting";

        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.PrepareInGameSelectCenterGirl;
            }
        }

        [SerializeField]
        private ScrollViewSelectCenterGirlList scrollViewSelectCenterGirlList_;

        private void Start()
        {
            // The list stays hidden until ApiComplete activates it.
            scrollViewSelectCenterGirlList_.CachedGameObject_.SetActive(false);
        }

        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // イベントが始まったらメニューを隠す
            if (Data.DataManager.PlayerData.EventInfo.IsDecided == 1) {
                Menu_.Hide();
                UserStatusHeader_.SetShopButton(false);
            }

            // The scroll list is filled only when this request completes and calls back.
            Singleton<ApiManager>.Instance.GetAvatarList(() => ApiComplete());

            //表示時チュートリアル用
            if ((int)Data.DataManager.UserPreference.TutorialState < 11200)
            {
                // Finds the tutorial instance by its clone name two parents up and plays the
                // centre-select finger effect. It uses the same state threshold under which
                // PrepareInGameSceneManager creates that instance.
                this.gameObject.transform.parent.transform.parent.FindChild("tutorialObject(Clone)").GetComponent<tutorial.tutorialScript>().fingerEffect(tutorial.tutorialScript.fingerSituationType.TUTORIAL_CENTERSELECT, null);
            }

            var panelCollider = scrollViewSelectCenterGirlList_.PanelCollider_;
            var currentWidget = GetComponent<UIWidget>();
            if (currentWidget != null && panelCollider != null)
            {
                var size = panelCollider.size;
                // A collider no wider than this widget is widened to width + 2 × the gap. Example:
                // widget width 100 and collider width 80 give 140.
                if (size.x <= currentWidget.width)
                {
                    size.x = currentWidget.width + Mathf.Abs(currentWidget.width - size.x) * 2;
                    panelCollider.size = size;
                }
            }

            yield break;
        }

        private void ApiComplete()
        {
            // Event play uses the event favored-avatar masters, and Lesson and every other play
            // type use the normal ones.
            switch (Data.DataManager.InGamePrepareData.PlayType_)
            {
                case Utility.PlayType.Event:
                    StartCoroutine(scrollViewSelectCenterGirlList_.PanelActivate(Data.DataManager.PlayerData.AvatarList, Utility.FindData.GetMasterEventMusicForteAvatarList(Data.DataManager.InGamePrepareData.MusicId_), (cell) => NormalTapCallBackMethod(cell)));
                    break;
                case Utility.PlayType.Lesson:
                default:
                    StartCoroutine(scrollViewSelectCenterGirlList_.PanelActivate(Data.DataManager.PlayerData.AvatarList, Utility.FindData.GetMasterMusicForteAvatarList(Data.DataManager.InGamePrepareData.MusicId_), (cell) => NormalTapCallBackMethod(cell)));
                    break;
            }
        }

        private void NormalTapCallBackMethod(CenterGirlCellParts cell)
        {
            if (cell == null)
            {
                Debug.Log.Error("Not set to an instance: SelectCenterGirlDisplay.cs NormalTapCallBackMethod() ”cell”");
                return;
            }

            // The modal is activated first, then the choice is recorded and the transition starts.
            Modal_.Activate();

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // The prepare data takes PlayerAvatarId, while the event info below takes AvatarId.
            Data.DataManager.InGamePrepareData.PlayerAvatarId_ = cell.PlayerAvatarInfo_.AvatarInfo.PlayerAvatarId;

            // イベントの場合はselectedAvatarIdを更新する
            Data.DataManager.PlayerData.EventInfo.PlayerAvatarId = cell.PlayerAvatarInfo_.AvatarInfo.AvatarId;

            // ボイス再生
            if (cell.PlayerAvatarInfo_ != null)
            {
                // Stops any current voice before playing this avatar's line, which is built from
                // VoiceCenterGirls and the AvatarId.
                MainSoundManager.Instance_.StopVoice(true);

                MainSoundManager.Instance_.PlayVoice(Utility.FileUtility.GetPlayVoiceName(Utility.Format.VoiceCenterGirls, cell.PlayerAvatarInfo_.AvatarInfo.AvatarId.ToString(), "105", "1", "0"));
            }

            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.PrepareInGameSelectUnit);
        }

        public override IEnumerator OnDeactivateStart()
        {
            // PanelDeactivate is passed as the completion callback, so the panel closes only after
            // the outward animation.
            yield return StartCoroutine(scrollViewSelectCenterGirlList_.AllCellAnimation(AllCellAnimationType.FromAbove, CellState.Deactive, false, null, () => scrollViewSelectCenterGirlList_.PanelDeactivate()));
            }

        public override IEnumerator OnDeactivateComplete()
        {
            // Clears every portrait texture the cells loaded under this key.
            TextureCacher.ClearByKey(TextureCacherContainerKey);
            yield break;
        }
    }
}
