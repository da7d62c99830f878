/*
 * Runs the pre-title display. On activation it loads or defaults the local user preferences, waits
 * for the title management API, and creates the tutorial object. It then either goes straight to
 * the title display or shows the start and data-transfer buttons. Game start goes through the boot
 * connection, the tutorial status and policy agreement, then into staged asset downloads. Data
 * transfer goes through a migration select dialog, code entry or re-login, and a migration
 * download, then into the same downloads. The static flags isRestart and isSoundDictionaryCreated_
 * outlive each instance, and isApiCalling and isForceClose gate the code-entry apply button.
 */
#define SYSLOG_INFO
#define SYSLOG_WARNING

using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Migration;
using Valdezo.Dialog.Policy;
using Valdezo.Dialog.dataTransferPopUp;
using Valdezo.Parts;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.PreTitleScene;
using Valdezo.Scene.Title;
using Valdezo.Scene.tutorial;
using Valdezo.Utility;
using UnityEngine;
using SoundDictionary;

namespace Valdezo.Scene.PreTitle
{
	/// <summary>
	/// Pre scene.
	/// </summary>
	public class PreTitleSceneDisplay : DisplayBase
	{
		/// <summary>
		/// Static, so it survives the display being rebuilt. Restart and SetRestart set it;
		/// OnActivateComplete clears it and then calls ReActivate either way.
		/// </summary>
		private static bool isRestart = false;

		/// <summary>
		/// If left unassigned, OnAwake finds it by a parent search. It also supplies the UI camera.
		/// </summary>
		[SerializeField] private PreTitleScene.PreTitleScene preTitleScene_ = null;

		[SerializeField] private UIButton dataTransferStartButton_ = null;

		[SerializeField] private UIButton dataTransferButton_ = null;

		[SerializeField] private UILabel tutorialSkipButton_ = null;

		[SerializeField] private UIButton gameStartButton_ = null;

        /// <summary>
        /// Indexed by childGameObjectsType cast to int, so it must hold at least four objects in
        /// that enum's order.
        /// </summary>
        [SerializeField]
        private GameObject[] gameObject_ = null;

		[SerializeField] private UISprite modal_ = null;

		[SerializeField] private GameObject tutorialObject_ = null;

		[SerializeField] private tutorialScript tutorialScript_ = null;

        /// <summary>
        /// Made visible only when the ManageTitle response carries a non-empty NoticeStartDate.
        /// </summary>
        [SerializeField] private UIButton repaymentButton; //引き継ぎ・下記促し中に表示されるボタン

		private bool isEndStoryCSVLoading_ = false;

		private bool isEndColiderCSVLoading_ = false;

		private bool isEndAvatarInfomationLoading_ = false;

        /// <summary>
        /// Parent for the policy and transfer popups. The reject-button lookup in OpenPolicyPopup
        /// relies on the policy popup sitting under a child named "DialogYard".
        /// </summary>
        [SerializeField] private UIPanel dialogYard_ = null;

		[SerializeField] private acceptableUsePolicyPopUp policyPopup_ = null;

		/// <summary>
		/// Created on first use and reused, so its handlers and flags carry over between openings.
		/// </summary>
		[SerializeField] private dataTransfer1stPopUp dataTransfer1stPopUp_ = null;

		/// <summary>
		/// Created on first use and reused; the open sound plays only when it is created.
		/// </summary>
		[SerializeField] private dataTransfer2ndPopUp dataTransfer2ndPopUp_ = null;

		// 引き継ぎを促すWebView表示用ダイアログ
		private SimpleWebViewDialog simpleWebViewDialog_ = null;

		/// <summary>
		/// Each value is an index into gameObject_, so reordering it changes which child each call
		/// toggles.
		/// </summary>
		private enum childGameObjectsType
		{
			DataTranfer = 0,
			GameStart,
			BackGround,
			TutorialSkipButton,
		}

		/// <summary>
		/// Chooses the message, the sound and the close action in OpenDataTransfer2ndPopup. Expired
		/// behaves like InputNG apart from its message.
		/// </summary>
		public enum requestType
		{
			InputOK = 0,
			InputNG,
            Expired,
		}

		/// <summary>
		/// Falls back to the first Camera under preTitleScene_. It is cleared to black on every
		/// activation.
		/// </summary>
		[SerializeField] private Camera uiCamera_ = null;

		/// <summary>
		/// Hidden in OnAwake and shown only once AppearTitle reveals the start buttons.
		/// </summary>
		[SerializeField]
		[Header("紙吹雪のエフェクト")]
		GameObject gameStartEffect;

		/// <summary>
		/// Shown, with a progress gauge, only during the first download group "3".
		/// </summary>
		[SerializeField] private DownloadGage downloadGage = null;

		/// <summary>
		/// Black cover that is visible only while group "3" downloads.
		/// </summary>
		[SerializeField] private GameObject balackFade = null;

		protected override GameManager.Displays Displays_ 
		{
			get { return GameManager.Displays.PreTitleSceneDisplay; }
		}

		/// <summary>
		/// Static. The first ReActivate sets it; Restart clears it when a re-download or a marathon
		/// reset is pending.
		/// </summary>
		static bool isSoundDictionaryCreated_ = false;

		/// <summary>
		/// True from an apply tap until the first popup reopens or the result popup opens. It
		/// blocks a second request while one is in flight.
		/// </summary>
		private bool isApiCalling = false; //201/02/28 アプリが重くて引き継ぎ二度押しする不具合が出てるので　対策。
		/// <summary>
		/// Set when the result popup opens. It is cleared when the first popup reopens or when a
		/// failure result is closed, and ApplyButtonDelegate ignores taps while it is true.
		/// </summary>
		private bool isForceClose = false; //201/02/28 引き継ぎ状況に応じて強制的に閉じることができないようにする

		/// <summary>
		/// Raises the awake event.
		/// </summary>
		protected override void OnAwake()
		{
			// Base setup runs before the scene lookups below.
			base.OnAwake();
			gameStartEffect.SetActive(false);

			if (preTitleScene_ == null)
			{
				// Must resolve here, because the camera fallback just below dereferences it.
				preTitleScene_ = NGUITools.FindInParents<PreTitleScene.PreTitleScene>(this.transform);
			}

			if (uiCamera_ == null)
			{
				uiCamera_ = preTitleScene_.GetComponentInChildren<Camera>();
			}
		}

		/// <summary>
		/// 画面非表示開始前処理.
		/// </summary>
		/// <returns>コルーチン.</returns>
		public override IEnumerator OnDeactivateStart()
		{
			// ボタンの連打対策をしてボタンのScriptを非活性化
			dataTransferButton_.enabled = false;	// BoxColliderは使用してないのでちゃん動くかが不明
			gameStartButton_.enabled = false;

			// ボタンタッチをhideする
			tutorialScript_.tutorialFin ();

			yield break;
		}

		/// <summary>
		/// 画面非表示終了時の処理.
		/// </summary>
		/// <returns>コルーチン.</returns>
		public override IEnumerator OnDeactivateComplete()
		{
			// Captured by the lambda. The coroutine only finishes once the background callback
			// fires, so a callback that never comes stalls the deactivation.
			bool isLoaded = false;

			CommonUIManager.Instance_.Background_.SetById(-1, () =>
			{
				isLoaded = true;
			});

			while(isLoaded == false)
			{
				yield return null;
			}

			yield break;
		}
		//Step No.1 アプリ開始前にする一番最初の初期化
		private void AbsolutelyPrimaryInit()
		{
			// Stays false when there is no last client id or no saved data for it; defaults are
			// then written below.
			bool hasFile = false;
			// PlayerPrefから最後にログインしたClientIdを読み出し
			DataManager.PlayerData.LastConnection = UserPreferenceUtility.LastConnectionLoad();
			// ローカルに保存されているUserPreferenceがあれば読み込む
			if (!String.IsNullOrEmpty(DataManager.PlayerData.LastConnection) && UserPreferenceUtility.IsSaveData(DataManager.PlayerData.LastConnection))
			{
				DataManager.UserPreference = UserPreferenceUtility.Load(DataManager.PlayerData.LastConnection);
				hasFile = true;
			}
			// 上記の段階で読み込んだデータが無い場合、初期値を代入する
			if (!hasFile || DataManager.UserPreference.IsResetMarathon)
			{
				// Also runs when a loaded file has IsResetMarathon set. It writes the defaults
				// onto whatever UserPreference object DataManager holds right now.
				InitializeUserPreference();
			}

			// 追加された項目がnullの場合はデフォルトの値をセットする
			CheckAddedUserPreference();
		}

		/// <summary>
		/// Raises the activate start event.
		/// </summary>
		/// <returns>The activate start.</returns>
		public override IEnumerator OnActivateStart()
		{
			//Step No.1 アプリ開始前にする一番最初の初期化
			this.AbsolutelyPrimaryInit();

			// 通信エラーによるリトライを初期化
			Singleton<NetworkManager>.Instance.ResetHttpClientDataForRetry();

            // PreTitleシーンに戻ったらSEを止める
			MainSoundManager.Instance_.StopStaticSE (SeConst.TitleBgm);



			// 背景の色指定
			uiCamera_.backgroundColor = Color.black;
			//「ゲームスタート」押す前にAPI呼んどこ
			bool isApiTitleComplete = false;
			// The callback marks completion and reveals the repayment button when a notice start
			// date is present.
			Singleton<ApiManager>.Instance.ManageTitle(() =>
				{
					isApiTitleComplete = true;

                    if (!string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeStartDate))
                    {
                        repaymentButton.gameObject.SetActive(true);
                    }

				});
			// Waits one frame at a time. Later handlers read ResponseManageTitle (for example
			// NoticeUrl in PressedGameStart), so it must be filled first.
			while (isApiTitleComplete == false)
			{
				yield return null;
			}

			// チュートリアルオブジェクトを生成
			tutorialObject_ = Instantiate(Resources.Load("Prefab/tutorial/tutorialObject"), new Vector3(0,0,0),Quaternion.identity) as GameObject; 
			// Parents the tutorial object to this display so it follows it.
			tutorialObject_.transform.parent = this.transform;
			// Setting transform.parent keeps the world transform, so the local scale is reset to 1
			// afterwards.
			tutorialObject_.transform.localScale = new Vector3 (1, 1, 1); 
			tutorialScript_ = tutorialObject_.GetComponent<tutorialScript>();

			// During a pending re-download the transfer button is switched off.
			if (Data.DataManager.UserPreference.ReDownloadFlag)
			{
				dataTransferButton_.isEnabled = false;
			}

			yield break;
		}

		/// <summary>
		/// Raises the activate complete event.
		/// </summary>
		/// <returns>The activate complete.</returns>
		public override IEnumerator OnActivateComplete()
		{
			if (isRestart)
			{
				isRestart = false;
			}
			// Runs on every activation, whether or not this is a restart.
			ReActivate();

			yield break;
		}

		public override void TouchBackButtonOnHard(GameManager.Displays Display)
		{
			// The hardware back button always opens a quit confirmation parented to this display.
			ApplicationQuitPopup applicationQuitPopup = DialogsManager.CreateDialog<ApplicationQuitPopup>(ApplicationQuitPopup.PREFAB_PATH, this.gameObject);
			applicationQuitPopup.OpenDialog(null, null, true);
		}

		/// <summary>
		/// ユーザー設定情報の初期化
		/// </summary>
		private void InitializeUserPreference()
		{
			// Sets defaults such as text speed 1, BGM 50, SE 80 and voice 50.
			// CheckAddedUserPreference runs afterwards and sets IsSortUseEvolveItemAdvanceBase to
			// true again.
			UserPreference up = DataManager.UserPreference;
			up.OptionTextSpeed = 1;
			up.OptionBgmVolume = 50;
			up.OptionSeVolume = 80;
			up.OptionVoiceVolume = 50;
            up.OptionModeSelect = 1;
            up.OptionSkillCutinFlag = 0;
            up.OptionAppealCutinFlag = 0;
            up.OptionPerformanceFlag = 1;
            up.OptionEffectSize = 0;
            up.OptionNoteLauncherClearFlag = 0;
            up.OptionTapTiming = 0;
            up.OptionStaminaNotificationFlag = 1;
            up.OptionMessageNotificationFlag = 1;
            up.OptionCampaignNotificationFlag = 1;
            up.IsHasSeenSettingTapTimig = false;
            up.IsShowLyrics = true;
            up.IsSortUseEvolveItemAdvanceBase = true;
		}

		/// <summary>
		/// 追加されたUserPreferenceの項目に対する操作
		/// </summary>
		private void CheckAddedUserPreference()
		{
			UserPreference up = DataManager.UserPreference;

            // One-time step guarded by HaveInitializedNoteSpeed. It sets the overall note speed to
            // -9999 and empties the per-entry speed map, and the flag stops it from repeating on
            // later launches.
            if (!up.HaveInitializedNoteSpeed)
            {
                up.OptionAllNoteSpeed = -9999;
                up.OptionNoteSpeedDic.Clear();
                up.HaveInitializedNoteSpeed = true;
            }

            // Set to true on every launch, overriding any saved value.
            up.IsSortUseEvolveItemAdvanceBase = true;
		}

		/// <summary>
		/// Raises the re activate event.
		/// </summary>
		public void ReActivate()
		{
			Dbg.Info ("PreTitleSceneDisplay.ReActivate. isSoundDictionaryCreated_: " + isSoundDictionaryCreated_);
			//SMB 追加部分
			SmartBeat.SmartBeat.addExtraData ("server", Data.DataManager.UserPreference.ApiServer);
			gameObject_ [(int)childGameObjectsType.TutorialSkipButton].SetActive (false);

			// Stays visible until SwitchTitleDestination hides it on either branch.
			CommonUIManager.Instance_.Spinner_.Active();

			// Both branches parse the master data; only the static flag changes, and it is set on
			// the first pass.
			if (isSoundDictionaryCreated_ == false)
			{
				isSoundDictionaryCreated_ = true;

                ParseAllMasterDataAtFirst();
            }
			else
			{
				ParseAllMasterDataAtFirst();
			}
		}

        //再度　タイトル画面が表示される前にマスターデータ各種読み込む。
		private void ParseAllMasterDataAtFirst()
		{
			// The campaign title master is parsed before the destination is decided.
			MasterDataUtility.ParseCampaignTitleMaster();

			// タイトル画面表示へ遷移
			SwitchTitleDestination();
		}
			
		/// <summary>
		/// Switchs the title destination.
		/// </summary>
		private void SwitchTitleDestination()
		{
			// Relies on the enum order. Example: ReDownloadFlag false and TutorialState at or past
			// MainTutorialFinishedBefore goes straight to the title. A new player, or any pending
			// re-download, gets the pre-title buttons instead.
			if (!Data.DataManager.UserPreference.ReDownloadFlag &&
				Data.DataManager.UserPreference.TutorialState >= TutorialData.tutorialStatusType.MainTutorialFinishedBefore)
			{
				CommonUIManager.Instance_.Spinner_.Deactive();
				GoTitleScene();
			}
			else
			{
				AppearTitle();
			}
		}
		/// <summary>
		/// Appears the title.
		/// </summary>
		private void AppearTitle()
		{
			CommonUIManager.Instance_.Spinner_.Deactive();
			gameObject_[(int)childGameObjectsType.DataTranfer].SetActive (true);
			gameObject_[(int)childGameObjectsType.GameStart].SetActive (true);
			gameObject_[(int)childGameObjectsType.BackGround].SetActive (true);
            // The skip button stays hidden even while the other three children are revealed.
            gameObject_[(int)childGameObjectsType.TutorialSkipButton].SetActive (false);
            //紙吹雪
            gameStartEffect.SetActive(true);

			MainSoundManager.Instance_.PlayStaticSE (SeConst.TitleBgm);

			modal_.enabled = false;

			// The finger hint on the start button is left out during a re-download.
			if (!Data.DataManager.UserPreference.ReDownloadFlag)
			{
				tutorialScript_.fingerEffect(tutorialScript.fingerSituationType.PUSH_PRESTART, gameObject_[(int)childGameObjectsType.GameStart].transform);
			}
		}
			

		public void PressedGameStart()
		{
			Dbg.Info ("PressedGameStart");

			// 現在開催中メンテナンスの情報があればWebViewで表示
			if (!string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeUrl))
			{
				SimpleWebViewDialog simpleWebViewDialog = DialogsManager.CreateDialog<SimpleWebViewDialog>("Prefab/Dialog/Dialogs/SimpleWebViewDialog");
				simpleWebViewDialog.OpenDialog(DataManager.ResponseManageTitle.NoticeUrl);
				return;
			}

			tutorialScript_.tutorialFin (); // チュートリアルスクリプトのinactiveはコルーチンじゃないと消せなかったため、これを導入

			// CheckAndOpenPolicy runs only after the boot connection call reports completion.
			Singleton<ApiManager>.Instance.ConnectionOnBoot(CheckAndOpenPolicy);

		}

		private void CheckAndOpenPolicy()
		{
			// チュートリアル通過前(ios途中離脱などでローカルないかもしれない情報からの判断)の場合、もう一度APIを送り直す
			if (Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.PreTitleTerms)
			{
				RequestTutorialSetstatus sendParam = new RequestTutorialSetstatus();
				sendParam.Status = (int)TutorialData.tutorialStatusType.PreTitleTerms;

				Singleton<ApiManager>.Instance.TutorialSetstatus(sendParam,
					() =>
					{
                        //　Policy承認前
						Data.DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.PreTitleTerms;
						// Saved before the popup opens, so a quit at this point keeps the updated
						// state.
						UserPreferenceUtility.Save(Data.DataManager.UserPreference);
						Singleton<LogManager>.Instance.SendTutorialLog();

						OpenPolicyPopup();
					});
			}
			// 初回起動時のチュートリアル完了後の状態で起動された場合、表示させないようにする
			else if (Data.DataManager.UserPreference.ReDownloadFlag)
			{
				DownloadInitTimingFiles();
			}
			else
			{
				OpenPolicyPopup();
			}
		}

		private void OpenPolicyPopup()
		{
			// An earlier agreement goes straight to the downloads.
			if (!DataManager.UserPreference.AgreementFlag)
			{
				policyPopup_ = DialogsManager.CreateDialog<acceptableUsePolicyPopUp>("Prefab/Dialog/Dialogs/tutorial/acceptableUsePolicyPopUp", dialogYard_.cachedGameObject);
				MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupOpen);
        // The downloads start only through this callback, once the player agrees.
        policyPopup_.CloseEndApplyCallback = DownloadInitTimingFiles;

				policyPopup_.OpenDialog(null, null);

				// Finds the reject button by a fixed hierarchy path that includes the clone name
				// "acceptableUsePolicyPopUp(Clone)-1". Renaming the prefab, its children or the
				// yard breaks this lookup.
				EventDelegate.Add(this.transform.Find ("DialogYard/acceptableUsePolicyPopUp(Clone)-1/MoveParent/buttons/rejectButton")
					.gameObject.GetComponent<UIButton>().onClick, new EventDelegate.Callback(RejectButtonGameStartDelegate));
			}
			else
			{
				DownloadInitTimingFiles();
			}
		}

		private void RejectButtonGameStartDelegate ()
		{
			tutorialScript_.fingerEffect(tutorialScript.fingerSituationType.PUSH_PRESTART, gameObject_[(int)childGameObjectsType.GameStart].transform);
		}

        //引継ぎボタン
        public void OnTapRepaymentButton()
        {
            // Opens the repayment popup with an empty close callback, so nothing follows its
            // closing.
            Valdezo.Scene.Title.RepaymentPopup repaymentPopup = DialogsManager.CreateDialog<Valdezo.Scene.Title.RepaymentPopup>("Prefab/Dialog/Dialogs/HomeDialog/RepaymentPopup");
            repaymentPopup.OpenPopup(() =>
            {
            });
        }

        //引継ぎ開始ボタン
        public void PressedDataTransfer()
        {
            Dbg.Info ("PressedDataTransfer");

			// 現在開催中メンテナンスの情報があればWebViewで表示
			if (!string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeUrl))
			{
				SimpleWebViewDialog simpleWebViewDialog = DialogsManager.CreateDialog<SimpleWebViewDialog>("Prefab/Dialog/Dialogs/SimpleWebViewDialog");
				simpleWebViewDialog.OpenDialog(DataManager.ResponseManageTitle.NoticeUrl);
				return;
			}

			tutorialScript_.tutorialFin (); // チュートリアルスクリプトのinactiveはコルーチンじゃないと消せなかったため、これを導入
			// The migration choice appears only after the maintenance check calls back.
			Singleton<ApiManager>.Instance.MaintenanceCheck(StartMigrationSequence);
        }

        /// <summary>
        /// Callbacks are passed in this order: open code entry, re-login without a code, rerun this
        /// sequence, and show the start-button finger hint. RejectButtonDelegate also re-enters
        /// here.
        /// </summary>
        private void StartMigrationSequence()
        {
            CommonUIManager.Instance_.Spinner_.Deactive();
            MigrationSelectDialog migrationSelectDialog = DialogsManager.CreateDialog<MigrationSelectDialog>(MigrationSelectDialog.DIALOG_PREFAB_PATH);
            migrationSelectDialog.SetUp(
                () => { OpenDataTransfer1stPopup(); },
                () => { ParrotReLogin(false); },
                () => { StartMigrationSequence(); },
                () => { tutorialScript_.fingerEffect(tutorialScript.fingerSituationType.PUSH_PRESTART, gameObject_[(int)childGameObjectsType.GameStart].transform); }
            );

            MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupOpen);
            migrationSelectDialog.OpenDialog(null, null);
        }

		private void OpenDataTransfer1stPopup()
		{
			// 初期化。　外部データ開始処理　引継ぎIDをクローズしているがアラートでない限りダイアログが返す値はない。
            if (dataTransfer1stPopUp_ == null)
            {
				// Reused afterwards, so later openings skip creation.
				dataTransfer1stPopUp_ = DialogsManager.CreateDialog<dataTransfer1stPopUp>("Prefab/Dialog/Dialogs/dataTransfer/dataTransfer1stPopup", dialogYard_.cachedGameObject);
            }
			MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupOpen);
			// Both gates are cleared so that a fresh opening accepts one apply tap.
			isApiCalling = false; //201/02/28
			isForceClose = false; //201/02/28

			dataTransfer1stPopUp_.SetAction(ApplyButtonDelegate, RejectButtonDelegate);
			// Apply stays disabled until InputCheck sees both fields filled.
			dataTransfer1stPopUp_.SetApplyButtonEnable(false);
			dataTransfer1stPopUp_.OpenDialog(DataTransfer1stPopupComplete);
		}

		private void DataTransfer1stPopupComplete()
		{
			// Depends on the path MoveParent/code/inputID and inputCode inside the popup prefab.
			GameObject inputCodeScene = dataTransfer1stPopUp_.transform
				.FindChild("MoveParent").gameObject.transform
				.FindChild("code").gameObject;
			UIInput inputID = inputCodeScene.transform.FindChild("inputID").GetComponent<UIInput>();
			UIInput inputCode = inputCodeScene.transform.FindChild("inputCode").GetComponent<UIInput>();

			EventDelegate.Add(inputID.onChange, this.InputCheck);
			EventDelegate.Add(inputCode.onChange, this.InputCheck);
		}

		private void InputCheck()
		{
			GameObject inputCodeScene = dataTransfer1stPopUp_.transform
				.FindChild("MoveParent").gameObject.transform
				.FindChild("code").gameObject;
			UIInput inputID = inputCodeScene.transform.FindChild("inputID").GetComponent<UIInput>();
			UIInput inputCode = inputCodeScene.transform.FindChild("inputCode").GetComponent<UIInput>();

			// Runs on every edit of either field. Example: an ID "abc" with an empty code disables
			// apply, and filling the code enables it. Every edit made while both fields are filled
			// also sends a "service_intro" log carrying the device id.
			if(inputID != null && inputCode != null &&
			   !string.IsNullOrEmpty(inputID.value) && !string.IsNullOrEmpty(inputCode.value)){
				dataTransfer1stPopUp_.SetApplyButtonEnable(true);

				Hashtable hashTable = new Hashtable ();
				hashTable ["device_id"] = DataManager.PlayerData.DeviceId;
				Singleton<LogManager>.Instance.SetLog ("service_intro", hashTable);
				Singleton<LogManager>.Instance.Send ();
			}else{
				dataTransfer1stPopUp_.SetApplyButtonEnable(false);
			}
		}

		private void ApplyButtonDelegate()
		{
			// Ignores taps while a request is in flight or a result popup has set isForceClose.
			if (isApiCalling == true || isForceClose == true) //201/02/28   一回しか押せない。
			{
				return;
			}
			// Set before any work, so a quick second tap returns at the check above.
			isApiCalling = true;

			GameObject inputCodeScene = dataTransfer1stPopUp_.transform
				.FindChild("MoveParent").gameObject.transform
				.FindChild("code").gameObject;
			UIInput inputID = inputCodeScene.transform.FindChild("inputID").GetComponent<UIInput>();
			UIInput inputCode = inputCodeScene.transform.FindChild("inputCode").GetComponent<UIInput>();

			MainSoundManager.Instance_.PlayStaticSE (SeConst.Ok);

            if (NativePlatformManager.Instance != null)
            {
                Dbg.Warning($"引き継ぎ処理開始 id: { inputID.value }, device_id: { NativePlatformManager.Instance.device_id }");
            }
            // Success re-logs in with isCode true; any error shows the InputNG result.
            Singleton<ApiManager>.Instance.ParrotMigrationSetting(inputID.value, inputCode.value,
				() =>
				{
					ParrotReLogin(true);
				},
				(onError) =>
				{
					OpenDataTransfer2ndPopup (requestType.InputNG);
				});
		}

		private void RejectButtonDelegate()
		{
			// Reject goes back to the migration select dialog.
			StartMigrationSequence();
		}

        private void ParrotReLogin(bool isCode)
        {
			// Re-registers with the stored user token. isCode passes through to decide which
			// completion dialog follows.
			RequestRegist request = new RequestRegist();
			request.UserToken = DataManager.PlayerData.UserToken;

			Singleton<ApiManager>.Instance.Reregist(request,
                () =>
                {
                    UserPreferenceDownload(isCode);
                }
            );
        }

		private void UserPreferenceDownload(bool isCode)
		{
			Singleton<ApiManager>.Instance.MigrationDownload(
				() =>
				{
					// MigrationFlag later selects the full download chain and the stone check. The
					// client id, hash, invite code and player token are copied from the regist
					// response before saving.
					Data.DataManager.UserPreference.MigrationFlag = true;
					Data.DataManager.UserPreference.ClientId = Data.DataManager.ResponseRegist.ClientId;
					Data.DataManager.UserPreference.Hash = Data.DataManager.ResponseRegist.Hash;
					Data.DataManager.UserPreference.InviteCode = Data.DataManager.ResponseRegist.InviteCode;
					Data.DataManager.PlayerData.InviteCode = Data.DataManager.ResponseRegist.InviteCode;
					DataManager.PlayerToken = Data.DataManager.ResponseRegist.PlayerToken;

					UserPreferenceUtility.Save(Data.DataManager.UserPreference);

					// Code entry shows the success result; the path without a code shows a
					// completion dialog whose setup starts the downloads.
					if (isCode)
					{
					   OpenDataTransfer2ndPopup(requestType.InputOK);
					}
					else
					{
						MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupOpen);
						CompleteGCMigrationDialog anyWayMigrationPopup = DialogsManager.CreateDialog<CompleteGCMigrationDialog>(CompleteGCMigrationDialog.DIALOG_PREFAB_PATH);
						anyWayMigrationPopup.SetUp(DownloadInitTimingFiles);
						anyWayMigrationPopup.OpenDialog(null, null);
					}
				});
		}

        public void OpenDataTransfer2ndPopup(requestType _rt)
        {
			// From here the apply button stays blocked until a failure result is closed or the
			// first popup reopens.
			isApiCalling = false; //20170228
			isForceClose = true; //20170228

			if (dataTransfer2ndPopUp_ == null)
			{
				MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupOpen);
				dataTransfer2ndPopUp_ = DialogsManager.CreateDialog<dataTransfer2ndPopUp>("Prefab/Dialog/Dialogs/dataTransfer/dataTransfer2ndPopup", dialogYard_.cachedGameObject);
		    }



			// InputOK also closes the first popup, and its close action starts the downloads.
			if(_rt == requestType.InputOK){
				MainSoundManager.Instance_.PlayStaticSE (SeConst.Ok);
				if (dataTransfer1stPopUp_ != null)
				{
					dataTransfer1stPopUp_.CloseDialog(null, null);
				}
					dataTransfer2ndPopUp_.setPopupNotice (Localization.Get("Migration_Success"));
					dataTransfer2ndPopUp_.SetCloseAction (MirgrationSucceededButtonDelegate);
			}
			else if (_rt == requestType.InputNG)
			{
				MainSoundManager.Instance_.PlayStaticSE (SeConst.Cancel);
					dataTransfer2ndPopUp_.setPopupNotice (Localization.Get("Migration_Error"));
					dataTransfer2ndPopUp_.SetCloseAction (MigrationFailedButtonDelegate);
			}
            else if (_rt == requestType.Expired)
            {
				MainSoundManager.Instance_.PlayStaticSE (SeConst.Cancel);
                dataTransfer2ndPopUp_.setPopupNotice (Localization.Get("Migration_Expired"));
                dataTransfer2ndPopUp_.SetCloseAction (MigrationFailedButtonDelegate);
            }

			dataTransfer2ndPopUp_.OpenDialog(() =>
				{
					//transfer 2ndpopupの背景をタップ出来ないように
					dataTransfer2ndPopUp_.GetComponent<UIPanel>().depth += 1;
				});
        }

		//成功
		public void MirgrationSucceededButtonDelegate()
		{
			MainSoundManager.Instance_.PlayStaticSE (SeConst.Ok);
			// A successful migration continues into the download chain.
			DownloadInitTimingFiles();
		}

		//失敗
		public void MigrationFailedButtonDelegate()
		{
			// Unblocks the apply button so the player can retry in the still-open first popup.
			isForceClose = false; //20170228
			MainSoundManager.Instance_.PlayStaticSE (SeConst.Cancel);

		}

		/// <summary>
		/// The shared entry point after policy agreement, a re-download or a migration.
		/// </summary>
		private void DownloadInitTimingFiles()
		{
			this.downloadGage.Initialize();
			//黒背景
			this.balackFade.SetActive(true);
			//ゲージ
			this.downloadGage.CachedUIWidget.cachedGameObject.SetActive(true);

			// Keeps the screen awake while the downloads run.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// Downloads group "3" with the gauge. On completion it hides the gauge and the fade
			// and registers the pre-title sound data. A migration or re-download then chains
			// groups "2" and "1"; otherwise control passes to the FirstDownload display.
			Singleton<AssetDownloadManager>.Instance.Download(
				() =>
				{
					//ゲージ
					this.downloadGage.CachedUIWidget.cachedGameObject.SetActive(false);
					//黒背景
					this.balackFade.SetActive(false);

					// チュートリアルの最初に使用するファイルのダウンロード完了
					SoundResourceDictionary.Instance_.AddPreTitleAcb();

					//引継ぎ
					if (Data.DataManager.UserPreference.MigrationFlag || Data.DataManager.UserPreference.ReDownloadFlag)
					{
						//引継BGM止める
						MainSoundManager.Instance_.StopStaticSE (SeConst.TitleBgm);
						// ダウンロード完了しているので、追加分のダウンロードを開始する
						DownloadBeforeTutorialTimingFiles();
					}
					else
					{
						GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.FirstDownload, Color.black, false);

					}
				},
				DownloadShow.Init,
				DownloadType.All,
				false, this.downloadGage, new string[] {
					"3"
				});
		}

		private void DownloadBeforeTutorialTimingFiles()
		{
			// Group "2" is shown full screen without the gauge and leads straight into group "1".
			Singleton<AssetDownloadManager>.Instance.Download(
				() =>
				{
					DownloadAfterTutorialTimingFiles();
				},
				DownloadShow.Full,
				DownloadType.All,
			false, null, new string[] {
					"2"
				});
		}

		private void DownloadAfterTutorialTimingFiles()
		{
			// After group "1" it marks the tutorial download done. On a migration it clears
			// MigrationFlag and raises TutorialState to at least TutorialFinishedAfter, then
			// checks stones before going to the title.
			Singleton<AssetDownloadManager>.Instance.Download(
				() =>
				{
					Data.DataManager.UserPreference.TutorialDownloadCompletedFlag = true;

					//引継ぎ設定処理 ※原則True
					if (Data.DataManager.UserPreference.MigrationFlag)
					{
						//引継フラグはOFF
						Data.DataManager.UserPreference.MigrationFlag = false;
						// サーバー側のステータスがチュートリアル完了済みになっていないユーザーの場合
						if (Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinishedAfter)
						{
							// ステータスを更新する
							Data.DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialFinishedAfter;
						}

						// 石が付与されているかもしれないので、API呼び出し
						Singleton<ApiManager>.Instance.PurchaseGetstone(GoTitleScene);
					}
					else
					{
                        //ここを通る場合は新規の場合なので遷移
						GoTitleScene();
					}

					// Runs right after those calls start, so the cleared flag and the new state
					// are saved before PurchaseGetstone finishes.
					UserPreferenceUtility.Save(Data.DataManager.UserPreference);
				},
				DownloadShow.Full,
				DownloadType.All,
				false, null, new string[] {
					"1"
				});
		}

		private void GoTitleScene()
		{
			// Goes through a coroutine so it can wait out an ongoing transition.
			StartCoroutine(CheckAndGoTitle());
		}

		private IEnumerator CheckAndGoTitle()
		{
            //遷移中だったら、遷移が終わるまで待つ
			if (GameManager.Instance_.IsTransition_)
			{
				// Polls once per frame so that a new fade does not start while one is running.
				do { yield return null; } while (GameManager.Instance_.IsTransition_);
			}

            //TitleTopディスプレイに移動する前に通信終了と引継BGM止める
			CommonUIManager.Instance_.Spinner_.Deactive();
			MainSoundManager.Instance_.StopStaticSE(SeConst.TitleBgm);

			// Stops the spinner and the title BGM first, so neither carries into TitleTop.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TitleTop, Color.black, true);
		}

		public static void Restart()
		{
			// Static, so callers can restart without an instance.
			isRestart = true;

			// A pending re-download or marathon reset clears the sound flag, so the next
			// ReActivate takes its first-time branch.
			if (DataManager.UserPreference.ReDownloadFlag ||
				DataManager.UserPreference.IsResetMarathon)
			{
				isSoundDictionaryCreated_ = false;
			}
			
            // Fades back into this same display, which reruns the whole activation sequence.
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PreTitleSceneDisplay, Color.black, false);
		}

		public static void SetRestart()
		{
			// Sets only the flag, without starting a transition.
			isRestart = true;
		}
	}
}
