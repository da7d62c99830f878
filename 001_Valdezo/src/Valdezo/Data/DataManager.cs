/*
 * Keeps the game's shared client state on one object that survives scene loads: player data,
 * master data, download lists, data handed from one screen to the next, and one stored object per
 * server response type. Each of these is reached through a static property that reads or writes
 * the field on Instance. Most getters create an empty object on first read and store it. A few
 * build a throwaway object without storing it, and some return the raw field, which stays null
 * until a caller assigns it. The object also runs a one-second game clock: once GameTime is
 * nonzero, Update advances it about once per second of frame time and counts down LP recovery.
 * OnApplicationPause records when the app left the foreground, and ResumeTimeCalc later uses that
 * moment to credit the LP recovered meanwhile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Network;
using Valdezo.Utility;

namespace Valdezo.Data
{
	/// <summary>
	/// Every static property below goes through Instance, so all of this state lives on the single
	/// Singleton&lt;DataManager&gt; object, and reading or writing a property from anywhere touches
	/// that one shared copy.
	/// </summary>
	public class DataManager : Singleton<DataManager>
	{
		/// <summary>
		/// インターバル１秒おき
		/// </summary>
		private const float Interval = 1f;

		/// <summary>
		/// 1秒のタイマー
		/// </summary>
		private float timer_;
		/// <summary>
		/// バックグラウンドになった実時間取得用
		/// </summary>
		private DateTime suspendSystemTime;
		/// <summary>
		/// 現在の時間（通信後自動補正）
		/// </summary>
		[SerializeField]
		[Header("現在の時間（通信後自動補正）")]
		private int gameTime_ ;
		/// <summary>
		/// 前回Resumeした時間(体力計算用)
		/// </summary>
		[Header("Resume時の体力回復時間")]
		[SerializeField]
		private int lastResumeTime_ ;

		
		/// <summary>
		/// 前回ホーム画面を表示した時間
		/// </summary>
		[Header("前回ホーム画面を表示した時間")]
		[SerializeField]
		private int dateStrade_;


		/// <summary>
		/// プレイヤートークン
		/// </summary>
		[Header("Player Token")]
		private string playerToken_ ;
		/// <summary>
		/// マスターデータハッシュ
		/// </summary>
		private List<MasterDataHash> masterDataHash_ ;
		/// <summary>
		/// プレイヤーデータ
		/// </summary>
		[Header("プレイヤーのデータ群")]
		[SerializeField]
		private PlayerData playerData_ ;
		/// <summary>
		/// マスターデータ
		/// </summary>
		[Header("マスターデータ群")]
		[SerializeField]
		private MasterData masterData_ ;
		/// <summary>
		/// 楽曲・譜面データ
		/// </summary>
		[Header("楽曲・譜面")]
		[SerializeField]
		private DownloadData musicData_ ;
		/// <summary>
		/// Here the SerializeField attribute sits above the doc comment, and it still applies to
		/// storyData_. Unlike musicData_, OnInitialize does not replace this field, so it keeps any
		/// serialized value until the StoryData setter runs or the StoryData getter finds it null.
		/// </summary>
		[SerializeField]
		/// <summary>
		/// ストーリーデータ
		/// </summary>
		[Header("ストーリー(Script)")]
		private DownloadData storyData_ ;

		/// <summary>
		/// その他アセットデータ
		/// </summary>
		[Header("アセット系")]
		[SerializeField]
		private DownloadData assetData_ ;

		/// <summary>
		/// InGame用のデータ
		/// </summary>
		[Header("インゲーム用")]
		[SerializeField]
		private InGamePrepareData inGamePrepareData_ ;

		/// <summary>
		/// リザルト画面用のデータ
		/// </summary>
		[Header("リザルト画面用")]
		[SerializeField]
		private InGameResultData inGameResultData_ ;

		/// <summary>
		/// ログインボーナス用データ
		/// </summary>
		[SerializeField]
		[Header("ログインボーナス用")]
		private LoginBonusPrepareData loginBonusPrepareData_ ;

		/// <summary>
		/// プロフィール用データ
		/// </summary>
		[SerializeField]
		[Header("プロフィール用")]
		private ProfilePrepareData profilePrepareData_ ;
		
		/// <summary>
		/// 各種設定関連用データ
		/// </summary>
		[SerializeField]
		[Header("各種設定関連用")]
		private SettingsBetweenDisplaysData settingsBetweenDisplaysData_ ;
		
		/// <summary>
		/// インゲームと各種設定関連用データ
		/// </summary>
		[Header("インゲームと各種設定関連用")]
		[SerializeField]
		private InGamePrepareData settingsBetweenInGamePrepareData_ ;

		/// <summary>
		/// 各種設定関連画面から前の画面の背景を表示する時に必要
		/// </summary>
		private int settingsBetweenBackgroundIdNumber ;

		/// <summary>
		/// チュートリアル用データ
		/// </summary>
		[SerializeField]
		[Header("チュートリアル")]
		private TutorialData tutorialData_ ;

		/// <summary>
		/// セーブデータ
		/// </summary>
		[SerializeField]
		[Header("セーブデータ")]
		private UserPreference userPreference_ ;

		/// <summary>
		/// ダウンロードファイルリスト
		/// </summary>
		[SerializeField]
		[Header("ダウンロードファイルリスト")]
		private DownloadList downloadList_ ;

		/// <summary>
		/// ダウンロードファイルリスト
		/// </summary>
		[SerializeField]
		[Header("ForAvatar用ダウンロードファイルリスト")]
		private DownloadList forAvatarDownloadList_ ;

		/// <summary>
		/// 課金中フラグ
		/// </summary>
		[SerializeField]
		[Header("課金中フラグ")]
		private bool underPurchasing_ ;

		/// <summary>
		/// As with storyData_, the attribute order has no effect. OnInitialize does replace this
		/// field with a new PrepareMusicVideoData, so any serialized value is discarded at
		/// initialization.
		/// </summary>
		[SerializeField]
		/// <summary>
		/// ミュージックビデオ用データ
		/// </summary>
		[Header("ミュージックビデオ準備画面関連データ")]
		private PrepareMusicVideoData prepareMusicVideoData_ ;

		/// <summary>
		/// 審査バージョンであることの判定用
		/// </summary>
		[Header("審査バージョンであることの判定用")]
		[SerializeField]
		private bool isReview_;
														  
		/// <summary>
		/// None of the fields from here on carry SerializeField, so Unity does not save them or
		/// show them in the inspector. Each one holds the object last assigned through its matching
		/// static property, or the default that the getter created.
		/// </summary>
		private StatusServer statusServer_;
		private Info info_ ;
		private ResponseRegist responseRegist_ ;
		private ResponseManageTitle responseManageTitle_ ;
		private ResponseGetPlayerToken responseGetPlayerToken_ ;
		private ResponseProfileGet responseProfileGet_ ;
		private ResponseProfileSetname responseProfileSetname_ ;
		private ResponseProfileSetbirthday responseProfileSetbirthday_ ;
		private ResponseProfileSetcomment responseProfileSetcomment_ ;
		private ResponseProfileOther responseProfileOther_ ;
		private ResponsePlayerGetstatus responsePlayerGetstatus_ ;
		private ResponsePlayerGetlp responsePlayerGetlp_ ;
		private ResponseHomeGethomeinfo responseHomeGethomeinfo_ ;
		private ResponseHomeGetfavoriteavatar responseHomeGetfavoriteavatar_ ;
		private ResponseHomeSetfavoriteavatar responseHomeSetfavoriteavatar_ ;
		private ResponseHomeLogin responseHomeLogin_ ;
		private ResponseHomeGetleadcard responseHomeGetleadcard_ ;
		private ResponseHomeSetleadcard responseHomeSetleadcard_ ;
		private ResponseCardList responseCardList_ ;
		private ResponseCardProtect responseCardProtect_ ;
		private ResponseCardUpgrade responseCardUpgrade_ ;
		private ResponseCardEvolve responseCardEvolve_ ;
		private ResponseCardSell responseCardSell_ ;
		private ResponseCostumeList responseCostumeList_ ;
		private ResponseCostumeProtect responseCostumeProtect_ ;
		private ResponseCostumeUpgrade responseCostumeUpgrade_ ;
		private ResponseCostumeLimitbreak responseCostumeLimitbreak_ ;
		private ResponseCostumeSell responseCostumeSell_ ;
		private ResponseAvatarList responseAvatarList_ ;
		private ResponseAvatarGetavatar responseAvatarGetavatar_ ;
		private ResponseAvatarSetcostume responseAvatarSetcostume_ ;
		private ResponseAvatarLevelup responseAvatarLevelup_ ;
		private ResponseAvatarInvite responseAvatarInvite_ ;
		private ResponseDeckList responseDeckList_ ;
		private ResponseDeckInfo responseDeckInfo_ ;
		private ResponseDeckUpdate responseDeckUpdate_ ;
		private ResponseDeckDelete responseDeckDelete_ ;
		private ResponseStageDailylist responseStageDailylist_ ;
		/// <summary>
		/// The getters for this field, responseStageContinue_ and responseStageClose_ return the
		/// raw value without creating a default, so callers see null until something assigns them.
		/// </summary>
		private ResponseStageEntry responseStageEntry_ ;
		private ResponseStageGuestlist responseStageGuestlist_ ;
		private ResponseStageContinue responseStageContinue_ ;
		private ResponseStageClose responseStageClose_ ;
		private ResponseGiftAlltab responseGiftAlltab_ ;
		private ResponseGiftTabpage responseGiftTabpage_ ;
		private ResponseGiftGetlist responseGiftGetlist_ ;
		private ResponseGiftAllhistory responseGiftAllhistory_ ;
		private ResponseGiftHistorypage responseGiftHistorypage_ ;
		private ResponseFriendTop responseFriendTop_ ;
		private ResponseFriendList responseFriendList_ ;
		private ResponseFriendRelease responseFriendRelease_ ;
		private ResponseFriendSearchid responseFriendSearchid_ ;
		private ResponseFriendSearchnickname responseFriendSearchnickname_ ;
		private ResponseFriendSendapply responseFriendSendapply_ ;
		private ResponseFriendSendapplylist responseFriendSendapplylist_ ;
		private ResponseFriendCancelapply responseFriendCancelapply_ ;
		private ResponseFriendRecvapplylist responseFriendRecvapplylist_ ;
		private ResponseFriendReplyapply responseFriendReplyapply_ ;
		private ResponseInviteGetstatus responseInviteGetstatus_ ;
		private ResponseInviteSendcode responseInviteSendcode_ ;
		private ResponseMessageFriendtop responseMessageFriendtop_ ;
		private ResponseMessageGetfriendmessage responseMessageGetfriendmessage_ ;
		private ResponseMessageSendfriendmessage responseMessageSendfriendmessage_ ;
		private ResponseGachaGetstatus responseGachaGetstatus_ ;
		private ResponseGachaLot responseGachaLot_ ;
		private ResponseShopList responseShopList_ ;
		private ResponseShopBuystoneregist responseShopBuystoneregist_ ;
		private ResponseShopLpfullrecovery responseShopLpfullrecovery_ ;
		private ResponseShopBuycardlimit responseShopBuycardlimit_ ;
		private ResponseShopBuycostumelimit responseShopBuycostumelimit_ ;
		private ResponseStoryNoticestory responseStoryNoticestory_ ;
		private ResponseStoryNoticeepisode responseStoryNoticeepisode_ ;
		/// <summary>
		/// The field name is shorter than its type, but the ResponseVoiceNoticecardlist property
		/// reads and writes this field.
		/// </summary>
		private ResponseVoiceNoticecardlist responseVoiceNoticecard_ ;
		private ResponseVoiceGetcardlist responseVoiceGetcardlist_ ;
		private ResponseVoiceNoticeavatarlist responseVoiceNoticeavatarlist_ ;
		private ResponseMissionOpen responseMissionOpen_ ;
		private ResponseMissionClear responseMissionClear_ ;
		private ResponseMissionReward responseMissionReward_ ;
		private ResponseMissionRewardList responseMissionRewardList_ ;
		private ResponseMissionList responseMissionList_ ;
		private ResponseMissionProgressList responseMissionProgressList_ ;
		/// <summary>
		/// The image-upload response is created empty on first read, like most of its neighbours.
		/// </summary>
		private ResponseImageUpload responseImageUpload_ ;
		/// <summary>
		/// 誕生日登録のレスポンス
		/// </summary>
		private ResponsePurchaseSetbirthday responsePurchaseSetbirthday_ ;
		/// <summary>
		/// 石入手のレスポンス
		/// </summary>
		private ResponsePurchaseGetstone responsePurchaseGetstone_;
		/// <summary>
		/// 課金確認のレスポンス
		/// </summary>
		private ResponsePurchaseCheckAlert responsePurchaseCheckAlert_;
		/// <summary>
		/// 課金月取得のレスポンス
		/// </summary>
		private ResponsePurchaseGetPurchaseMonth responsePurchaseGetPurchaseMonth_;
		/// <summary>
		/// 課金情報取得のレスポンス
		/// </summary>
		private ResponsePurchaseGetinfo resoponsePurchaseGetinfo_;
		/// <summary>
		/// The ranking, campaign, notice and migration responses all use the create-and-store
		/// getter pattern.
		/// </summary>
		private ResponseRankingGetrival responseRankingGetrival_ ;
		private ResponseRankingGettop responseRankingGettop_ ;
		private ResponseRankingGetpart responseRankingGetpart_ ;
		private ResponseRankingGetfriend responseRankingGetfriend_ ;
		private ResponseCampaignSendcode responseCampaignSendcode_ ;
		private ResponseCampaignGetcode responseCampaignGetcode_ ;
		private ResponseNoticeReceipt responseNoticeReceipt_ ;
		private ResponseNoticeBeginnerpopup responseNoticeBeginnerpopup_;
		private ResponseNoticeReviewPopup responseNoticeReviewPopup_;
		private ResponseMigrationUpload responseMigrationUpload_ ;
		private ResponseMigrationDownload responseMigrationDownload_ ;
		private ResponseMigrationCheck responseMigrationCheck_ ;
		private ResponseMigrationRelease responseMigrationRelease_ ;
		private ResponseEventGetopenevent responseEventGetopenevent_;
		private ResponseEventGeteventmusic responseEventGeteventmusic_ ;
		private ResponseEventGetrewardall responseEventGetrewardall_ ;
		private ResponseEventGeteventstory responseEventGeteventstory_ ;
		private ResponseEventGetrewardindex responseEventGetrewardindex_ ;
		private ResponseEventGeteventtop responseEventGeteventtop_ ;
		private ResponseEventrankingGeteventrival responseEventrankingGeteventrival_ ;
		private ResponseEventrankingGeteventtop responseEventrankingGeteventtop_ ;
		private ResponseEventrankingGeteventpart responseEventrankingGeteventpart_ ;
		private ResponseEventrankingGeteventfriend responseEventrankingGeteventfriend_ ;
		private ResponseEventrankingGetrewardrankingall responseEventrankingGetrewardrankingall_ ;
		private ResponseEventrankingGetrewardrankingindex responseEventrankingGetrewardrankingindex_ ;
		/// <summary>
		/// For these five ghost-event fields and responseEventGhostMatching_ and
		/// responseEventGhostRetry_, the getters return a new object without storing it while the
		/// field is null. The field therefore stays null until a setter runs.
		/// </summary>
		private ResponseEventGhostGeteventmusic responseEventGhostGeteventmusic_ ;
		private ResponseEventGhostGetrewardall responseEventGhostGetrewardall_ ;
		private ResponseEventGhostGeteventstory responseEventGhostGeteventstory_ ;
		private ResponseEventGhostGetrewardindex responseEventGhostGetrewardindex_ ;
		private ResponseEventGhostGeteventtop responseEventGhostGeteventtop_ ;
		/// <summary>
		/// The game-over response has a getter with no default, so reads return null until it is
		/// assigned.
		/// </summary>
		private ResponseEventGhostGameover responseEventGhostGameover_;
		private ResponseEventGhostrankingGeteventrival responseEventGhostrankingGeteventrival_ ;
		private ResponseEventGhostrankingGeteventtop responseEventGhostrankingGeteventtop_ ;
		private ResponseEventGhostrankingGeteventpart responseEventGhostrankingGeteventpart_ ;
		private ResponseEventGhostrankingGeteventfriend responseEventGhostrankingGeteventfriend_ ;
		private ResponseEventGhostrankingGetrewardrankingall responseEventGhostrankingGetrewardrankingall_ ;
		private ResponseEventGhostrankingGetrewardrankingindex responseEventGhostrankingGetrewardrankingindex_ ;
		/// <summary>
		/// The ghost result and upload responses also have getters with no default, so each stays
		/// null until it is assigned.
		/// </summary>
		private ResponseEventGhostResult responseEventGhostResult_;
		private ResponseEventGhostUpload responseEventGhostUpload_;
		/// <summary>
		/// マッチング
		/// </summary>
		private ResponseEventGhostMatching responseEventGhostMatching_;
		/// <summary>
		/// リトライ
		/// </summary>
		private ResponseEventGhostRetry responseEventGhostRetry_;

		#region ソウルイベント
		/// <summary>
		/// The soul-event responses, unlike the ghost-event ones above, are stored on first read,
		/// so later reads return the same object.
		/// </summary>
		private ResponseEventSoulGetrewardall responseEventSoulGetrewardall_ ;
		private ResponseEventSoulGeteventstory responseEventSoulGeteventstory_ ;
		private ResponseEventSoulGetrewardindex responseEventSoulGetrewardindex_ ;
		private ResponseEventSoulGeteventtop responseEventSoulGeteventtop_ ;
		private ResponseEventSoulEventmusiclist responseEventSoulEventmusiclist_ ;
		private ResponseEventSoulrankingGeteventrival responseEventSoulrankingGeteventrival_ ;
		private ResponseEventSoulrankingGeteventtop responseEventSoulrankingGeteventtop_ ;
		private ResponseEventSoulrankingGeteventpart responseEventSoulrankingGeteventpart_ ;
		private ResponseEventSoulrankingGeteventfriend responseEventSoulrankingGeteventfriend_ ;
		private ResponseEventSoulrankingGetrewardrankingall responseEventSoulrankingGetrewardrankingall_ ;
		private ResponseEventSoulrankingGetrewardrankingindex responseEventSoulrankingGetrewardrankingindex_ ;
		#endregion

		/// <summary>
		/// The music-video responses are created empty on first read and then kept.
		/// </summary>
		private ResponseMusicVideoTop responseMusicVideoTop_ ;
		private ResponseMusicVideoStart responseMusicVideoStart_ ;
		private ResponseMusicVideoEnd responseMusicVideoEnd_ ;
		/// <summary>
		/// チュートリアルステータス更新:現状はステータスを次に進める用
		/// </summary>
		private ResponseTutorialSetstatus responseTutorialSetstatus_;
		/// <summary>
		/// チュートリアルステータス取得
		/// </summary>
		private ResponseTutorialGetstatus responseTutorialGetstatus_;
		/// <summary>
		/// ガチャ石を増やす
		/// </summary>
		private ResponseTutorialGachalots responseTutorialGachalots_;
		/// <summary>
		/// チュートリアルの終了
		/// </summary>
		private ResponseTutorialClose responseTutorialClose_;
		/// <summary>
		/// ホームWEBページを開く
		/// </summary>
		private ResponseHomeWebpagestart responseHomeWebpagestart_;
		/// <summary>
		/// ホームWEBページを閉じる
		/// </summary>
		private ResponseHomeWebpageend responseHomeWebpageend_;
		
		/// <summary>
		/// The constructor is empty. The real setup happens in OnInitialize, which builds the data
		/// objects and starts the timer.
		/// </summary>
		public DataManager ()
		{
		}

		/// <summary>
		/// Unity calls this once per frame. It advances gameTime_ by one for each second of
		/// accumulated frame time and drives the LP recovery countdown on the same one-second beat.
		/// </summary>
		void Update()
		{
			//zeroであれば時間を刻まない
			if(gameTime_ == 0)
			{
				return;
			}

			// timer_ holds the real time left until the next one-second tick. It starts at
			// Interval from OnInitialize.
			timer_ -= Time.deltaTime;

			// Only one tick happens per frame. A long frame leaves timer_ negative, and the clock
			// catches up one second per following frame. For example, with timer_ at 0.5, a 3.2 s
			// frame gives -2.7 and one tick (timer_ becomes -1.7). The next two short frames each
			// tick again, which ends near 0.27 after three ticks in total.
			if(timer_<=0 )
			{
				gameTime_ += 1;
				// Adding one second, instead of resetting to one, keeps the overshoot so that
				// ticks do not drift. For example, timer_ 0.02 minus a 0.05 s frame gives -0.03,
				// and adding 1 gives 0.97.
				timer_ +=1; 

				//LPの自動回復がマスターデータの値になってる
				PlayerInfo playerInfo = playerData_.PlayerInfo ;
				// LpRecoveryLast counts the seconds until the next LP point. Zero means no
				// countdown is running, which is the state left once LP reaches LpMax, so full
				// players skip this block.
				if ( 0 < playerInfo.LpRecoveryLast ) 
				{
					playerInfo.LpRecoveryLast -= 1 ;
					if ( playerInfo.LpRecoveryLast == 0 ) 
					{
						// LP is added when the countdown reaches exactly zero. The countdown
						// restarts only while Lp is still below LpMax, so the tick that fills the
						// last point leaves LpRecoveryLast at zero and stops recovery.
						playerInfo.Lp += 1 ;
						if ( playerInfo.Lp < playerInfo.LpMax ) 
						{
							// The recovery interval comes from the Param text of the first
							// MasterConfig entry. int.Parse throws a FormatException if that text
							// is not an integer. For example, with Lp 8 of 10 and the countdown
							// reaching zero, Lp becomes 9 and the countdown restarts at the
							// configured interval.
							playerInfo.LpRecoveryLast = int.Parse ( MasterData . MasterConfig [ 0 ] . Param ) ;
						}
					}
				}
			}
		}

		/// <summary>
		/// Resume時の計算
		/// </summary>
		public void ResumeTimeCalc()
		{
			// With the clock unset, the method does nothing, and it also leaves suspendSystemTime
			// unchanged, so a later call still measures from the old pause moment.
			if(gameTime_ == 0)
			{
				return;
			}
			// The gap is taken in whole seconds: both times are reduced to seconds before
			// subtracting, so fractions are dropped. It reads the field through Instance, which is
			// this same singleton object.
			int suspendTicks = (int)((DateTime.Now.Ticks / TimeSpan.TicksPerSecond) - (Instance.suspendSystemTime.Ticks / TimeSpan.TicksPerSecond)) ;
			// The LP is only recalculated when the player is below the maximum. A full player
			// skips straight to the timestamp reset at the end.
			if ( PlayerData . PlayerInfo . LpMax > PlayerData . PlayerInfo . Lp )
			{
				// The interval uses the same config source as Update. A zero value would make the
				// divisions below throw a DivideByZeroException.
				int recoveryInterval = int.Parse ( MasterData . MasterConfig [ 0 ] . Param ) ;
				// This adds the seconds already spent in the current cycle (interval minus the
				// remaining countdown) to the suspended seconds. For example, with interval 300,
				// LpRecoveryLast 120 and a 700 s suspension, 300 - 120 + 700 = 880 seconds of
				// progress.
				int remainRecoveryTime = recoveryInterval - PlayerData . PlayerInfo.LpRecoveryLast + suspendTicks ;
				int recoveryCnt = 0 ;
				int recoveryLast = 0 ;
				// remainRecoveryTime is negative only when LpRecoveryLast exceeds recoveryInterval
				// plus suspendTicks. One such case is a device clock that now reads earlier than
				// the stored pause moment.
				if ( remainRecoveryTime >= 0 ) 
				{
					// This counts whole cycles completed. For 880 s at interval 300, the integer
					// division gives 2 points. The FloorToInt call receives an int that has
					// already been divided, so it changes nothing.
					recoveryCnt = Mathf.FloorToInt ( remainRecoveryTime / recoveryInterval ) ;
					// This step finds the seconds into the unfinished cycle, then turns them into
					// seconds remaining. For 880 % 300 = 280, the result is 300 - 280 = 20. An
					// exact multiple such as 300 gives remainder 0, and the countdown becomes the
					// full 300.
					recoveryLast = remainRecoveryTime % recoveryInterval ;
					recoveryLast = recoveryInterval - recoveryLast ;
				}
				else
				{
					// In C# the integer division truncates toward zero, and the branch then
					// subtracts one. For example, with LpRecoveryLast 120 and suspendTicks -200,
					// remain is -20, so -20 / 300 = 0, minus 1 gives -1, and Lp drops by one.
					recoveryCnt = Mathf.FloorToInt ( remainRecoveryTime / recoveryInterval ) - 1 ;
					// The C# remainder keeps the sign of the dividend: -20 % 300 is -20, and Abs
					// makes the countdown 20. An exact multiple such as -300 gives 0 here, which
					// the check below replaces.
					recoveryLast = Mathf.Abs(remainRecoveryTime % recoveryInterval ) ;
				}
				
				PlayerData . PlayerInfo . Lp += recoveryCnt ;
				PlayerData . PlayerInfo . LpRecoveryLast = recoveryLast ;
				// Clamping keeps Lp within 0 and LpMax. This matters when the credited count
				// overshoots the maximum or the negative branch pushes Lp below zero.
				PlayerData . PlayerInfo.Lp = Mathf . Clamp ( PlayerData . PlayerInfo . Lp, 0, PlayerData . PlayerInfo . LpMax ) ;
				// A full player gets a zero countdown, which matches the rule in Update that a
				// zero countdown means no recovery is running.
				if ( PlayerData . PlayerInfo . Lp >= PlayerData . PlayerInfo . LpMax )
				{
					PlayerData . PlayerInfo . LpRecoveryLast = 0 ;
				}
				else if ( PlayerData . PlayerInfo . LpRecoveryLast <= 0 )
				{
					// A countdown of zero or less while still below the maximum only comes from
					// the negative branch on an exact multiple. It is restarted at a full interval
					// so that Update keeps recovering.
					PlayerData . PlayerInfo . LpRecoveryLast = recoveryInterval ;
				}
	
			}
		   
			// Resetting the stored moment to now means a second call without a new pause credits
			// only the seconds since this call, not the same suspension twice.
			Instance.suspendSystemTime = DateTime.Now;
		}

		/// <summary>
		/// 現在のゲーム時間を取得（未補正なら端末時間）
		/// </summary>
		public DateTime GetGameTime()
		{
			// When the clock is unset, the method falls back to the device's local time. Otherwise
			// it passes the counted value to TimeUtility.GetUnixTimeToDateTime.
			if(gameTime_ == 0)
			{
				return DateTime.Now;
			}
			return TimeUtility.GetUnixTimeToDateTime ( gameTime_ ) ;
		}

		/// <summary>
		/// ゲーム時間を指定フォーマットの文字列で取得
		/// </summary>
		public string GetFormatStringFromGameTime(string format)
		{
			// With gameTime_ zero, the method formats the device time. Otherwise it formats the
			// counted time from GetGameTime. Both paths format through
			// TimeUtility.GetFormatStringFromDateTime.
			if(gameTime_ == 0)
			{
				return TimeUtility.GetFormatStringFromDateTime ( DateTime.Now, format ) ;
			}
			return TimeUtility.GetFormatStringFromDateTime ( GetGameTime(), format ) ;
		}

		/// <summary>
		/// Unity passes true when the app goes to the background and false when it returns. Only
		/// the pause is recorded here; the LP credit for the gap is applied when ResumeTimeCalc is
		/// called.
		/// </summary>
		void OnApplicationPause(bool pauseStatus)
		{
			if(pauseStatus)
			{
				suspendSystemTime = DateTime.Now;
			}
		}

		/// <summary>
		/// Setting a nonzero value starts both the clock and the LP countdown in Update. timer_ is
		/// not reset, so the first increment after a set can come in under a second. Setting zero
		/// stops the clock and makes GetGameTime return device time.
		/// </summary>
		public static int GameTime
		{
			get{ return Instance.gameTime_ ;}
			set{ Instance.gameTime_ = value ;}
		}

		/// <summary>
		/// This is a plain pass-through to dateStrade_ with no conversion or default beyond the
		/// int's zero.
		/// </summary>
		public static int DateStrade
		{
			get{ return Instance.dateStrade_ ;}
			set{ Instance.dateStrade_=value ;}
		}

		/// <summary>
		/// 前回resume時の時間
		/// </summary>
		public static int LastResumeTime
		{
			// This plain pass-through stores whatever int the caller gives. Neither the getter nor
			// the setter changes the value.
			get{ return Instance.lastResumeTime_ ;}
			set{ Instance.lastResumeTime_ = value ;}
		}

		/// <summary>
		/// The token has no default: the getter returns null until a value is set. Because the
		/// field carries no SerializeField, Unity does not save it with the object.
		/// </summary>
		public static string PlayerToken
		{
			get { return Instance.playerToken_;}
			set { Instance.playerToken_ = value ; }
		}
		public static List<MasterDataHash> MasterDataHash
		{
			// The null-coalescing assignment stores the new empty list, so later reads return the
			// same list. Setting null makes the next read create a fresh empty list.
			get { return Instance.masterDataHash_ ?? ( Instance.masterDataHash_ = new List<MasterDataHash>());}
			set { Instance.masterDataHash_ = value ; }
		}
		public static MasterData MasterData
		{
			// Update and ResumeTimeCalc both read the recovery interval from MasterConfig on this
			// object, so replacing it changes the LP timing from the next tick.
			get { return Instance.masterData_ ?? ( Instance.masterData_ = new MasterData());}
			set { Instance.masterData_ = value ; }
		}
		public static PlayerData PlayerData
		{
			// The LP fields on this object are changed every second by Update, through
			// playerData_, and on resume by ResumeTimeCalc, through this property. Values written
			// here by other code can be overwritten on the next tick.
			get { return Instance.playerData_ ?? ( Instance.playerData_ = new PlayerData());}
			set { Instance.playerData_ = value ; }
		}
		/// <summary>
		/// 楽曲・譜面データ
		/// </summary>
		public static DownloadData MusicData
		{
			// The cast makes the null argument bind to the constructor parameter of type
			// Dictionary<object, object>. The result is stored, so later reads share it.
			get { return Instance.musicData_ ?? ( Instance.musicData_= new DownloadData((Dictionary<object, object>)null));}
			set { Instance.musicData_ = value ; }
		}
		public static DownloadData StoryData
		{
			// This getter is created the same way as MusicData. OnInitialize does not build it, so
			// the first read here makes it unless a serialized value exists.
			get { return Instance.storyData_ ?? ( Instance.storyData_= new DownloadData((Dictionary<object, object>)null));}
			set { Instance.storyData_ = value ; }
		}

		public static DownloadData AssetData
		{
			// This getter follows the same pattern and is also not built in OnInitialize.
			get { return Instance.assetData_ ?? ( Instance.assetData_= new DownloadData((Dictionary<object, object>)null));}
			set { Instance.assetData_ = value ; }
		}
		public static InGamePrepareData InGamePrepareData
		{
			// OnInitialize replaces this object, so data set here before initialization is lost.
			get { return Instance.inGamePrepareData_ ?? ( Instance.inGamePrepareData_= new InGamePrepareData());}
			set { Instance.inGamePrepareData_ = value ; }
		}

		public static InGameResultData InGameResultData
		{
			// The result data is lazily created and kept; OnInitialize also replaces it with a
			// fresh one.
			get { return Instance.inGameResultData_ ?? ( Instance.inGameResultData_= new InGameResultData());}
			set { Instance.inGameResultData_ = value ; }
		}

		public static LoginBonusPrepareData LoginBonusPrepareData
		{
			// The login bonus data is created on first read if null, and OnInitialize replaces it.
			get { return Instance.loginBonusPrepareData_ ?? ( Instance.loginBonusPrepareData_= new LoginBonusPrepareData());}
			set { Instance.loginBonusPrepareData_ = value ; }
		}

		public static ProfilePrepareData ProfilePrepareData
		{
			// The profile data is created on first read if null, and OnInitialize replaces it.
			get { return Instance.profilePrepareData_ ?? ( Instance.profilePrepareData_= new ProfilePrepareData());}
			set { Instance.profilePrepareData_ = value ; }
		}
		
		public static TutorialData TutorialData
		{
			// OnInitialize leaves tutorialData_ alone, so any serialized or previously set value
			// survives initialization.
			get { return Instance.tutorialData_ ?? ( Instance.tutorialData_= new TutorialData());}
			set { Instance.tutorialData_ = value ; }
		}

		public static SettingsBetweenDisplaysData SettingsBetweenDisplaysData
		{
			// This object is created on first read if null and is replaced in OnInitialize.
			get { return Instance.settingsBetweenDisplaysData_ ?? ( Instance.settingsBetweenDisplaysData_= new SettingsBetweenDisplaysData());}
			set { Instance.settingsBetweenDisplaysData_ = value ; }
		}

		public static InGamePrepareData SettingsBetweenInGamePrepareData
		{
			// This property has the same type as InGamePrepareData but a separate field and
			// object, so changes to one do not show in the other.
			get { return Instance.settingsBetweenInGamePrepareData_ ?? ( Instance.settingsBetweenInGamePrepareData_= new InGamePrepareData());}
			set { Instance.settingsBetweenInGamePrepareData_ = value ; }
		}
		
		public static int SettingsBetweenBackgroundIdNumber
		{
			// The background id is a plain int. It reads zero until something sets it.
			get { return Instance.settingsBetweenBackgroundIdNumber ;}
			set { Instance.settingsBetweenBackgroundIdNumber = value ; }
		}

		/// <summary>
		/// セーブデータ
		/// </summary>
		public static UserPreference UserPreference
		{
			// userPreference_ is not touched by OnInitialize, so a serialized value is kept.
			// Otherwise the first read creates an empty one.
			get { return Instance.userPreference_ ?? ( Instance.userPreference_= new UserPreference());}
			set { Instance.userPreference_ = value ; }
		}

		/// <summary>
		/// downloadListアクセス用
		/// </summary>
		public static DownloadList DownloadList
		{
			// DownloadList and ForAvatarDownloadList are two separate objects of the same type,
			// each created on its own first read.
			get { return Instance.downloadList_ ?? ( Instance.downloadList_= new DownloadList());}
			set { Instance.downloadList_ = value ; }
		}
		
		/// <summary>
		/// forAvatarDownloadList
		/// </summary>
		public static DownloadList ForAvatarDownloadList
		{
			// This list is independent of DownloadList. Filling one does not affect the other.
			get { return Instance.forAvatarDownloadList_ ?? ( Instance.forAvatarDownloadList_= new DownloadList());}
			set { Instance.forAvatarDownloadList_ = value ; }
		}

		/// <summary>
		/// 課金中フラグ
		/// </summary>
		public static bool UnderPurchasing
		{
			// The flag is a plain bool that starts false. Nothing in this class sets or clears it.
			get{ return Instance.underPurchasing_ ;}
			set{ Instance.underPurchasing_ = value ;}
		}

		/// <summary>
		/// プレビュミュージックデータ
		/// </summary>
		public static PrepareMusicVideoData PrepareMusicVideoData
		{
			// This getter creates and stores the data if null. OnInitialize also replaces it with
			// a new object.
			get { return Instance.prepareMusicVideoData_ ?? ( Instance.prepareMusicVideoData_ = new PrepareMusicVideoData());}
			set { Instance.prepareMusicVideoData_ = value ; }
		}
		
		/// <summary>
		/// 審査バージョンであることの判定フラグ
		/// </summary>
		public static bool IsReview
		{
			// This review flag is a plain serialized bool. Its value comes from the inspector or
			// from a setter call.
			get{ return Instance.isReview_ ;}
			set{ Instance.isReview_ = value ;}
		}

		public static StatusServer StatusServer
		{
			// StatusServer uses the same Dictionary<object, object> cast on null as the download
			// data and stores the created object.
			get { return Instance.statusServer_ ?? (Instance.statusServer_ = new StatusServer((Dictionary<object, object>)null));}
			set { Instance.statusServer_ = value ; }
		}
		public static Info Info
		{ 
			// Info and the response getters that follow build a default by passing null to the
			// constructor, then store it so later reads share the object.
			get { return Instance.info_ ?? ( Instance.info_ = new Info ( null ) );}
			set { Instance.info_ = value ; }
		}
		public static ResponseRegist ResponseRegist
		{ 
			// From here, most response getters create a default from null on first read and keep
			// it, and setters replace the stored object outright.
			get { return Instance.responseRegist_ ?? ( Instance.responseRegist_ = new ResponseRegist ( null ) );}
			set { Instance.responseRegist_ = value ; }
		}
		public static ResponseManageTitle ResponseManageTitle
		{ 
			get { return Instance.responseManageTitle_ ?? ( Instance.responseManageTitle_ = new ResponseManageTitle ( null ) );}
			set { Instance.responseManageTitle_ = value ; }
		}
		public static ResponseGetPlayerToken ResponseGetPlayerToken
		{ 
			get { return Instance.responseGetPlayerToken_ ?? ( Instance.responseGetPlayerToken_ = new ResponseGetPlayerToken ( null ) );}
			set { Instance.responseGetPlayerToken_ = value ; }
		}
		public static ResponseProfileGet ResponseProfileGet
		{ 
			get { return Instance.responseProfileGet_ ?? ( Instance.responseProfileGet_ = new ResponseProfileGet ( null ) );}
			set { Instance.responseProfileGet_ = value ; }
		}
		public static ResponseProfileSetname ResponseProfileSetname
		{ 
			get { return Instance.responseProfileSetname_ ?? ( Instance.responseProfileSetname_ = new ResponseProfileSetname ( null ) );}
			set { Instance.responseProfileSetname_ = value ; }
		}
		public static ResponseProfileSetbirthday ResponseProfileSetbirthday
		{ 
			get { return Instance.responseProfileSetbirthday_ ?? ( Instance.responseProfileSetbirthday_ = new ResponseProfileSetbirthday ( null ) );}
			set { Instance.responseProfileSetbirthday_ = value ; }
		}
		public static ResponseProfileSetcomment ResponseProfileSetcomment
		{ 
			get { return Instance.responseProfileSetcomment_ ?? ( Instance.responseProfileSetcomment_ = new ResponseProfileSetcomment ( null ) );}
			set { Instance.responseProfileSetcomment_ = value ; }
		}
		public static ResponseProfileOther ResponseProfileOther
		{ 
			get { return Instance.responseProfileOther_ ?? ( Instance.responseProfileOther_ = new ResponseProfileOther ( null ) );}
			set { Instance.responseProfileOther_ = value ; }
		}
		public static ResponsePlayerGetstatus ResponsePlayerGetstatus
		{ 
			get { return Instance.responsePlayerGetstatus_ ?? ( Instance.responsePlayerGetstatus_ = new ResponsePlayerGetstatus ( null ) );}
			set { Instance.responsePlayerGetstatus_ = value ; }
		}
		public static ResponsePlayerGetlp ResponsePlayerGetlp
		{ 
			get { return Instance.responsePlayerGetlp_ ?? ( Instance.responsePlayerGetlp_ = new ResponsePlayerGetlp ( null ) );}
			set { Instance.responsePlayerGetlp_ = value ; }
		}
		public static ResponseHomeGethomeinfo ResponseHomeGethomeinfo
		{ 
			get { return Instance.responseHomeGethomeinfo_ ?? ( Instance.responseHomeGethomeinfo_ = new ResponseHomeGethomeinfo ( null ) );}
			set { Instance.responseHomeGethomeinfo_ = value ; }
		}
		public static ResponseHomeGetfavoriteavatar ResponseHomeGetfavoriteavatar
		{ 
			get { return Instance.responseHomeGetfavoriteavatar_ ?? ( Instance.responseHomeGetfavoriteavatar_ = new ResponseHomeGetfavoriteavatar ( null ) );}
			set { Instance.responseHomeGetfavoriteavatar_ = value ; }
		}
		public static ResponseHomeSetfavoriteavatar ResponseHomeSetfavoriteavatar
		{ 
			get { return Instance.responseHomeSetfavoriteavatar_ ?? ( Instance.responseHomeSetfavoriteavatar_ = new ResponseHomeSetfavoriteavatar ( null ) );}
			set { Instance.responseHomeSetfavoriteavatar_ = value ; }
		}
		public static ResponseHomeLogin ResponseHomeLogin
		{ 
			get { return Instance.responseHomeLogin_ ?? ( Instance.responseHomeLogin_ = new ResponseHomeLogin ( null ) );}
			set { Instance.responseHomeLogin_ = value ; }
		}
		public static ResponseHomeGetleadcard ResponseHomeGetleadcard
		{ 
			get { return Instance.responseHomeGetleadcard_ ?? ( Instance.responseHomeGetleadcard_ = new ResponseHomeGetleadcard ( null ) );}
			set { Instance.responseHomeGetleadcard_ = value ; }
		}
		public static ResponseHomeSetleadcard ResponseHomeSetleadcard
		{ 
			get { return Instance.responseHomeSetleadcard_ ?? ( Instance.responseHomeSetleadcard_ = new ResponseHomeSetleadcard ( null ) );}
			set { Instance.responseHomeSetleadcard_ = value ; }
		}
		/// <summary>
		/// The web-page start and end responses are declared at the end of the field list, but they
		/// use the same create-and-store getter.
		/// </summary>
		public static ResponseHomeWebpagestart ResponseHomeWebpagestart
		{ 
			get { return Instance.responseHomeWebpagestart_ ?? ( Instance.responseHomeWebpagestart_ = new ResponseHomeWebpagestart ( null ) );}
			set { Instance.responseHomeWebpagestart_ = value ; }
		}
		public static ResponseHomeWebpageend ResponseHomeWebpageend
		{ 
			get { return Instance.responseHomeWebpageend_ ?? ( Instance.responseHomeWebpageend_ = new ResponseHomeWebpageend ( null ) );}
			set { Instance.responseHomeWebpageend_ = value ; }
		}
		public static ResponseCardList ResponseCardList
		{ 
			get { return Instance.responseCardList_ ?? ( Instance.responseCardList_ = new ResponseCardList ( null ) );}
			set { Instance.responseCardList_ = value ; }
		}
		public static ResponseCardProtect ResponseCardProtect
		{ 
			get { return Instance.responseCardProtect_ ?? ( Instance.responseCardProtect_ = new ResponseCardProtect ( null ) );}
			set { Instance.responseCardProtect_ = value ; }
		}
		public static ResponseCardUpgrade ResponseCardUpgrade
		{ 
			get { return Instance.responseCardUpgrade_ ?? ( Instance.responseCardUpgrade_ = new ResponseCardUpgrade ( null ) );}
			set { Instance.responseCardUpgrade_ = value ; }
		}
		public static ResponseCardEvolve ResponseCardEvolve
		{ 
			get { return Instance.responseCardEvolve_ ?? ( Instance.responseCardEvolve_ = new ResponseCardEvolve ( null ) );}
			set { Instance.responseCardEvolve_ = value ; }
		}
		public static ResponseCardSell ResponseCardSell
		{ 
			get { return Instance.responseCardSell_ ?? ( Instance.responseCardSell_ = new ResponseCardSell ( null ) );}
			set { Instance.responseCardSell_ = value ; }
		}
		public static ResponseCostumeList ResponseCostumeList
		{ 
			get { return Instance.responseCostumeList_ ?? ( Instance.responseCostumeList_ = new ResponseCostumeList ( null ) );}
			set { Instance.responseCostumeList_ = value ; }
		}
		public static ResponseCostumeProtect ResponseCostumeProtect
		{ 
			get { return Instance.responseCostumeProtect_ ?? ( Instance.responseCostumeProtect_ = new ResponseCostumeProtect ( null ) );}
			set { Instance.responseCostumeProtect_ = value ; }
		}
		public static ResponseCostumeUpgrade ResponseCostumeUpgrade
		{ 
			get { return Instance.responseCostumeUpgrade_ ?? ( Instance.responseCostumeUpgrade_ = new ResponseCostumeUpgrade ( null ) );}
			set { Instance.responseCostumeUpgrade_ = value ; }
		}
		public static ResponseCostumeLimitbreak ResponseCostumeLimitbreak
		{ 
			get { return Instance.responseCostumeLimitbreak_ ?? ( Instance.responseCostumeLimitbreak_ = new ResponseCostumeLimitbreak ( null ) );}
			set { Instance.responseCostumeLimitbreak_ = value ; }
		}
		public static ResponseCostumeSell ResponseCostumeSell
		{ 
			get { return Instance.responseCostumeSell_ ?? ( Instance.responseCostumeSell_ = new ResponseCostumeSell ( null ) );}
			set { Instance.responseCostumeSell_ = value ; }
		}
		public static ResponseAvatarList ResponseAvatarList
		{ 
			get { return Instance.responseAvatarList_ ?? ( Instance.responseAvatarList_ = new ResponseAvatarList ( null ) );}
			set { Instance.responseAvatarList_ = value ; }
		}
		public static ResponseAvatarGetavatar ResponseAvatarGetavatar
		{ 
			get { return Instance.responseAvatarGetavatar_ ?? ( Instance.responseAvatarGetavatar_ = new ResponseAvatarGetavatar ( null ) );}
			set { Instance.responseAvatarGetavatar_ = value ; }
		}
		public static ResponseAvatarSetcostume ResponseAvatarSetcostume
		{ 
			get { return Instance.responseAvatarSetcostume_ ?? ( Instance.responseAvatarSetcostume_ = new ResponseAvatarSetcostume ( null ) );}
			set { Instance.responseAvatarSetcostume_ = value ; }
		}
		public static ResponseAvatarLevelup ResponseAvatarLevelup
		{ 
			get { return Instance.responseAvatarLevelup_ ?? ( Instance.responseAvatarLevelup_ = new ResponseAvatarLevelup ( null ) );}
			set { Instance.responseAvatarLevelup_ = value ; }
		}
		public static ResponseAvatarInvite ResponseAvatarInvite
		{ 
			get { return Instance.responseAvatarInvite_ ?? ( Instance.responseAvatarInvite_ = new ResponseAvatarInvite ( null ) );}
			set { Instance.responseAvatarInvite_ = value ; }
		}
		public static ResponseDeckList ResponseDeckList
		{ 
			get { return Instance.responseDeckList_ ?? ( Instance.responseDeckList_ = new ResponseDeckList ( null ) );}
			set { Instance.responseDeckList_ = value ; }
		}
		public static ResponseDeckInfo ResponseDeckInfo
		{ 
			get { return Instance.responseDeckInfo_ ?? ( Instance.responseDeckInfo_ = new ResponseDeckInfo ( null ) );}
			set { Instance.responseDeckInfo_ = value ; }
		}
		public static ResponseDeckUpdate ResponseDeckUpdate
		{ 
			get { return Instance.responseDeckUpdate_ ?? ( Instance.responseDeckUpdate_ = new ResponseDeckUpdate ( null ) );}
			set { Instance.responseDeckUpdate_ = value ; }
		}
		public static ResponseDeckDelete ResponseDeckDelete
		{ 
			get { return Instance.responseDeckDelete_ ?? ( Instance.responseDeckDelete_ = new ResponseDeckDelete ( null ) );}
			set { Instance.responseDeckDelete_ = value ; }
		}
		public static ResponseStageDailylist ResponseStageDailylist
		{ 
			get { return Instance.responseStageDailylist_ ?? ( Instance.responseStageDailylist_ = new ResponseStageDailylist ( null ) );}
			set { Instance.responseStageDailylist_ = value ; }
		}
		/// <summary>
		/// ステージのゲストリスト
		/// </summary>
		public static ResponseStageGuestlist ResponseStageGuestlist
		{ 
			get { return Instance.responseStageGuestlist_ ?? ( Instance.responseStageGuestlist_ = new ResponseStageGuestlist ( null ) );}
			set { Instance.responseStageGuestlist_ = value ; }
		}
		/// <summary>
		/// ステージ開始
		/// </summary>
		public static ResponseStageEntry ResponseStageEntry
		{ 
			// There is no default here: the getter returns null until a stage entry response is
			// assigned, so callers must check before use.
			get { return Instance.responseStageEntry_ ;}
			set { Instance.responseStageEntry_ = value ; }
		}
		/// <summary>
		/// ステージのコンテニュー
		/// </summary>
		public static ResponseStageContinue ResponseStageContinue
		{
			// This getter also has no default and returns null until a continue response is set.
			get{return Instance.responseStageContinue_;}
			set {Instance.responseStageContinue_ = value;}
		}
		public static ResponseStageClose ResponseStageClose
		{ 
			// This getter has no default either and returns null until a close response is
			// assigned.
			get { return Instance.responseStageClose_ ;}
			set { Instance.responseStageClose_ = value ; }
		}
		public static ResponseGiftAlltab ResponseGiftAlltab
		{ 
			// The gift responses each create and store an empty object on first read.
			get { return Instance.responseGiftAlltab_ ?? ( Instance.responseGiftAlltab_ = new ResponseGiftAlltab ( null ) );}
			set { Instance.responseGiftAlltab_ = value ; }
		}
		public static ResponseGiftTabpage ResponseGiftTabpage
		{ 
			get { return Instance.responseGiftTabpage_ ?? ( Instance.responseGiftTabpage_ = new ResponseGiftTabpage ( null ) );}
			set { Instance.responseGiftTabpage_ = value ; }
		}
		public static ResponseGiftGetlist ResponseGiftGetlist
		{ 
			get { return Instance.responseGiftGetlist_ ?? ( Instance.responseGiftGetlist_ = new ResponseGiftGetlist ( null ) );}
			set { Instance.responseGiftGetlist_ = value ; }
		}
		public static ResponseGiftAllhistory ResponseGiftAllhistory
		{ 
			get { return Instance.responseGiftAllhistory_ ?? ( Instance.responseGiftAllhistory_ = new ResponseGiftAllhistory ( null ) );}
			set { Instance.responseGiftAllhistory_ = value ; }
		}
		public static ResponseGiftHistorypage ResponseGiftHistorypage
		{ 
			get { return Instance.responseGiftHistorypage_ ?? ( Instance.responseGiftHistorypage_ = new ResponseGiftHistorypage ( null ) );}
			set { Instance.responseGiftHistorypage_ = value ; }
		}
		public static ResponseFriendTop ResponseFriendTop
		{ 
			// The friend responses follow the create-and-store pattern, so a read never returns
			// null unless null was just assigned and not yet re-read.
			get { return Instance.responseFriendTop_ ?? ( Instance.responseFriendTop_ = new ResponseFriendTop ( null ) );}
			set { Instance.responseFriendTop_ = value ; }
		}
		public static ResponseFriendList ResponseFriendList
		{ 
			get { return Instance.responseFriendList_ ?? ( Instance.responseFriendList_ = new ResponseFriendList ( null ) );}
			set { Instance.responseFriendList_ = value ; }
		}
		public static ResponseFriendRelease ResponseFriendRelease
		{ 
			get { return Instance.responseFriendRelease_ ?? ( Instance.responseFriendRelease_ = new ResponseFriendRelease ( null ) );}
			set { Instance.responseFriendRelease_ = value ; }
		}
		public static ResponseFriendSearchid ResponseFriendSearchid
		{ 
			get { return Instance.responseFriendSearchid_ ?? ( Instance.responseFriendSearchid_ = new ResponseFriendSearchid ( null ) );}
			set { Instance.responseFriendSearchid_ = value ; }
		}
		public static ResponseFriendSearchnickname ResponseFriendSearchnickname
		{ 
			get { return Instance.responseFriendSearchnickname_ ?? ( Instance.responseFriendSearchnickname_ = new ResponseFriendSearchnickname ( null ) );}
			set { Instance.responseFriendSearchnickname_ = value ; }
		}
		public static ResponseFriendSendapply ResponseFriendSendapply
		{ 
			get { return Instance.responseFriendSendapply_ ?? ( Instance.responseFriendSendapply_ = new ResponseFriendSendapply ( null ) );}
			set { Instance.responseFriendSendapply_ = value ; }
		}
		public static ResponseFriendSendapplylist ResponseFriendSendapplylist
		{ 
			get { return Instance.responseFriendSendapplylist_ ?? ( Instance.responseFriendSendapplylist_ = new ResponseFriendSendapplylist ( null ) );}
			set { Instance.responseFriendSendapplylist_ = value ; }
		}
		public static ResponseFriendCancelapply ResponseFriendCancelapply
		{ 
			get { return Instance.responseFriendCancelapply_ ?? ( Instance.responseFriendCancelapply_ = new ResponseFriendCancelapply ( null ) );}
			set { Instance.responseFriendCancelapply_ = value ; }
		}
		public static ResponseFriendRecvapplylist ResponseFriendRecvapplylist
		{ 
			get { return Instance.responseFriendRecvapplylist_ ?? ( Instance.responseFriendRecvapplylist_ = new ResponseFriendRecvapplylist ( null ) );}
			set { Instance.responseFriendRecvapplylist_ = value ; }
		}
		public static ResponseFriendReplyapply ResponseFriendReplyapply
		{ 
			get { return Instance.responseFriendReplyapply_ ?? ( Instance.responseFriendReplyapply_ = new ResponseFriendReplyapply ( null ) );}
			set { Instance.responseFriendReplyapply_ = value ; }
		}
		public static ResponseInviteGetstatus ResponseInviteGetstatus
		{ 
			get { return Instance.responseInviteGetstatus_ ?? ( Instance.responseInviteGetstatus_ = new ResponseInviteGetstatus ( null ) );}
			set { Instance.responseInviteGetstatus_ = value ; }
		}
		public static ResponseInviteSendcode ResponseInviteSendcode
		{ 
			get { return Instance.responseInviteSendcode_ ?? ( Instance.responseInviteSendcode_ = new ResponseInviteSendcode ( null ) );}
			set { Instance.responseInviteSendcode_ = value ; }
		}
		public static ResponseMessageFriendtop ResponseMessageFriendtop
		{ 
			get { return Instance.responseMessageFriendtop_ ?? ( Instance.responseMessageFriendtop_ = new ResponseMessageFriendtop ( null ) );}
			set { Instance.responseMessageFriendtop_ = value ; }
		}
		public static ResponseMessageGetfriendmessage ResponseMessageGetfriendmessage
		{ 
			get { return Instance.responseMessageGetfriendmessage_ ?? ( Instance.responseMessageGetfriendmessage_ = new ResponseMessageGetfriendmessage ( null ) );}
			set { Instance.responseMessageGetfriendmessage_ = value ; }
		}
		public static ResponseMessageSendfriendmessage ResponseMessageSendfriendmessage
		{ 
			get { return Instance.responseMessageSendfriendmessage_ ?? ( Instance.responseMessageSendfriendmessage_ = new ResponseMessageSendfriendmessage ( null ) );}
			set { Instance.responseMessageSendfriendmessage_ = value ; }
		}
		public static ResponseGachaGetstatus ResponseGachaGetstatus
		{ 
			get { return Instance.responseGachaGetstatus_ ?? ( Instance.responseGachaGetstatus_ = new ResponseGachaGetstatus ( null ) );}
			set { Instance.responseGachaGetstatus_ = value ; }
		}
		public static ResponseGachaLot ResponseGachaLot
		{ 
			get { return Instance.responseGachaLot_ ?? ( Instance.responseGachaLot_ = new ResponseGachaLot ( null ) );}
			set { Instance.responseGachaLot_ = value ; }
		}
		public static ResponseShopList ResponseShopList
		{ 
			get { return Instance.responseShopList_ ?? ( Instance.responseShopList_ = new ResponseShopList ( null ) );}
			set { Instance.responseShopList_ = value ; }
		}
		public static ResponseShopBuystoneregist ResponseShopBuystoneregist
		{ 
			get { return Instance.responseShopBuystoneregist_ ?? ( Instance.responseShopBuystoneregist_ = new ResponseShopBuystoneregist ( null ) );}
			set { Instance.responseShopBuystoneregist_ = value ; }
		}
		public static ResponseShopLpfullrecovery ResponseShopLpfullrecovery
		{ 
			get { return Instance.responseShopLpfullrecovery_ ?? ( Instance.responseShopLpfullrecovery_ = new ResponseShopLpfullrecovery ( null ) );}
			set { Instance.responseShopLpfullrecovery_ = value ; }
		}
		public static ResponseShopBuycardlimit ResponseShopBuycardlimit
		{ 
			get { return Instance.responseShopBuycardlimit_ ?? ( Instance.responseShopBuycardlimit_ = new ResponseShopBuycardlimit ( null ) );}
			set { Instance.responseShopBuycardlimit_ = value ; }
		}
		public static ResponseShopBuycostumelimit ResponseShopBuycostumelimit
		{ 
			get { return Instance.responseShopBuycostumelimit_ ?? ( Instance.responseShopBuycostumelimit_ = new ResponseShopBuycostumelimit ( null ) );}
			set { Instance.responseShopBuycostumelimit_ = value ; }
		}
		public static ResponseStoryNoticestory ResponseStoryNoticestory
		{ 
			get { return Instance.responseStoryNoticestory_ ?? ( Instance.responseStoryNoticestory_ = new ResponseStoryNoticestory ( null ) );}
			set { Instance.responseStoryNoticestory_ = value ; }
		}
		public static ResponseStoryNoticeepisode ResponseStoryNoticeepisode
		{ 
			get { return Instance.responseStoryNoticeepisode_ ?? ( Instance.responseStoryNoticeepisode_ = new ResponseStoryNoticeepisode ( null ) );}
			set { Instance.responseStoryNoticeepisode_ = value ; }
		}
		public static ResponseRankingGetrival ResponseRankingGetrival
		{ 
			get { return Instance.responseRankingGetrival_ ?? ( Instance.responseRankingGetrival_ = new ResponseRankingGetrival ( null ) );}
			set { Instance.responseRankingGetrival_ = value ; }
		}
		public static ResponseRankingGettop ResponseRankingGettop
		{ 
			get { return Instance.responseRankingGettop_ ?? ( Instance.responseRankingGettop_ = new ResponseRankingGettop ( null ) );}
			set { Instance.responseRankingGettop_ = value ; }
		}
		public static ResponseRankingGetpart ResponseRankingGetpart
		{ 
			get { return Instance.responseRankingGetpart_ ?? ( Instance.responseRankingGetpart_ = new ResponseRankingGetpart ( null ) );}
			set { Instance.responseRankingGetpart_ = value ; }
		}
		public static ResponseRankingGetfriend ResponseRankingGetfriend
		{ 
			get { return Instance.responseRankingGetfriend_ ?? ( Instance.responseRankingGetfriend_ = new ResponseRankingGetfriend ( null ) );}
			set { Instance.responseRankingGetfriend_ = value ; }
		}
		public static ResponseNoticeReceipt ResponseNoticeReceipt
		{ 
			get { return Instance.responseNoticeReceipt_ ?? ( Instance.responseNoticeReceipt_ = new ResponseNoticeReceipt ( null ) );}
			set { Instance.responseNoticeReceipt_ = value ; }
		}
		public static ResponseNoticeBeginnerpopup ResponseNoticeBeginnerpopup
		{ 
			get { return Instance.responseNoticeBeginnerpopup_ ?? ( Instance.responseNoticeBeginnerpopup_ = new ResponseNoticeBeginnerpopup ( null ) );}
			set { Instance.responseNoticeBeginnerpopup_ = value ; }
		}
		public static ResponseNoticeReviewPopup ResponseNoticeReviewPopup
		{ 
			get { return Instance.responseNoticeReviewPopup_ ?? ( Instance.responseNoticeReviewPopup_ = new ResponseNoticeReviewPopup ( null ) );}
			set { Instance.responseNoticeReviewPopup_ = value ; }
		}
		public static ResponseVoiceNoticecardlist ResponseVoiceNoticecardlist
		{ 
			// This getter reads and writes responseVoiceNoticecard_, whose name differs from the
			// property.
			get { return Instance.responseVoiceNoticecard_ ?? ( Instance.responseVoiceNoticecard_ = new ResponseVoiceNoticecardlist ( null ) );}
			set { Instance.responseVoiceNoticecard_ = value ; }
		}
		public static ResponseVoiceGetcardlist ResponseVoiceGetcardlist
		{ 
			get { return Instance.responseVoiceGetcardlist_ ?? ( Instance.responseVoiceGetcardlist_ = new ResponseVoiceGetcardlist ( null ) );}
			set { Instance.responseVoiceGetcardlist_ = value ; }
		}
		public static ResponseVoiceNoticeavatarlist ResponseVoiceNoticeavatarlist
		{ 
			get { return Instance.responseVoiceNoticeavatarlist_ ?? ( Instance.responseVoiceNoticeavatarlist_ = new ResponseVoiceNoticeavatarlist ( null ) );}
			set { Instance.responseVoiceNoticeavatarlist_ = value ; }
		}
		public static ResponseMissionOpen ResponseMissionOpen
		{ 
			get { return Instance.responseMissionOpen_ ?? ( Instance.responseMissionOpen_ = new ResponseMissionOpen ( null ) );}
			set { Instance.responseMissionOpen_ = value ; }
		}
		public static ResponseMissionClear ResponseMissionClear
		{ 
			get { return Instance.responseMissionClear_ ?? ( Instance.responseMissionClear_ = new ResponseMissionClear ( null ) );}
			set { Instance.responseMissionClear_ = value ; }
		}
		public static ResponseMissionReward ResponseMissionReward
		{ 
			get { return Instance.responseMissionReward_ ?? ( Instance.responseMissionReward_ = new ResponseMissionReward ( null ) );}
			set { Instance.responseMissionReward_ = value ; }
		}
		public static ResponseMissionRewardList ResponseMissionRewardList
		{ 
			get { return Instance.responseMissionRewardList_ ?? ( Instance.responseMissionRewardList_ = new ResponseMissionRewardList ( null ) );}
			set { Instance.responseMissionRewardList_ = value ; }
		}
		public static ResponseMissionList ResponseMissionList
		{ 
			get { return Instance.responseMissionList_ ?? ( Instance.responseMissionList_ = new ResponseMissionList ( null ) );}
			set { Instance.responseMissionList_ = value ; }
		}
		public static ResponseMissionProgressList ResponseMissionProgressList
		{
			get { return Instance.responseMissionProgressList_ ?? (Instance.responseMissionProgressList_ = new ResponseMissionProgressList(null));}
			set { Instance.responseMissionProgressList_ = value; }
		}
		public static ResponsePurchaseSetbirthday ResponsePurchaseSetbirthday
		{
			// Among the purchase responses, only this one creates a default. The four below return
			// null until assigned.
			get{ return Instance.responsePurchaseSetbirthday_ ?? (Instance.responsePurchaseSetbirthday_ = new ResponsePurchaseSetbirthday(null));}
			set{ Instance.responsePurchaseSetbirthday_ = value; }
		}
		public static ResponsePurchaseGetstone ResponsePurchaseGetstone
		{
			// The stone response has no default and reads null until a value is set.
			get{ return Instance.responsePurchaseGetstone_;}
			set{ Instance.responsePurchaseGetstone_ = value; }
		}
		public static ResponsePurchaseCheckAlert ResponsePurchaseCheckAlert
		{
			get{ return Instance.responsePurchaseCheckAlert_;}
			set{ Instance.responsePurchaseCheckAlert_ = value; }
		}
		public static ResponsePurchaseGetPurchaseMonth ResponsePurchaseGetPurchaseMonth
		{
			get{ return Instance.responsePurchaseGetPurchaseMonth_;}
			set{ Instance.responsePurchaseGetPurchaseMonth_ = value; }
		}
		public static ResponsePurchaseGetinfo ResponsePurchaseGetinfo
		{
			// This getter returns the value stored in resoponsePurchaseGetinfo_ as it stands. It
			// is null until assigned.
			get{ return Instance.resoponsePurchaseGetinfo_;}
			set{ Instance.resoponsePurchaseGetinfo_ = value; }
		}
		public static ResponseImageUpload ResponseImageUpload
		{ 
			get { return Instance.responseImageUpload_ ?? ( Instance.responseImageUpload_ = new ResponseImageUpload ( null ) );}
			set { Instance.responseImageUpload_ = value ; }
		}
		public static ResponseCampaignSendcode ResponseCampaignSendcode
		{ 
			get { return Instance.responseCampaignSendcode_ ?? ( Instance.responseCampaignSendcode_ = new ResponseCampaignSendcode ( null ) );}
			set { Instance.responseCampaignSendcode_ = value ; }
		}
		public static ResponseCampaignGetcode ResponseCampaignGetcode
		{ 
			get { return Instance.responseCampaignGetcode_ ?? ( Instance.responseCampaignGetcode_ = new ResponseCampaignGetcode ( null ) );}
			set { Instance.responseCampaignGetcode_ = value ; }
		}
		public static ResponseMigrationUpload ResponseMigrationUpload
		{ 
			get { return Instance.responseMigrationUpload_ ?? ( Instance.responseMigrationUpload_ = new ResponseMigrationUpload ( null ) );}
			set { Instance.responseMigrationUpload_ = value ; }
		}
		public static ResponseMigrationDownload ResponseMigrationDownload
		{ 
			get { return Instance.responseMigrationDownload_ ?? ( Instance.responseMigrationDownload_ = new ResponseMigrationDownload ( null ) );}
			set { Instance.responseMigrationDownload_ = value ; }
		}
		public static ResponseMigrationCheck ResponseMigrationCheck
		{ 
			get { return Instance.responseMigrationCheck_ ?? ( Instance.responseMigrationCheck_ = new ResponseMigrationCheck ( null ) );}
			set { Instance.responseMigrationCheck_ = value ; }
		}
		public static ResponseMigrationRelease ResponseMigrationRelease
		{ 
			get { return Instance.responseMigrationRelease_ ?? ( Instance.responseMigrationRelease_ = new ResponseMigrationRelease ( null ) );}
			set { Instance.responseMigrationRelease_ = value ; }
		}
		public static ResponseEventGetopenevent ResponseEventGetopenevent
		{ 
			// The event responses follow the create-and-store pattern.
			get { return Instance.responseEventGetopenevent_ ?? ( Instance.responseEventGetopenevent_ = new ResponseEventGetopenevent ( null ) );}
			set { Instance.responseEventGetopenevent_ = value ; }
		}
		public static ResponseEventGeteventmusic ResponseEventGeteventmusic
		{ 
			get { return Instance.responseEventGeteventmusic_ ?? ( Instance.responseEventGeteventmusic_ = new ResponseEventGeteventmusic ( null ) );}
			set { Instance.responseEventGeteventmusic_ = value ; }
		}
		public static ResponseEventGetrewardall ResponseEventGetrewardall
		{ 
			get { return Instance.responseEventGetrewardall_ ?? ( Instance.responseEventGetrewardall_ = new ResponseEventGetrewardall ( null ) );}
			set { Instance.responseEventGetrewardall_ = value ; }
		}
		public static ResponseEventGeteventstory ResponseEventGeteventstory
		{ 
			get { return Instance.responseEventGeteventstory_ ?? ( Instance.responseEventGeteventstory_ = new ResponseEventGeteventstory ( null ) );}
			set { Instance.responseEventGeteventstory_ = value ; }
		}
		public static ResponseEventGetrewardindex ResponseEventGetrewardindex
		{ 
			get { return Instance.responseEventGetrewardindex_ ?? ( Instance.responseEventGetrewardindex_ = new ResponseEventGetrewardindex ( null ) );}
			set { Instance.responseEventGetrewardindex_ = value ; }
		}
		public static ResponseEventGeteventtop ResponseEventGeteventtop
		{ 
			get { return Instance.responseEventGeteventtop_ ?? ( Instance.responseEventGeteventtop_ = new ResponseEventGeteventtop ( null ) );}
			set { Instance.responseEventGeteventtop_ = value ; }
		}
		public static ResponseEventrankingGeteventrival ResponseEventrankingGeteventrival
		{ 
			get { return Instance.responseEventrankingGeteventrival_ ?? ( Instance.responseEventrankingGeteventrival_ = new ResponseEventrankingGeteventrival ( null ) );}
			set { Instance.responseEventrankingGeteventrival_ = value ; }
		}
		public static ResponseEventrankingGeteventtop ResponseEventrankingGeteventtop
		{ 
			get { return Instance.responseEventrankingGeteventtop_ ?? ( Instance.responseEventrankingGeteventtop_ = new ResponseEventrankingGeteventtop ( null ) );}
			set { Instance.responseEventrankingGeteventtop_ = value ; }
		}
		public static ResponseEventrankingGeteventpart ResponseEventrankingGeteventpart
		{ 
			get { return Instance.responseEventrankingGeteventpart_ ?? ( Instance.responseEventrankingGeteventpart_ = new ResponseEventrankingGeteventpart ( null ) );}
			set { Instance.responseEventrankingGeteventpart_ = value ; }
		}
		public static ResponseEventrankingGeteventfriend ResponseEventrankingGeteventfriend
		{ 
			get { return Instance.responseEventrankingGeteventfriend_ ?? ( Instance.responseEventrankingGeteventfriend_ = new ResponseEventrankingGeteventfriend ( null ) );}
			set { Instance.responseEventrankingGeteventfriend_ = value ; }
		}
		public static ResponseEventrankingGetrewardrankingall ResponseEventrankingGetrewardrankingall
		{ 
			get { return Instance.responseEventrankingGetrewardrankingall_ ?? ( Instance.responseEventrankingGetrewardrankingall_ = new ResponseEventrankingGetrewardrankingall( null ) );}
			set { Instance.responseEventrankingGetrewardrankingall_ = value ; }
		}
		public static ResponseEventrankingGetrewardrankingindex ResponseEventrankingGetrewardrankingindex
		{ 
			get { return Instance.responseEventrankingGetrewardrankingindex_ ?? ( Instance.responseEventrankingGetrewardrankingindex_ = new ResponseEventrankingGetrewardrankingindex( null ) );}
			set { Instance.responseEventrankingGetrewardrankingindex_ = value ; }
		}
		public static ResponseEventGhostGeteventmusic ResponseEventGhostGeteventmusic
		{ 
			// While the field is null, each read builds a new object that is not stored, so
			// changes made to it are lost and the next read returns another fresh object. Only the
			// setter fills the field.
			get { return Instance.responseEventGhostGeteventmusic_ != null ? Instance.responseEventGhostGeteventmusic_ : new ResponseEventGhostGeteventmusic ( null );}
			set { Instance.responseEventGhostGeteventmusic_ = value ; }
		}
		public static ResponseEventGhostGetrewardall ResponseEventGhostGetrewardall
		{ 
			get { return Instance.responseEventGhostGetrewardall_ != null ? Instance.responseEventGhostGetrewardall_ : new ResponseEventGhostGetrewardall ( null );}
			set { Instance.responseEventGhostGetrewardall_ = value ; }
		}
		public static ResponseEventGhostGeteventstory ResponseEventGhostGeteventstory
		{ 
			get { return Instance.responseEventGhostGeteventstory_ != null ? Instance.responseEventGhostGeteventstory_ : new ResponseEventGhostGeteventstory ( null );}
			set { Instance.responseEventGhostGeteventstory_ = value ; }
		}
		public static ResponseEventGhostGetrewardindex ResponseEventGhostGetrewardindex
		{ 
			get { return Instance.responseEventGhostGetrewardindex_ != null ? Instance.responseEventGhostGetrewardindex_ : new ResponseEventGhostGetrewardindex ( null );}
			set { Instance.responseEventGhostGetrewardindex_ = value ; }
		}
		public static ResponseEventGhostGeteventtop ResponseEventGhostGeteventtop
		{ 
			get { return Instance.responseEventGhostGeteventtop_ != null ? Instance.responseEventGhostGeteventtop_ : new ResponseEventGhostGeteventtop ( null );}
			set { Instance.responseEventGhostGeteventtop_ = value ; }
		}
		public static ResponseEventGhostGameover ResponseEventGhostGameover
		{ 
			// This getter has no default and returns null until a game-over response is assigned.
			get { return Instance.responseEventGhostGameover_ ;}
			set { Instance.responseEventGhostGameover_ = value ; }
		}
		public static ResponseEventGhostrankingGeteventrival ResponseEventGhostrankingGeteventrival
		{ 
			// The ghost ranking getters, unlike the ghost event getters above, store the object
			// they create.
			get { return Instance.responseEventGhostrankingGeteventrival_ ?? ( Instance.responseEventGhostrankingGeteventrival_ = new ResponseEventGhostrankingGeteventrival ( null ) );}
			set { Instance.responseEventGhostrankingGeteventrival_ = value ; }
		}
		public static ResponseEventGhostrankingGeteventtop ResponseEventGhostrankingGeteventtop
		{ 
			get { return Instance.responseEventGhostrankingGeteventtop_ ?? ( Instance.responseEventGhostrankingGeteventtop_ = new ResponseEventGhostrankingGeteventtop ( null ) );}
			set { Instance.responseEventGhostrankingGeteventtop_ = value ; }
		}
		public static ResponseEventGhostrankingGeteventpart ResponseEventGhostrankingGeteventpart
		{ 
			get { return Instance.responseEventGhostrankingGeteventpart_ ?? ( Instance.responseEventGhostrankingGeteventpart_ = new ResponseEventGhostrankingGeteventpart ( null ) );}
			set { Instance.responseEventGhostrankingGeteventpart_ = value ; }
		}
		public static ResponseEventGhostrankingGeteventfriend ResponseEventGhostrankingGeteventfriend
		{ 
			get { return Instance.responseEventGhostrankingGeteventfriend_ ?? ( Instance.responseEventGhostrankingGeteventfriend_ = new ResponseEventGhostrankingGeteventfriend ( null ) );}
			set { Instance.responseEventGhostrankingGeteventfriend_ = value ; }
		}
		public static ResponseEventGhostrankingGetrewardrankingall ResponseEventGhostrankingGetrewardrankingall
		{ 
			get { return Instance.responseEventGhostrankingGetrewardrankingall_ ?? ( Instance.responseEventGhostrankingGetrewardrankingall_ = new ResponseEventGhostrankingGetrewardrankingall( null ) );}
			set { Instance.responseEventGhostrankingGetrewardrankingall_ = value ; }
		}
		public static ResponseEventGhostrankingGetrewardrankingindex ResponseEventGhostrankingGetrewardrankingindex
		{ 
			get { return Instance.responseEventGhostrankingGetrewardrankingindex_ ?? ( Instance.responseEventGhostrankingGetrewardrankingindex_ = new ResponseEventGhostrankingGetrewardrankingindex( null ) );}
			set { Instance.responseEventGhostrankingGetrewardrankingindex_ = value ; }
		}
		public static ResponseEventGhostResult ResponseEventGhostResult
		{ 
			// This getter has no default and returns null until set.
			get { return Instance.responseEventGhostResult_ ;}
			set { Instance.responseEventGhostResult_ = value ; }
		}
		public static ResponseEventGhostUpload ResponseEventGhostUpload
		{ 
			// This getter also has no default and returns null until set.
			get { return Instance.responseEventGhostUpload_ ;}
			set { Instance.responseEventGhostUpload_ = value ; }
		}		
		/// <summary>
		/// マッチング
		/// </summary>
		public static ResponseEventGhostMatching ResponseEventGhostMatching
		{ 
			// Like the ghost event getters, this one builds an unstored object while the field is
			// null.
			get { return Instance.responseEventGhostMatching_!= null ? Instance.responseEventGhostMatching_ : new ResponseEventGhostMatching ( null );}
			set { Instance.responseEventGhostMatching_ = value ; }
		}
		/// <summary>
		/// リトライ
		/// </summary>
		public static ResponseEventGhostRetry ResponseEventGhostRetry
		{ 
			// This getter also returns an unstored new object while the field is null, so writes
			// to it are not kept.
			get { return Instance.responseEventGhostRetry_!= null ? Instance.responseEventGhostRetry_ : new ResponseEventGhostRetry ( null );}
			set { Instance.responseEventGhostRetry_ = value ; }
		}
		#region ソウルイベント
		public static ResponseEventSoulGetrewardall ResponseEventSoulGetrewardall
		{ 
			// The soul-event getters store the object they create, so repeated reads return the
			// same one.
			get { return Instance.responseEventSoulGetrewardall_ ?? ( Instance.responseEventSoulGetrewardall_ = new ResponseEventSoulGetrewardall ( null ) );}
			set { Instance.responseEventSoulGetrewardall_ = value ; }
		}
		public static ResponseEventSoulGeteventstory ResponseEventSoulGeteventstory
		{ 
			get { return Instance.responseEventSoulGeteventstory_ ?? ( Instance.responseEventSoulGeteventstory_ = new ResponseEventSoulGeteventstory ( null ) );}
			set { Instance.responseEventSoulGeteventstory_ = value ; }
		}
		public static ResponseEventSoulGetrewardindex ResponseEventSoulGetrewardindex
		{ 
			get { return Instance.responseEventSoulGetrewardindex_ ?? ( Instance.responseEventSoulGetrewardindex_ = new ResponseEventSoulGetrewardindex ( null ) );}
			set { Instance.responseEventSoulGetrewardindex_ = value ; }
		}
		public static ResponseEventSoulGeteventtop ResponseEventSoulGeteventtop
		{ 
			get { return Instance.responseEventSoulGeteventtop_ ?? ( Instance.responseEventSoulGeteventtop_ = new ResponseEventSoulGeteventtop ( null ) );}
			set { Instance.responseEventSoulGeteventtop_ = value ; }
		}
		public static ResponseEventSoulEventmusiclist ResponseEventSoulEventmusiclist
		{ 
			get { return Instance.responseEventSoulEventmusiclist_ ?? ( Instance.responseEventSoulEventmusiclist_ = new ResponseEventSoulEventmusiclist ( null ) );}
			set { Instance.responseEventSoulEventmusiclist_ = value ; }
		}
		public static ResponseEventSoulrankingGeteventrival ResponseEventSoulrankingGeteventrival
		{ 
			get { return Instance.responseEventSoulrankingGeteventrival_ ?? ( Instance.responseEventSoulrankingGeteventrival_ = new ResponseEventSoulrankingGeteventrival ( null ) );}
			set { Instance.responseEventSoulrankingGeteventrival_ = value ; }
		}
		public static ResponseEventSoulrankingGeteventtop ResponseEventSoulrankingGeteventtop
		{ 
			get { return Instance.responseEventSoulrankingGeteventtop_ ?? ( Instance.responseEventSoulrankingGeteventtop_ = new ResponseEventSoulrankingGeteventtop ( null ) );}
			set { Instance.responseEventSoulrankingGeteventtop_ = value ; }
		}
		public static ResponseEventSoulrankingGeteventpart ResponseEventSoulrankingGeteventpart
		{ 
			get { return Instance.responseEventSoulrankingGeteventpart_ ?? ( Instance.responseEventSoulrankingGeteventpart_ = new ResponseEventSoulrankingGeteventpart ( null ) );}
			set { Instance.responseEventSoulrankingGeteventpart_ = value ; }
		}
		public static ResponseEventSoulrankingGeteventfriend ResponseEventSoulrankingGeteventfriend
		{ 
			get { return Instance.responseEventSoulrankingGeteventfriend_ ?? ( Instance.responseEventSoulrankingGeteventfriend_ = new ResponseEventSoulrankingGeteventfriend ( null ) );}
			set { Instance.responseEventSoulrankingGeteventfriend_ = value ; }
		}
		public static ResponseEventSoulrankingGetrewardrankingall ResponseEventSoulrankingGetrewardrankingall
		{ 
			get { return Instance.responseEventSoulrankingGetrewardrankingall_ ?? ( Instance.responseEventSoulrankingGetrewardrankingall_ = new ResponseEventSoulrankingGetrewardrankingall( null ) );}
			set { Instance.responseEventSoulrankingGetrewardrankingall_ = value ; }
		}
		public static ResponseEventSoulrankingGetrewardrankingindex ResponseEventSoulrankingGetrewardrankingindex
		{ 
			get { return Instance.responseEventSoulrankingGetrewardrankingindex_ ?? ( Instance.responseEventSoulrankingGetrewardrankingindex_ = new ResponseEventSoulrankingGetrewardrankingindex( null ) );}
			set { Instance.responseEventSoulrankingGetrewardrankingindex_ = value ; }
		}
		#endregion
		public static ResponseMusicVideoTop ResponseMusicVideoTop
		{ 
			// The music-video responses are created on first read and kept.
			get { return Instance.responseMusicVideoTop_ ?? ( Instance.responseMusicVideoTop_ = new ResponseMusicVideoTop ( null ) );}
			set { Instance.responseMusicVideoTop_ = value ; }
		}
		public static ResponseMusicVideoStart ResponseMusicVideoStart
		{ 
			get { return Instance.responseMusicVideoStart_ ?? ( Instance.responseMusicVideoStart_ = new ResponseMusicVideoStart ( null ) );}
			set { Instance.responseMusicVideoStart_ = value ; }
		}
		public static ResponseMusicVideoEnd ResponseMusicVideoEnd
		{ 
			get { return Instance.responseMusicVideoEnd_ ?? ( Instance.responseMusicVideoEnd_ = new ResponseMusicVideoEnd ( null ) );}
			set { Instance.responseMusicVideoEnd_ = value ; }
		}

		public static ResponseTutorialSetstatus ResponseTutorialSetstatus
		{ 
			// The tutorial responses are created on first read and kept.
			get { return Instance.responseTutorialSetstatus_ ?? ( Instance.responseTutorialSetstatus_ = new ResponseTutorialSetstatus ( null ) );}
			set { Instance.responseTutorialSetstatus_ = value ; }
		}
		public static ResponseTutorialGetstatus ResponseTutorialGetstatus
		{ 
			get { return Instance.responseTutorialGetstatus_ ?? ( Instance.responseTutorialGetstatus_ = new ResponseTutorialGetstatus ( null ) );}
			set { Instance.responseTutorialGetstatus_ = value ; }
		}
		public static ResponseTutorialGachalots ResponseTutorialGachalots
		{ 
			get { return Instance.responseTutorialGachalots_ ?? ( Instance.responseTutorialGachalots_ = new ResponseTutorialGachalots ( null ) );}
			set { Instance.responseTutorialGachalots_ = value ; }
		}
		public static ResponseTutorialClose ResponseTutorialClose
		{ 
			get { return Instance.responseTutorialClose_ ?? ( Instance.responseTutorialClose_ = new ResponseTutorialClose ( null ) );}
			set { Instance.responseTutorialClose_ = value ; }
		}

		/// <summary>
		/// Overrides the Singleton hook. It replaces the listed fields with new objects, discarding
		/// any serialized or previously assigned values, and leaves the other fields as they were.
		/// </summary>
		public override void OnInitialize ()
		{
			// playerData_ is created here, and Update reads it directly rather than through the
			// PlayerData getter.
			playerData_ = new PlayerData ( ) ;
			masterData_ = new MasterData ( ) ;
			musicData_ = new DownloadData ( (Dictionary<object, object>) null ) ;
			inGamePrepareData_ = new InGamePrepareData ( ) ;
			inGameResultData_ = new InGameResultData ( ) ;
			loginBonusPrepareData_ = new LoginBonusPrepareData ( );
			// The hash list starts empty here. The MasterDataHash getter would also recreate it if
			// null.
			masterDataHash_ = new List< MasterDataHash > ( ) ;
			profilePrepareData_ = new ProfilePrepareData ( );
			settingsBetweenDisplaysData_ = new SettingsBetweenDisplaysData ( ) ;
			settingsBetweenInGamePrepareData_ = new InGamePrepareData ( ) ;
			// After these objects are built, timer_ starts at Interval, so the first clock tick
			// comes one full second after gameTime_ becomes nonzero.
			prepareMusicVideoData_ = new PrepareMusicVideoData ( ) ;
			//初期化
			timer_ = Interval ;
			//シーンをまたいでも破棄しないでデータ保持．
			DontDestroyOnLoad ( this ) ;
		}
    }
}
