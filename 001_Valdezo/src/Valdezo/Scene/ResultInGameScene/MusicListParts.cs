/*
 * Represents one song row of the music list. The status assigned through MusicInformationStatus_
 * feeds every button handler and is also passed on to the sample play button. The four difficulty
 * handlers store the choice in the in-game result data, preselect the song on the music select
 * scene and fade there. Other handlers open the lyrics popup or the music video popup, or play a
 * sample preview that the list screen later replaces with its own BGM. Awake caches the GameObject
 * and Transform and wires the private music video handler.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Dialog.MusicPlay;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.SoundPlay;
using Valdezo.Utility;
using Valdezo.Utility.MusicVideo;
using Valdezo.Debug;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.ResultInGameScene
{
	/// <summary>
	/// 曲一覧のパーツの基底クラス.
	/// </summary>
	public class MusicListParts : ScrollRowBase
	{
		/// <summary>
		/// 詳細のプレハブ.
		/// </summary>
		private const string PREFAB4_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayLyricsPopup";

		/// <summary>
		/// ゲームオブジェクトのキャッシュ.
		/// </summary>
		private GameObject mGameObject_;

		/// <summary>
		/// トランスフォームのキャッシュ.
		/// </summary>
		private Transform mTransform_;

		/// <summary>
		/// 曲情報のキャッシュ.
		/// </summary>
		private MusicInformationStatus musicInfomationStatus_;

		/// <summary>
		/// 曲のテクスチャ.
		/// </summary>
		public UITextureCacher textureCacher_;

		/// <summary>
		/// 次解禁アイコン.
		/// </summary>
		public UISprite nextMusicIcon_;

		/// <summary>
		/// 前回プレイ日時テキスト.
		/// </summary>
		public UILabel lastPlayTextLabel_;

		/// <summary>
		/// 前回プレイ日時.
		/// </summary>
		public UILabel lastPlayDateLabel_;

		/// <summary>
		/// ダンス有無アイコン.
		/// </summary>
		public UISprite isExistDanceIcon_;

		/// <summary>
		/// 曲情報ボタン.
		/// </summary>
		public UIButton musicInformationButton_;

		/// <summary>
		/// 曲の属性アイコン.
		/// </summary>
		public UISprite attributeIcon_;

		/// <summary>
		/// 楽曲名.
		/// </summary>
		public UILabel musicNameLabel_;

		/// <summary>
		/// 歌手名.
		/// </summary>
		public UILabel singerNameLabel_;

		/// <summary>
		/// イージーボタン.
		/// </summary>
		public UIButton easyButton_;

		/// <summary>
		/// イージー選択可能.
		/// </summary>
		public UISprite easyNewIcon_;

		/// <summary>
		/// イージー解禁済みベース.
		/// </summary>
		public UISprite easyLockIcon_;

		/// <summary>
		/// ノーマルボタン.
		/// </summary>
		public UIButton normalButton_;

		/// <summary>
		/// ノーマル選択可能.
		/// </summary>
		public UISprite normalNewIcon_;

		/// <summary>
		/// ノーマル解禁済みベース.
		/// </summary>
		public UISprite normalLockIcon_;

		/// <summary>
		/// ハードボタン.
		/// </summary>
		public UIButton hardButton_;

		/// <summary>
		/// ハード選択可能.
		/// </summary>
		public UISprite hardNewIcon_;

		/// <summary>
		/// ハード解禁済みベース.
		/// </summary>
		public UISprite hardLockIcon_;

		/// <summary>
		/// エキスパートボタン.
		/// </summary>
		public UIButton expertButton_;

		/// <summary>
		/// エキスパート選択可能.
		/// </summary>
		public UISprite expertNewIcon_;

		/// <summary>
		/// エキスパートプレイ済み.
		/// </summary>
		public UISprite expertLockIcon_;

		/// <summary>
		/// 最高スコアラベル.
		/// </summary>
		public UILabel bestScoreLabel_;

		/// <summary>
		/// スコア無し.
		/// </summary>
		public GameObject noScore_;

		/// <summary>
		/// 楽曲解禁予定.
		/// </summary>
		public UISprite releaseScheduleSprite_;

		/// <summary>
		/// 解禁予定ラベル.
		/// </summary>
		public UILabel releaseScheduleLabel_;

		/// <summary>
		/// サンプル再生ボタン.
		/// </summary>
		public SoundButton samplePlayButton_;

		/// <summary>
		/// ミュージックビデオボタン.
		/// </summary>
		public MusicVideoButton musicVideoButton_;

		/// <summary>
		/// 曲情報を設定します.
		/// </summary>
		/// <value>曲情報.</value>
		public MusicInformationStatus MusicInformationStatus_ {
			get {
				return this.musicInfomationStatus_;
			}
			set {
				this.musicInfomationStatus_ = value;
				// Every new status is forwarded to the sample button, so samplePlayButton_ has to
				// be assigned before a status is set.
				samplePlayButton_.SetUp(value);
			}
		}

		/// <summary>
		/// 楽曲情報ボタンを押す.
		/// </summary>
		public void OnMusicInformationButton ()
		{
			MainSoundManager.Instance_.PlaySE (SeConst.Ok, null);
			Log.DebugHR ("id:" + MusicInformationStatus_.MusicId_.ToString () + "の\n" + MusicInformationStatus_.MusicName_ + "の情報を取得します");

			MusicPlayLyricsPopup popup = Dialog.DialogsManager.CreateDialog<MusicPlayLyricsPopup> (
				                              PREFAB4_PATH);
			MusicSet musicSet = MusicSet.CreateMusicSet (
				                    MusicInformationStatus_.MusicId_.ToString (),
				                    (Utility.PlayType)MusicInformationStatus_.Type_
			                    );
			// The row's loaded jacket is reused by the popup. A non-null texture that is not a
			// Texture2D makes this cast throw.
			Texture2D texture = (Texture2D)textureCacher_.mainTexture;
			popup.OpenDialog (null, null, musicSet, 0, texture);

			Log.DebugHR ("曲情報");
		}

		/// <summary>
		/// イージーボタンを押す.
		/// </summary>
		public void OnEasyButton ()
		{
			MainSoundManager.Instance_.PlaySE (SeConst.Ok, null);
			Log.DebugHR ("イージーボタン");
			// The two calls number difficulties differently: Easy is 1 here but 0 in
			// SetSelectedMusic, up to Expert at 4 and 3. Keep both numbers in step when changing
			// any of the four handlers.
			DataManager.InGameResultData.SetMusicSelect (
				MusicInformationStatus_.MusicId_,
				1
			);
			// All four handlers follow the same sequence: sound, result data, select scene setup,
			// then the fade to the rotating music select display.
			MusicSelectScene.DisableKickStart ();
			MusicSelectScene.SetSelectedMusic (MusicInformationStatus_.MusicId_, 0, (Utility.PlayType)MusicInformationStatus_.Type_, true);
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.MusicSelectRotate, Color.black, false, null);
		}

		/// <summary>
		/// ノーマルボタンを押す.
		/// </summary>
		public void OnNormalButton ()
		{
			MainSoundManager.Instance_.PlaySE (SeConst.Ok, null);
			Log.DebugHR ("ノーマルボタン");
			DataManager.InGameResultData.SetMusicSelect (
				MusicInformationStatus_.MusicId_,
				2
			);
			MusicSelectScene.DisableKickStart ();
			MusicSelectScene.SetSelectedMusic (MusicInformationStatus_.MusicId_, 1, (Utility.PlayType)MusicInformationStatus_.Type_, true);
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.MusicSelectRotate, Color.black, false, null);
		}

		/// <summary>
		/// ハードボタンを押す.
		/// </summary>
		public void OnHardButton ()
		{
			MainSoundManager.Instance_.PlaySE (SeConst.Ok, null);
			Log.DebugHR ("ハードボタン");
			DataManager.InGameResultData.SetMusicSelect (
				MusicInformationStatus_.MusicId_,
				3
			);
			MusicSelectScene.DisableKickStart ();
			MusicSelectScene.SetSelectedMusic (MusicInformationStatus_.MusicId_, 2, (Utility.PlayType)MusicInformationStatus_.Type_, true);
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.MusicSelectRotate, Color.black, false, null);
		}

		/// <summary>
		/// エキスパートボタンを押す.
		/// </summary>
		public void OnExpertButton ()
		{
			MainSoundManager.Instance_.PlaySE (SeConst.Ok, null);
			Log.DebugHR ("エキスパートボタン");
			DataManager.InGameResultData.SetMusicSelect (
				MusicInformationStatus_.MusicId_,
				4
			);
			MusicSelectScene.DisableKickStart ();
			MusicSelectScene.SetSelectedMusic (MusicInformationStatus_.MusicId_, 3, (Utility.PlayType)MusicInformationStatus_.Type_, true);
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.MusicSelectRotate, Color.black, false, null);
		}

		/// <summary>
		/// サンプル再生ボタン.
		/// </summary>
		public void OnSamplePlayButton ()
		{
			MainSoundManager.Instance_.StopBGM (0.005f);
			// The preview plays by the song's resource ID, not its music ID. MusicListDisplay
			// brings its cached BGM back on a tab press or through the scroll view's end action.
			MainSoundManager.Instance_.PlayBGMByID (MusicInformationStatus_.MusicResourceId_, 0.0f, "PreviewMusic_15s");
			Log.DebugHR ("サンプル再生");
		}

		/// <summary>
		/// ミュージックビデオボタン.
		/// </summary>
		private void OnMusicVideoButton ()
		{
			// This is reachable only through the delegate set in Awake, because the method is
			// private.
			MusicVideoDifficultyPopup popup = Dialog.DialogsManager.CreateDialog<MusicVideoDifficultyPopup> (
				                                  "Prefab/Dialog/Dialogs/MusicPlay/MusicVideoDifficultyPopup");
			popup.OpenDialog (
				MusicInformationStatus_.MusicId_,
				MusicInformationStatus_.MusicResourceId_,
				(Utility.PlayType)MusicInformationStatus_.Type_,
				null,
				null
			);
		}


		protected override void Awake ()
		{
			// Cached here so that CachedGameObject_ and CachedTransform_ can return the references
			// without going through the engine properties each time.
			this.mGameObject_ = gameObject;
			this.mTransform_ = transform;
			if (samplePlayButton_ != null) {
				// Depth 10 draws the sample button above sibling widgets that have a lower depth.
				samplePlayButton_.GetComponent<UIWidget> ().depth = 10;
			}
			// EventDelegate.Set makes this the only onClick handler rather than adding to the
			// list. Unlike samplePlayButton_, musicVideoButton_ is not null-checked, so it has to
			// be assigned.
			EventDelegate.Set (musicVideoButton_.Button_.onClick, OnMusicVideoButton);
		}

		/// <summary>
		/// ゲームオブジェクトのキャッシュ.
		/// </summary>
		/// <value>ゲームオブジェクト.</value>
		public override GameObject CachedGameObject_ {
			get {
				// Unity's object comparison treats a destroyed object like null, so the reference
				// is fetched again in either case; this also covers access before Awake.
				if (!mGameObject_) {
					this.mGameObject_ = gameObject;
				}
				return this.mGameObject_;
			}
		}

		/// <summary>
		/// トランスフォームのキャッシュ.
		/// </summary>
		/// <value>トランスフォーム.</value>
		public override Transform CachedTransform_ {
			get {
				if (!mTransform_) {
					this.mTransform_ = transform;
				}
				return this.mTransform_;
			}
		}

		/// <summary>
		/// パーツのサイズ.
		/// </summary>
		/// <value>サイズ</value>
		public override Vector2 Size_ {
			// Returns a fixed row size regardless of the song's content.
			get { return new Vector2 (1840, 258); }
		}

		/// <summary>
		/// 楽曲ジャケットのテクスチャを設定します.
		/// </summary>
		public void SetMusicJacketTexture ()
		{
			textureCacher_.StopLoad ();
			// The resource ID is zero-padded to at least three digits: 7 gives "007", while 1234
			// stays "1234".
			textureCacher_.LoadTexture (
				String.Format ("{0:000}", MusicInformationStatus_.MusicResourceId_),
				null,
				null,
				null);
		}

		private void GetMusicJacketTextureCallBack (string id)
		{
			// Only stops the loader; the id argument is not read.
			textureCacher_.StopLoad ();
		}
	}
}
