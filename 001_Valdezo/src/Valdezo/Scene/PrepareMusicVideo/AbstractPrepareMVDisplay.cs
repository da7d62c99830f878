/*
 * Base class for the music-video preparation screens; it fixes the order of the lifecycle steps
 * and drives the header animation, while subclasses supply the content. OnActivateStart waits for
 * the background chosen by difficulty, then calls OnActivateStartDerived. OnActivateComplete and
 * OnDeactivateStart first start the header's show or hide tween, then run the subclass coroutine,
 * and then wait for the tween if it is still playing. The scene manager is found among the parent
 * transforms and cached, and header calls go through its MvDisplayHeader_. Errors are reported
 * through DisplayFatalError, tagged with the display id.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Valdezo.Utility.MusicVideo;

namespace Valdezo.Scene.PrepareMusicVideo
{
	/// <summary>
	/// 各画面サブクラスが継承すべき抽象クラス.
	/// ライブの準備シーンとは直接的な依存無し.
	/// </summary>
	public abstract class AbstractPrepareMVDisplay : DisplayBase
	{
		#region ENUM

		/// <summary>
		/// Selects whether the header helpers show or hide the header.
		/// </summary>
		protected enum HeaderActive
		{
			Show,
			Hide
		}

		#endregion

		#region フィールド

		/// <summary>
		/// プレミュビ準備シーンの管理クラスのキャッシュ.
		/// </summary>
		private PrepareMusicVideoSceneManager manager_;

		/// <summary>
		/// ヘッダーを出していない状態.
		/// </summary>
		private readonly DisplayStatus EmptyDisplayStatus = new DisplayStatus(GameManager.Scenes.None,
		                                                                      CommonUI.UserStatusHeader.State.Hide,
		                                                                      true,
		                                                                      new CommonUI.DisplayHeaderSetting(CommonUI.DisplayHeader.State.Hide, string.Empty, null, default(CommonUI.BackTransitionData)),
		                                                                      CommonUI.Menu.State.Show,
		                                                                      CommonUI.AvatarTexture.State.Hide,
		                                                                      new CommonUI.AvatarSetting(Valdezo.EventScript.ScriptCharacter.CameraType.BustUp, true, -350),
		                                                                      0,
		                                                                      false,
		                                                                      "bgm_002_home",
		                                                                      "bgm_011_home2");

		#endregion

		#region プロパティ

		/// <summary>
		/// プレミュビ準備シーンの管理クラスのキャッシュ.
		/// </summary>
		/// <value>The manager.</value>
		protected PrepareMusicVideoSceneManager Manager_
		{
			get
			{
				// Searches this transform's parents on first use; if nothing is found, the field
				// stays null and the next access searches again.
				if (this.manager_ == null)
				{
					this.manager_ = NGUITools.FindInParents<PrepareMusicVideoSceneManager>(this.transform);
				}
				return this.manager_;
			}
		}

		#endregion

		#region MonoBehaviour

		/// <summary>
		/// Start this instance.
		/// </summary>
		protected virtual void Start()
		{
			// Start only checks that the manager exists, and otherwise reports a fatal error that
			// includes the current scene.
			if (this.Manager_ == null)
			{
				this.DisplayFatalError("Manager_ is not found.  CurrentSceneType: " + GameManager.Instance_.CurrentScene_);
				return;
			}
		}

		#endregion

		#region ライフサイクル関連

		/// <summary>
		/// ライフサイクル： OnActivateの前に呼ばれる.
		/// </summary>
		/// <returns>The activate start.</returns>
		public sealed override IEnumerator OnActivateStart()
		{
			// SetById signals completion through the callback, and the loop waits one frame at a
			// time until it does, so subclass start code runs with the background already set.
			var isCompleteBg = false;
			this.Background_.SetById(this.GetBackgroundId(), () => isCompleteBg = true);
			while (!isCompleteBg)
			{
				yield return null;
			}
			
			this.OnActivateStartDerived();
		}

		/// <summary>
		/// ライフサイクル：OnActivateが完了したら呼ばれる.
		/// </summary>
		/// <returns>The activate complete.</returns>
		public sealed override IEnumerator OnActivateComplete()
		{
			// ヘッダーをアニメーションさせるには、この位置でないとダメ.
			var moveAnim = this.SetupMVDisplayHeader(HeaderActive.Show, this.GetHeaderSettingData());

			yield return this.StartCoroutine(this.OnActivateCompleteDerived());

			if (moveAnim != null && moveAnim.IsPlaying())
			{
				yield return moveAnim.WaitForCompletion();
			}
		}


		/// <summary>
		/// ライフサイクル：OnDeactivateの前に呼ばれる.
		/// </summary>
		/// <returns>The deactivate start.</returns>
		public sealed override IEnumerator OnDeactivateStart()
		{
			// Same order as activation: the hide tween starts first, the subclass closes, and then
			// the remaining tween time is awaited.
			var moveAnim = this.SetupMVDisplayHeader(HeaderActive.Hide, this.GetHeaderSettingData());

			// サブクラスの処理.
			yield return this.StartCoroutine(this.OnDeactivateStartDerived());

			if (moveAnim != null && moveAnim.IsPlaying())
			{
				yield return moveAnim.WaitForCompletion();
			}
		}

		/// <summary>
		/// サブクラスのOnActivateStartに相当
		/// ※ライフサイクルを意識するには、OnActivateStartを用いること.
		/// </summary>
		/// <returns>The activate start.</returns>
		protected abstract void OnActivateStartDerived();

		/// <summary>
		/// サブクラスのOnActivateCompleteに相当
		/// ※ライフサイクルを意識するには、OnActivateCompleteを用いること.
		/// </summary>
		/// <returns>The activate complete.</returns>
		protected abstract IEnumerator OnActivateCompleteDerived();

		/// <summary>
		/// サブクラスのOnDeactivateStartに相当
		/// ※ライフサイクルを意識するには、OnDectivateStartを用いること.
		/// </summary>
		/// <returns>The deactivate start.</returns>
		protected abstract IEnumerator OnDeactivateStartDerived();

		#endregion


		#region ヘッダー関連

		private DG.Tweening.Tweener SetupMVDisplayHeader(HeaderActive active, CommonUI.DisplayHeaderSetting target)
		{
			// Always takes the animated path; SetActiveMVDisplayHeader is the variant without
			// animation.
			return this.SetAnimationMVDisplayHeader(active, target);
		}

		/// <summary>
		/// アニメーションありでヘッダーをセットする.
		/// </summary>
		/// <returns>モーションを返します.</returns>
		/// <param name="active">Active.</param>
		/// <param name="target">Target.</param>
		private DG.Tweening.Tweener SetAnimationMVDisplayHeader(HeaderActive active, CommonUI.DisplayHeaderSetting target)
		{
			// The status for the screen is EmptyDisplayStatus with its header replaced by target.
			// Show animates from the empty status to it, Hide animates the reverse way, and any
			// other value returns null.
			var currentDisplayStatus = EmptyDisplayStatus;
			currentDisplayStatus.displayHeader_ = target;

			DG.Tweening.Tweener move = null;
			switch (active)
			{
				case HeaderActive.Show:
					move = this.manager_.MvDisplayHeader_.ShowAnimation(EmptyDisplayStatus, currentDisplayStatus);
					break;

				case HeaderActive.Hide:
					move = this.manager_.MvDisplayHeader_.HideAnimation(currentDisplayStatus, EmptyDisplayStatus);
					break;
			}

			return move;
		}

		/// <summary>
		/// アニメーションなしでヘッダーをセットする.
		/// </summary>
		/// <param name="active">Active.</param>
		/// <param name="target">Target.</param>
		private void SetActiveMVDisplayHeader(HeaderActive active, CommonUI.DisplayHeaderSetting target)
		{
			// Same status setup as the animated version, applied immediately; Hide does not use
			// target.
			var currentDisplayStatus = EmptyDisplayStatus;
			currentDisplayStatus.displayHeader_ = target;

			switch (active)
			{
				case HeaderActive.Show:
					this.manager_.MvDisplayHeader_.Show(currentDisplayStatus);
					break;

				case HeaderActive.Hide:
					this.manager_.MvDisplayHeader_.Hide();
					break;
			}
		}

		/// <summary>
		/// 各画面が持つべきDisplayHeaderSettingを返す.
		/// </summary>
		/// <returns>The header setting data.</returns>
		protected abstract CommonUI.DisplayHeaderSetting GetHeaderSettingData();

		#endregion

		#region 画面ごとにあると便利な処理

		/// <summary>
		/// データが生成できていなかったり、サーバのレスポンス次第でもろもろ不具合が起きるので、対応する.
		/// </summary>
		/// <param name="logText"></param>
		protected void DisplayFatalError(string logText, bool isRegistLocalLog = false)
		{
			// Prefixes the message with this screen's display id before handing it to
			// MusicVideoUtility.FatalError.
			MusicVideoUtility.FatalError("Display[" + this.Displays_ + "] " + logText, isRegistLocalLog);
		}

		/// <summary>
		/// 難易度に応じて背景IDを取得する.
		/// </summary>
		/// <returns>The background identifier.</returns>
		private int GetBackgroundId()
		{
			// Easy, Normal and Hard share background 104 and Expert uses 105; any other value logs
			// a fatal error and falls back to 104.
			var diff = (Utility.Difficulty)this.Manager_.PrepareMvData_.Difficulty_;
			switch (diff)
			{
				case Utility.Difficulty.Easy:
				case Utility.Difficulty.Normal:
				case Utility.Difficulty.Hard:
					return 104;
						
				case Utility.Difficulty.Expert:
					return 105;
			}
			
			this.DisplayFatalError("GetBackgroundId() Unknown difficulty. (diff: " + diff + ")");
			return 104; // 一旦デフォルトのものを返却しておく.
		}


		#endregion
	}
}
