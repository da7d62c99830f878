using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Debug;

namespace Valdezo.Scene.LoginBonus
{
	/// <summary>
	/// ログインボーナス子供表示処理
	/// </summary>
	public abstract class LoginBonusChildDisplayBase : MonoBehaviour
	{
		/// <summary>アニメーションコントローラー</summary>
		[SerializeField]
		LoginBonusAnimatorControllerBase animatorController_;
		/// <summary>テクスチャーキャッシュのコンテナキー</summary>
		public abstract string TextureCacherContainerKey_ { get; }
		/// <summary>終了しているかどうか</summary>
		private bool isFinishd_ = false;
		/// <summary>デバッグモードフラグ</summary>
		public bool IsDebugMode_ = false;
		/// <summary>
		/// 終了しているかどうか
		/// </summary>
		public bool IsFinished_ { get { return isFinishd_; } }

		/// <summary>ログインボーナス情報</summary>
		public LoginBonusInfo LoginBonusInfo_ { get; set; }
		/// <summary>ログインボーナスコントローラー</summary>
		public LoginBonusController LoginBonusController_ { get; set; }

		/// <summary>
		/// 遅延実行中のコルーチン
		/// </summary>
		private IEnumerator invokeTransitionCoroutine_ = null;

		/// <summary>
		/// 親の画面上にあるパネル
		/// </summary>
		protected UIPanel CachedParentPanel_ { get { return GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_; } }
		/// <summary>
		/// モーダル
		/// </summary>
		protected LoginBonusModal Modal_ { get { return LoginBonusController_.LoginBonusModal_; } }
		/// <summary>
		/// アニメーションコントローラー
		/// </summary>
		protected LoginBonusAnimatorControllerBase AnimatorController_ { get { return animatorController_; } }

		/// <summary>
		/// 有効化開始時の処理をする
		/// </summary>
		public abstract IEnumerator OnActivateStart();
		/// <summary>
		/// 有効化終了時の処理をする
		/// </summary>
		public abstract IEnumerator OnActivateComplete();
		/// <summary>
		/// ログインボーナスの終了処理を開始する
		/// </summary>
		public abstract IEnumerator OnDeactivateStart();
		/// <summary>
		/// ログインボーナスの終了処理完了時処理
		/// </summary>
		public abstract IEnumerator OnDeactivateComplete();

		/// <summary>
		/// 親のパネルを初期化する
		/// </summary>
		public virtual void InitParentPanel(UIPanel parentPanel) { }
		/// <summary>
		/// 必要なコンポーネントを探す
		/// </summary>
		public virtual void FindComponent() { }
		/// <summary>
		/// 初期化処理を開始する
		/// </summary>
		public virtual void OnAwakeStart() { }
		/// <summary>
		/// 初期化のデータをセットする
		/// </summary>
		public virtual bool InitData() { return true; }
		/// <summary>
		/// リソースのロードを行う
		/// </summary>
		/// <param name="failed">失敗処理</param>
		public virtual IEnumerator ResourceLoad(System.Action failed) { yield break; }
		/// <summary>
		/// 初期化処理を終了する
		/// </summary>
		public virtual void OnAwakeEnd() { }
		/// <summary>
		/// 開始後の処理を実行する
		/// </summary>
		public virtual void ExecStarted() { }
		/// <summary>
		/// 終了処理を開始する
		/// </summary>
		public virtual void Finished()
		{
			// Finished runs its steps only once; later calls return here, so the next login bonus
			// is never requested twice.
			if (isFinishd_) return;
			isFinishd_ = true;
			// Stops any pending delayed action so it cannot fire after the display has finished.
			CancelInvokeAction();
			Modal_.Activate(null, 0);
			if (LoginBonusController_ != null)
			{
				LoginBonusController_.CheckNextLoginBonus();
			}
			MainSoundManager.Instance_.PlaySE(SeConst.Slide);
		}
		/// <summary>
		/// 背景タグの取得 null がデフォルト
		/// </summary>
		public virtual KeyValuePair<int?, bool> GetBackgroundID() { return new KeyValuePair<int?, bool>(null, false); }
		/// <summary>
		///  夕方 BGM の名称を返す
		/// </summary>
		public virtual string GetBGMNameEvening() { return null; }
		/// <summary>
		/// 夜 BGM の名称を返す
		/// </summary>
		public virtual string GetBGMNameNight() { return null; }
		/// <summary>
		/// エラー処理
		/// </summary>
		/// <param name="errorStr">エラー文言</param>
		public virtual void ErrorEnd(string errorStr = "")
		{
			Log.Debug("LoginBonusError : " + errorStr);
		}
		/// <summary>
		/// 破棄時呼び出し
		/// </summary>
		private void OnDestroy()
		{
			// Releases every texture loaded through this display's container key when the display
			// is destroyed.
			Valdezo.Common.TextureCacher.ClearByKey(TextureCacherContainerKey_);
		}
		/// <summary>
		/// 基本のデータを初期化する
		/// </summary>
		public void InitializeBaseData()
		{
			if (AnimatorController_ != null)
			{
				AnimatorController_.ParentChildDisplay_ = this;
			}
		}
		/// <summary>
		/// アクティブの設定をする
		/// </summary>
		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}
		/// <summary>
		/// Invokeしているものをキャンセルする
		/// </summary>
		public void CancelInvokeAction()
		{
			// A null action with zero delay only stops the pending coroutine and clears the field.
			InvokeAction(null, 0);
		}
		/// <summary>
		/// テクスチャーのセット
		/// </summary>
		public void SetTexture(UITexture texture, Format fomat, string id1String, string id2String, ref string stopLoadQue, System.Action<string> complete = null)
		{
			SetTexture(texture, ref stopLoadQue, complete, fomat, id1String, id2String);
		}
		/// <summary>
		/// テクスチャーの取得と変換
		/// </summary>
		private void SetTexture(UITexture texture, ref string stopLoadQue, System.Action<string> complete, Valdezo.Utility.Format fomat, params string[] idsString)
		{
			// Stops the earlier load held by this handle, so a reused texture slot does not
			// receive a stale image.
			if (!string.IsNullOrEmpty(stopLoadQue))
			{
				Valdezo.Common.TextureCacher.Instance.GetContainer(TextureCacherContainerKey_).StopLoad(stopLoadQue);
			}
			// The handle passed by ref is replaced with the new load, so the caller must keep one
			// handle per texture.
			stopLoadQue = Valdezo.Common.TextureCacher.Instance.GetContainer(TextureCacherContainerKey_).LoadTexture(texture, Point.zero, complete, null, fomat, idsString);
		}
		/// <summary>
		/// オブジェクトの取得
		/// </summary>
		/// <returns>The child component.</returns>
		/// <param name="objName">Object name.</param>
		/// <param name="parent">Parent.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		protected T FindChildComponent<T>(string objName, Transform parent) where T : Component
		{
			// Search is depth first, and each child's descendants are checked before the child
			// itself. A deeper match in a branch wins over a shallower one, parent itself is never
			// checked, and null comes back when nothing matches.
			foreach (Transform traChild in parent)
			{
				var component = FindChildComponent<T>(objName, traChild);
				if (component != null)return component;
				if (!traChild.gameObject.name.Equals(objName))continue;
				component = traChild.GetComponent<T>();
				if (component != null)return component;
			}
			return null;
		}
		/// <summary>
		/// コンポーネント取得
		/// </summary>
		protected T FindChildComponent<T>() where T : Component {
			// The display's own object is checked first, then its children.
			var component = GetComponent<T>();
			if (component != null)return component;
			return GetComponentInChildren<T>();
		}
		/// <summary>
		/// Invoke処理
		/// </summary>
		/// <param name="action">実行する処理</param>
		/// <param name="delay">遅延時間</param>
		protected void InvokeAction(System.Action action, float delay)
		{
			// Only one delayed action is held at a time; a new call stops the pending one before
			// replacing it.
			if (invokeTransitionCoroutine_ != null)
			{
				StopCoroutine(invokeTransitionCoroutine_);
			}
			if (action == null)
			{
				invokeTransitionCoroutine_ = null;
			}
			else
			{
				invokeTransitionCoroutine_ = InvokeActionCoroutine(() => 
					{
						Utility.Utility.ExecuteAction(action);
					}, delay);
				StartCoroutine(invokeTransitionCoroutine_);
			}
		}
		private IEnumerator InvokeActionCoroutine(System.Action action, float delay)
		{
			var nowTime = 0f;
			// The delay counts scaled frame time, so at 60 fps a delay of 0.5 waits about 30
			// frames. A delay of zero or less runs the action at once, inside StartCoroutine.
			while (nowTime < delay)
			{
				nowTime += Time.deltaTime;
				yield return null;
			}
			action.Invoke();
		}
	}
}
