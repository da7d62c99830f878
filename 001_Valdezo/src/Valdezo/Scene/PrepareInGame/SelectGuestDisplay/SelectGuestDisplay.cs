/*
 * Shows the guest list used during game preparation and passes the chosen guest on to the next
 * display. On activation it registers the header back handler and the list's short-tap and
 * long-tap handlers. It then fills the list from the five locally built entries during the
 * tutorial, or from the stage guest list API otherwise, and animates the cells in once the panel
 * is active. A short tap stores the guest in InGamePrepareData and slides to unit or center-girl
 * selection, while a long tap opens the card detail popup. Deactivation animates the cells out,
 * deactivates the panel, shows the bottom music info parts again and clears textures cached under
 * SelectGuestContainerKey_.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Scene.PrepareInGame.ScrollView;
using Valdezo.Scene.tutorial;

namespace Valdezo.Scene.PrepareInGame.SelectGuestDisplay
{
    /// <summary>
    /// ゲスト一覧表示.
    /// </summary>
    public class SelectGuestDisplay : DisplayBase
    {
        /// <summary>
        /// The select guest container key_.
        /// </summary>
        private static string selectGuestContainerKey_ = "SelectGuestDisplay";

        /// <summary>
        /// Gets the select guest container key_.
        /// </summary>
        /// <value>The select guest container key_.</value>
        public static string SelectGuestContainerKey_
        {
            get
            {
                // The same key is passed to TextureCacher.ClearByKey in OnDeactivateComplete.
                return selectGuestContainerKey_;
            }
        }

        /// <summary>
        /// 該当シーンのディスプレイ定義.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.PrepareInGameSelectGuest; }
        }

        /// <summary>
        /// ゲスト一覧.
        /// </summary>
        [SerializeField]
        private ScrollViewSelectGuestList scrollViewSelectGuestList_;

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            // Keeps the list object inactive until the activation flow fills it.
            this.scrollViewSelectGuestList_.CachedGameObject_.SetActive(false);
        }

        /// <summary>
        /// OnActivateStart.
        /// </summary>
        /// <returns>The activate start.</returns>
        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        /// <summary>
        /// While the TUTORIAL_MEMBER step is unfinished, each call advances stringCount_ and, until
        /// stringCountMax_ is reached, shows the first avatar and fades the marquee out, then
        /// returns. Once that step is finished, it picks a guest and moves to unit selection, like
        /// a short tap when the center girl is one person.
        /// </summary>
        public void tutorialDelegate() {
			tutorialScript tutorial_ = GameObject.Find ("/PrepareInGameScene_UIRoot").transform.FindChild ("tutorialObject(Clone)").transform.GetComponent<tutorialScript> ();

			if (!tutorial_.scriptFinCheck(tutorialScript.fingerSituationType.TUTORIAL_MEMBER)) {
				tutorial_.stringCount_ ++;

				if (tutorial_.stringCount_ < tutorial_.stringCountMax_) {
					tutorial_.setAvatar (Data.DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id);

					CommonUI.CommonUIManager.Instance_.Marquee_.fadeOutRequest (0.5f);
				}
				return;
			}

			StageGuestInfo info_ = null;

			TutorialDummyGuestListFactory dummyGuest = new TutorialDummyGuestListFactory ();

			List<StageGuestInfo> tutorialDummyGuestList = dummyGuest.CreateDummyGuestList();

			// Only the first entry is taken, because the loop breaks after one pass.
			foreach (var stageGuestInfo in tutorialDummyGuestList) {
				info_ = stageGuestInfo;
				break;
			}

			if (info_ != null) {
				Data.DataManager.InGamePrepareData.StageGuestInfo_ = info_;
				GameManager.Instance_.SlideTransitionDisplay (GameManager.Displays.PrepareInGameSelectUnit);
			}
			// Records the first avatar's id so that unit selection has a player avatar, as
			// ShortTapDelegate also does.
			if (Data.DataManager.PlayerData.AvatarList[0] != null) {
				Data.DataManager.InGamePrepareData.PlayerAvatarId_ = Data.DataManager.PlayerData.AvatarList [0].AvatarInfo.PlayerAvatarId;
			}
		}

		/// <summary>
		/// ショートタップデリゲート.
		/// </summary>
		/// <param name="data">Data.</param>
		private void ShortTapDelegate(GuestCellParts data)
        {
            // Ignores taps while the list is empty or when the cell carries no data.
            if (this.scrollViewSelectGuestList_.DataSortListCount_ <= 0 || data == null)
            {
                return;
            }

			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            // The guest is stored before the branch, so it stays set even when the nullable check
            // below returns early.
            Data.DataManager.InGamePrepareData.StageGuestInfo_ = data.StageGuestInfo_;

            // A null result stops here with no transition. True goes straight to unit selection
            // with the first avatar, and false goes to center-girl selection first.
            bool? girlOne = PrepareInGameSceneManager.IsCenterGirlOnePerson();

            if (!girlOne.HasValue)
            {
                return;
            }

            if ((bool)girlOne)
            {
                PlayerAvatarInfo avatar = Data.DataManager.PlayerData.AvatarList[0];

                if (avatar == null)
                {
                    Valdezo.Debug.Log.WithStack("AvatarList [0] is null.", true);
                    return;
                }

                Data.DataManager.InGamePrepareData.PlayerAvatarId_ = avatar.AvatarInfo.PlayerAvatarId;

                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.PrepareInGameSelectUnit);
            }
            else
            {
                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.PrepareInGameSelectCenterGirl);
            }
        }

        /// <summary>
        /// 長押しデリゲート.
        /// </summary>
        /// <param name="data">Data.</param>
        private void LongTapDelegate(GuestCellParts data)
        {
            // Uses the same guard as ShortTapDelegate, for an empty list or a null cell.
            if (this.scrollViewSelectGuestList_.DataSortListCount_ <= 0 || data == null)
            {
                return;
            }

			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            // カード情報を生成
            PlayerCardInfo cardInfo = Utility.MasterDataUtility.GetCard(data.StageGuestInfo_.SupportCardInfo);

            // ガール詳細ポップアップを表示する
            CommonUI.CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(cardInfo);
        }

		/// <summary>
		/// OnActivateComplete.
		/// </summary>
		/// <returns>The activate complete.</returns>
		public override IEnumerator OnActivateComplete()
		{
			// Both handlers are registered on every activation, and the back handler is cleared
			// again in OnDeactivateStart.
			DisplayHeader_.SetBackButtonDelegate(new CommonUI.DisplayHeader.OnBackButtonDelegate(this.OnDisplayHeaderBackButtonEvent));
			scrollViewSelectGuestList_.InitData(new Action<GuestCellParts>(this.ShortTapDelegate), new Action<GuestCellParts>(this.LongTapDelegate));

			// チュートリアルが最初まで到達していないユーザーならば
			if (Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished)
			{
				// Hides the bottom music info parts two levels up for the tutorial;
				// OnDeactivateComplete turns them back on.
				this.transform.parent.parent.transform.FindChild ("MusicInfoBottomParts").gameObject.SetActive (false);
				this.gameObject.transform.parent.transform.parent.FindChild ("tutorialObject(Clone)").transform.GetComponent<tutorialScript> ().fingerEffect (tutorialScript.fingerSituationType.TUTORIAL_MEMBER, null);

				TutorialDummyGuestListFactory dummyGuest = new TutorialDummyGuestListFactory ();

				List<StageGuestInfo> tutorialDummyGuestList = dummyGuest.CreateDummyGuestList();

				MainSoundManager.Instance_.PlaySE(SeConst.Slide, null);

                // Cells start their in-animation only after PanelActivate has finished, through
                // its completion callback.
                StartCoroutine(scrollViewSelectGuestList_.PanelActivate(tutorialDummyGuestList, () =>
                {
                    StartCoroutine(scrollViewSelectGuestList_.AllCellAnimation(Valdezo.Scene.Common.UI.ScrollView.AllCellAnimationType.FromAbove, Valdezo.Scene.Common.UI.ScrollView.CellState.Active));
                }));
			}
            // 一次、二次予選で参加していたりしていなかったりする
            else
            {
                // When IsDecided is 1, the menu, back and shop buttons are hidden, and
                // TouchBackButtonOnHard also ignores the hardware back key.
                if (Data.DataManager.PlayerData.EventInfo.IsDecided == 1)
                {
                    Menu_.Hide();
                    DisplayHeader_.SetBackButton(false);
                    UserStatusHeader_.SetShopButton(false);
                }


				// The list fills asynchronously: ApiComplete runs when the request completes.
				Singleton<ApiManager>.Instance.StageGuestlist(() => ApiComplete());
            }

            yield break;
        }


		/// <summary>
		/// APIからのコール
		/// </summary>
        private void ApiComplete()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.Slide, null);
			// Reads the list that the API call left in DataManager, and dlp then animates the
			// cells in.
			StartCoroutine (scrollViewSelectGuestList_.PanelActivate (Data.DataManager.ResponseStageGuestlist.StageGuestList,dlp));
        }

        /// <summary>
        /// OnDeactivateStart.
        /// </summary>
        /// <returns>The deactivate start.</returns>
        public override IEnumerator OnDeactivateStart()
        {
            // Undoes the back-button registration made in OnActivateComplete.
            DisplayHeader_.SetBackButtonDelegate(null);

			if (Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished) {
				this.gameObject.transform.parent.transform.parent.FindChild ("tutorialObject(Clone)").transform.GetComponent<tutorialScript> ().tutorialFin ();
			}

            // スクロールビュー内のアニメーション
            yield return StartCoroutine(scrollViewSelectGuestList_.AllCellAnimation(Valdezo.Scene.Common.UI.ScrollView.AllCellAnimationType.FromAbove, Valdezo.Scene.Common.UI.ScrollView.CellState.Deactive, false, null, () => 
            {
                this.scrollViewSelectGuestList_.PanelDeactivate();
            }));
        }

        /// <summary>
        /// OnDeactivateComplete.
        /// </summary>
        /// <returns>The deactivate complete.</returns>
        public override IEnumerator OnDeactivateComplete()
        {
			// Runs on every deactivation, so the bottom parts are set active even when the
			// tutorial never hid them.
			this.transform.parent.transform.parent.transform.FindChild ("MusicInfoBottomParts").gameObject.SetActive (true);

            Valdezo.Common.TextureCacher.ClearByKey(SelectGuestContainerKey_);

            yield break;
        }

        /// <summary>
        /// ディスプレイの戻るボタンを押したら通る
        /// </summary>
		public void OnDisplayHeaderBackButtonEvent()
		{
            // Sets MusicSelectScene's force-select flag to true when the header back button is
            // pressed.
            Valdezo.Scene.MusicSelect.MusicSelectScene.SetMusicSelectedForceSelect(true);
        }

        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            // Matches the hidden back button in OnActivateComplete by blocking the hardware back
            // key while IsDecided is 1.
            if(Data.DataManager.PlayerData.EventInfo.IsDecided == 1)
            {
                return;
            }
            base.TouchBackButtonOnHard(Display);
        }

		private void dlp(){
			// Runs the same in-animation as the tutorial path, but with the extra true argument.
			StartCoroutine(scrollViewSelectGuestList_.AllCellAnimation(Valdezo.Scene.Common.UI.ScrollView.AllCellAnimationType.FromAbove, Valdezo.Scene.Common.UI.ScrollView.CellState.Active,true));
		}
    }
}
