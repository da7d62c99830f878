/*
 * Runs a message box that types out text, can advance on its own and keeps a scrollable log. SetUp
 * stores the next, skip and message-end callbacks and hides both views. Each SetMessage resets the
 * timers, fills the name and text, shows the frame and appends the data to the log. Update then
 * reveals characters at the rate set by the text-speed option and fires message-end once all text
 * is shown. In auto mode it then calls next after a wait unless the log is open, while clicks can
 * complete the text early, advance, hide the box, toggle auto or open and close the log.
 */
using System;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.Avatar.ScrollView;

namespace Valdezo.Scene.Avatar.Episode
{
    [DisallowMultipleComponent]
	public sealed class MessagePlate : MonoBehaviour
	{

		/// <summary>
		/// メッセージ系
		/// </summary>
		[SerializeField]
        [Header("メッセージ系")]
		private MessageViewContainer messageViewContainer = null;

		/// <summary>
		/// ログ系
		/// </summary>
        [Header("ログ系")]
		[SerializeField]
		private LogViewContainer logViewContainer = null;

		/// <summary>
		/// This becomes true once the current message is fully revealed, either by Update or by
		/// OnClickNext, and SetMessage clears it. It decides whether a tap completes the text or
		/// advances.
		/// </summary>
		private bool isMessageAllShow = false;

		/// <summary>
		/// This is changed only through SetAuto, so the auto button sprite stays in step with it.
		/// </summary>
		private bool isAuto = false;

		/// <summary>
		/// オート時、全部メッセージを表示したからの秒数
		/// </summary>
        [Header("メッセージ表示し終わってからのwait")]
        [SerializeField]
		private float autoMessageEndWaitTime = 1f;
		/// <summary>
		/// Counts seconds after full reveal while auto is on and the log is closed. It is reset by
		/// SetMessage and after each auto advance.
		/// </summary>
		private float autoMessageTmpTime = 1f;

		/// <summary>
		/// 文字が流れて表示されるのは、1文字に何秒かかるかで決める
		/// </summary>
        [Header("文字送り時間")]
		[SerializeField]
		private float flowMessageCharPerTime = 0.15f;
		/// <summary>
		/// Counts seconds since the current message was set. Update divides it by
		/// flowMessageCharPerTime to get the number of characters to show.
		/// </summary>
		private float flowMessageTmpTime = 0f;


		private bool isVisible = true;

		/// <summary>
		/// 表示中かどうか
		/// </summary>
		/// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
		public bool IsVisible {
			set{
				this.isVisible = value;

				// Startが呼ばれていないと呼べない
				if (IsStarted) {
					// Before Start has run, only the flag is stored here. Start then writes the
					// flag back, so the object's active state follows the last value set.
					gameObject.SetActive (this.isVisible);
				}

				// メッセージスピードを更新する
				UpdateMessageSpeed ();
			}
			get{ return this.isVisible; }
		}

		#region デリゲート

		/// <summary>
		/// This is invoked when the reader advances past fully shown text or when auto advance
		/// fires.
		/// </summary>
		public delegate void OnNextDelegate ();

		/// <summary>
		/// メッセージ再生が終わった時
		/// </summary>
		public delegate void OnMessageEndDelegate ();

		/// <summary>
		/// スキップボタンを押した時
		/// </summary>
		public delegate void OnSkipDelegate ();

		#endregion

		/// <summary>
		/// Each of these callbacks is set by SetUp and is invoked only when it is not null.
		/// </summary>
		private OnNextDelegate onNext = null;
		private OnMessageEndDelegate onMessageEnd = null;
		private OnSkipDelegate onSkip = null;

		#region 有効関数

		/// <summary>
		/// 有効かどうか
		/// </summary>
		/// <returns><c>true</c>, if valid was ed, <c>false</c> otherwise.</returns>
		private bool Valid ()
		{
			// Returns false at the first failing check: the two containers' own checks first, then
			// the two timing values, which must not be negative.
			if (!this.messageViewContainer.Valid ()) {
				Valdezo.Debug.Log.Error ("viewContainer is not valid.");
				return false;
			}

			if (!this.logViewContainer.Valid ()) {
				Valdezo.Debug.Log.Error ("logViewContainer is not valid.");
				return false;
			}

			if (this.autoMessageEndWaitTime < 0f) {
				Valdezo.Debug.Log.Error ("not supported autoMessageEndWaitTime under 0.");
				return false;
			}

			if (this.flowMessageCharPerTime < 0f) {
				Valdezo.Debug.Log.Error ("not supported flowMessageCharPerTime under 0.");
				return false;
			}

			return true;
		}

		private void OnValidate ()
		{
			// NGUIのコンポーネント変更を検知してしまうのでガード
			if (Application.isPlaying == false && NGUITools.GetActive (this)) {
				// Inspector edits in edit mode log the first bad reference or negative timing, and
				// the returned value is discarded.
				Valid ();
			}
		}

		#endregion

		#region 初期化

		/// <summary>
		/// 実行開始前に呼ばれる
		/// </summary>
		private void Awake ()
		{
			// The containers need this back reference so that LogViewContainer.IsVisible can read
			// IsStarted.
			this.logViewContainer.parentObj = this;
			this.messageViewContainer.parentObj = this;
		}

		/// <summary>
		/// 起動時に呼ばれる
		/// </summary>
		void Start ()
		{
			// メッセージスピードを更新する
			UpdateMessageSpeed ();

			// This is set before the self-assignments below so that the setters now change
			// activation instead of only storing the flag.
			IsStarted = true;

			// Writing the property back to itself re-runs the setter, applying a visibility that
			// was stored while Start had not yet run.
			IsVisible = IsVisible;
			// The log's visibility is applied the same way. With parentObj set, LogViewContainer
			// toggles objects only once IsStarted is true.
			logViewContainer.IsVisible = logViewContainer.IsVisible;

		}

		#endregion

		#region 更新

		/// <summary>
		/// This is flipped to true once, in Start. The nested LogViewContainer reads it through
		/// parentObj.
		/// </summary>
		private bool IsStarted = false;

		/// <summary>
		/// 毎フレーム呼ばれる
		/// </summary>
		void Update ()
		{
			// メッセージが表示されてないなら
			if (!this.messageViewContainer.IsVisible) {
				// While the text box is hidden, for example after a long press, neither the reveal
				// timer nor the auto timer advances.
				return;
			}

			// 全てメッセージが表示されているかどうか
			if (!this.isMessageAllShow) {// 写しかえ中なら
				// メッセージ書きかえ時間を進める
				flowMessageTmpTime += Time.deltaTime;

				// メッセージを指定時間書きかえる
				// 文字が流れてっ表示されるのは、1文字に何秒かかるかで決める
				isMessageAllShow = this.messageViewContainer.ShowMessageLength (Mathf.CeilToInt (flowMessageTmpTime / flowMessageCharPerTime));

				// 全部書き終わったなら
				if (isMessageAllShow) {
					// メッセージ終了時解除する
					if (this.onMessageEnd != null) {
						// This fires once per message, because isMessageAllShow stays true until
						// the next SetMessage; OnClickNext fires it instead when the reader
						// completes the text early. The count uses the ceiling, so 0.16 s at 0.15
						// s per character shows ceil(1.07) = 2 characters, and an empty message is
						// complete on its first frame.
						this.onMessageEnd ();
					}

					// ネクストアイコンの点滅を始める
					this.StartNextIconSwithing ();
				}
			}

			// オートで、メッセージ表示が完了中、ログ表示を開いて無い時
			if (this.isAuto && this.isMessageAllShow && !this.logViewContainer.GetVisible()) {
				// オートの用のメッセージ書き換え時間を進める
				autoMessageTmpTime += Time.deltaTime;

				/// パネルが開いてないかつ オートかつ 全部メッセージを表示してあったらく値以上なら
				if (this.autoMessageTmpTime >= this.autoMessageEndWaitTime) {
					// オートの用のメッセージ書き換え時間を初期化する
					autoMessageTmpTime = 0f;

					// 効果音
					MainSoundManager.Instance_.PlaySE (SeConst.Foward);

					// 次へ送るデリゲートが登録されているか
					if (this.onNext != null) {
						// The counter was reset just before this call. If onNext does not set a
						// new message, this call repeats after each further wait; for example,
						// with a 1 s wait it fires about once per second.
						this.onNext ();
					}
				}
			}
		}
        
        /// <summary>
        /// オプションのメッセージスピードに変更する
        /// </summary>
        public void UpdateMessageSpeed()
        {
            // Maps the stored option to seconds per character; option 5 gives 0.15 s, about seven
            // characters per second. An option outside 0–7 leaves the current rate unchanged.
            switch (DataManager.UserPreference.OptionTextSpeed)
            {
                // 遅い
                case 0:
                    flowMessageCharPerTime = 0.1f;
                    break;
                case 1:
                    flowMessageCharPerTime = 0.05f;
                    break;
                case 2:
                    flowMessageCharPerTime = 0.01f;
                    break;
                // 遅い
                case 3:
                    flowMessageCharPerTime = 0.3f;
                    break;
                case 4:
                    flowMessageCharPerTime = 0.25f;
                    break;
                case 5:
                    flowMessageCharPerTime = 0.15f;
                    break;
                // 速い
                case 6:
                    flowMessageCharPerTime = 0.05f;
                    break;
                case 7:
                    flowMessageCharPerTime = 0.01f;
                    break;
            }
        }
        
        public void SetDebugAutoPlay()
        {
            // Auto is turned on with no wait after full reveal, and text speed 7 is written into
            // the user preference. flowMessageCharPerTime itself changes only at the next
            // UpdateMessageSpeed call.
            SetAuto(true);
            autoMessageEndWaitTime = 0f;
            DataManager.UserPreference.OptionTextSpeed = 7;
        }

		#endregion

		#region publicメソッド

		/// <summary>
		/// メッセージデータを表示する
		/// </summary>
		/// <param name="data">Message data.</param>
		public void SetMessage (MessageData data)
		{
			// 名前を設定する
			this.messageViewContainer.SetName (data);

			// メッセージのセット
			this.messageViewContainer.SetMessage (data);

			// メッセージを表示
			this.messageViewContainer.IsVisible = true;

			// Clearing the flag and both timers restarts the reveal from zero characters on the
			// next Update; the label itself is emptied by MessageViewContainer.SetMessage.
			isMessageAllShow = false;

			// 流れてメッセージが動く時間カウントを初期化する
			flowMessageTmpTime = 0f;

			// オートの用のメッセージ書き換え時間を初期化する
			autoMessageTmpTime = 0f;

			// ネクストアイコンは非表示にしておく
			this.messageViewContainer.SetNextIconVisible (false);

			// ログに追加する
			this.logViewContainer.AddMessage (data);
		}

		/// <summary>
		/// オートをセットする
		/// </summary>
		/// <param name="autoEnable">If set to <c>true</c> auto enable.</param>
		public void SetAuto (bool autoEnable)
		{
			// オートかどうか
			this.isAuto = autoEnable;

			// スプライトを変更する
			this.messageViewContainer.ChangeAutoButtonSprite (this.isAuto);
		}

		/// <summary>
		/// ネクストアイコンのスイッチを開始する
		/// </summary>
		private void StartNextIconSwithing ()
		{
			// ネクストアイコンを表示する
			this.messageViewContainer.SetNextIconVisible (true);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void SetUp (OnNextDelegate onNextDelegate, OnSkipDelegate onSkipDelegate, OnMessageEndDelegate onMessageEndDelegate)
		{
			// デリゲートの登録
			this.onNext = onNextDelegate;
			// These delegates replace any stored earlier. Any of them may be null, and the
			// matching event is then ignored.
			this.onMessageEnd = onMessageEndDelegate;
			this.onSkip = onSkipDelegate;

			// オートの初期化
			SetAuto (false);

			// These repeat the links made in Awake, so the containers have their parent even if
			// SetUp runs before Awake, as on an object not yet activated.
			logViewContainer.parentObj = this;
			messageViewContainer.parentObj = this;

			// 非表示
			this.logViewContainer.IsVisible = false;
			// Both views start hidden. Before Start, the log only stores its flag, and Start
			// applies it later.
			this.messageViewContainer.IsVisible = false;
		}

		#endregion

		#region UIイベント

		/// <summary>
		/// When this is false, OnClickNext ignores taps on a shown text box and neither completes
		/// nor advances. Auto advance in Update is not affected.
		/// </summary>
		bool isClickNext = true;
		public bool IsClickNext {
			set {
				isClickNext = value;
			}
			get {
				return isClickNext;
			}
		}

		/// <summary>
		/// ログボタンをクリックした
		/// </summary>
		public void OnCllickLogButton ()
		{
			// 効果音
			MainSoundManager.Instance_.PlaySE (SeConst.Selection);

			// Opening the log pauses auto advance, because Update checks GetVisible before
			// counting.
			this.logViewContainer.IsVisible = true;
		}

		/// <summary>
		/// 次へを押した
		/// </summary>
		public void OnClickNext ()
		{
			// isVisibleがfalseの場合はnextを無視する
			if (!this.messageViewContainer.IsVisible)
			{
				// A tap while the text box is hidden only brings it back, pairing with
				// OnLongClickNext, and does not complete or advance the text.
				this.messageViewContainer.IsVisible = true;
				return;
			}

			if (!isClickNext) { return; }

			// 全ての文字を表示していないなら
			if (!isMessageAllShow) {
				// The flag is set before the full text is shown, so Update neither reveals more
				// nor fires message-end a second time. The next tap goes to the else branch and
				// advances.
				isMessageAllShow = true;
				// 全ての文字を表示
				this.messageViewContainer.ShowMessageAll ();

				// ネクストアイコンの点滅を始める
				this.StartNextIconSwithing ();

				// メッセージ送りのデリゲートを呼ぶ
				if (this.onMessageEnd != null) {
					this.onMessageEnd ();
				}
			} else {
				// 効果音
				MainSoundManager.Instance_.PlaySE (SeConst.Foward);

				// 次へ送るデリゲートが登録されているか
				if (this.onNext != null) {
					// Advancing plays its sound even when no next callback is set.
					this.onNext ();
				}
			}
		}

		/// <summary>
		/// 次へボタンを長押しした
		/// </summary>
		public void OnLongClickNext ()
		{
			// テキストは非表示
			this.messageViewContainer.IsVisible = false;
		}

		/// <summary>
		/// オートを押した
		/// </summary>
		public void OnClickAuto ()
		{
			// 効果音
			MainSoundManager.Instance_.PlaySE (SeConst.Ok);

			// オートを反転
			SetAuto (!this.isAuto);
		}

		/// <summary>
		/// スキップボタンを押した
		/// </summary>
		public void OnClickSkip ()
		{
			// デリゲートが登録されているか
			if (this.onSkip != null) {
				// The skip button has no handling of its own here and only forwards to the
				// callback.
				this.onSkip ();
			}
		}

		/// <summary>
		/// ログを閉じるを押した
		/// </summary>
		public void OnClickCloseMessageLog ()
		{
			// 効果音
			MainSoundManager.Instance_.PlaySE (SeConst.Selection);

			// Closing the log lets auto advance resume counting in Update.
			this.logViewContainer.IsVisible = false;
		}
        
        #endregion


		#region Public フローメソッド

		// ログボタンの表示/非表示
		public void SetLogButtonVisible(bool isVisible)
		{
			// This only hides or shows the button's parent widget; the log itself can still be
			// opened in code.
			this.messageViewContainer.SetLogButtonVisible(isVisible);
		}

		// オートボタンの表示/非表示
		public void SetAutoButtonVisible(bool isVisible)
		{
			this.messageViewContainer.SetAutoButtonVisible(isVisible);
		}


		#endregion




		#region コンポーネントクラス

		/// <summary>
		/// メッセージ出すコンテナーの要素
		/// </summary>
		[Serializable]
		private class MessageViewContainer
		{

			/// <summary>
			/// This back reference is set by MessagePlate in Awake and SetUp.
			/// </summary>
			public MessagePlate parentObj;

			[Header("フレーム")]
			[SerializeField]
			private GameObject frame = null;

			private bool isVisible = true;

			[Header("メッセージラベル")]
			[SerializeField]
			private UILabel messageLabel = null;

			[Header("名前ラベル")]
			[SerializeField]
			private UILabel nameLabel = null;

			[Header("過去ログボタン親要素")]
			[SerializeField]
			private UIWidget logButtonParent = null;

			[Header("オートボタン親要素")]
			[SerializeField]
			private UIWidget autoButtonParent = null;

			[Header("オート設定スプライト")]
			[SerializeField]
			private UISprite autoButtonSprite = null;

			[Header("ネクストアイコン")]
			[SerializeField]
			private GameObject nextIcon = null;

			/// <summary>
			/// 有効かどうか
			/// </summary>
			/// <returns><c>true</c>, if valid was ed, <c>false</c> otherwise.</returns>
			public bool Valid ()
			{
				if (this.frame == null) {
					Valdezo.Debug.Log.Error ("frame is not set.");
					return false;
				}

				if (this.messageLabel == null) {
					Valdezo.Debug.Log.Error ("messageLabel is not set.");
					return false;
				}

				if (this.nameLabel == null) {
					Valdezo.Debug.Log.Error ("nameLabel is not set.");
					return false;
				}

				if (this.logButtonParent == null) {
					Valdezo.Debug.Log.Error ("logButtonParent is not set.");
					return false;
				}

				if (this.autoButtonParent == null) {
					Valdezo.Debug.Log.Error ("autoButtonParent is not set.");
					return false;
				}

				if (this.autoButtonSprite == null) {
					Valdezo.Debug.Log.Error ("autoButtonSprite is not set.");
					return false;
				}

				if (this.nextIcon == null) {
					Valdezo.Debug.Log.Error ("nextIcon is not set.");
					return false;
				}

				return true;
			}

			/// <summary>
			/// 表示中どうかを設定する
			/// </summary>
			/// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
			public bool IsVisible {
				set {
					isVisible = value;
					// Only the frame object is toggled; the label text and the reveal state are
					// kept.
					frame.SetActive (isVisible);
				}
				get { return isVisible; }
			}

			/// <summary>
			/// メッセージラベルにテキストを設定する
			/// </summary>
			private void SetMessageLabelText (string messageText)
			{
				this.messageLabel.text = messageText;
			}

			/// <summary>
			/// This mirrors the icon's active state so that ToggleNextIconVisible can invert it.
			/// </summary>
			private bool isNextIconShow = true;

			/// <summary>
			/// Holds the full converted text, of which the label shows a prefix while the text is
			/// revealed.
			/// </summary>
			private string nowMessage = string.Empty;

			/// <summary>
			/// メッセージを設定する
			/// </summary>
			/// <param name="data">Message data.</param>
			public void SetMessage (MessageData data)
			{
				// The label is emptied at once so that the previous message does not show before
				// the first Update.
				messageLabel.text = string.Empty;
				this.nowMessage = data.message;
			}

			/// <summary>
			/// メッセージを文字文かしていく
			/// </summary>
			/// <returns><c>true</c>, if message show terminate length was ed, <c>false</c> otherwise.</returns>
			/// <param name="length">Length.</param>
			public bool ShowMessageLength (int length)
			{
				// The requested count is clamped to the message length so that Substring stays in
				// range. For example, "Hello" with 3 shows "Hel" and returns false, while 8 shows
				// all five characters and returns true.
				bool isOk = false;
				// 開始位置を超えたら
				if (length >= nowMessage.Length) {
					// 終了位置を設定する
					length = nowMessage.Length;

					// 全て表示し終わった
					isOk = true;
				}

				// 指定文字列をラベルに設定する
				SetMessageLabelText (this.nowMessage.Substring (0, length));

				return isOk;
			}

			/// <summary>
			/// 全てのメッセージを表示する
			/// </summary>
			public void ShowMessageAll ()
			{
				// 指定文字列をラベルに設定する
				SetMessageLabelText (this.nowMessage);
			}

			/// <summary>
			/// 名前を設定する
			/// </summary>
			/// <param name="data">Message data.</param>
			public void SetName (MessageData data)
			{
				// 名前ラベルに設定する
				this.nameLabel.text = data.name;
			}

			/// <summary>
			/// オートボタンのスプライトを変更する
			/// </summary>
			/// <param name="isEnable">If set to <c>true</c> is enable.</param>
			public void ChangeAutoButtonSprite (bool isEnable)
			{
				// The name is built as this prefix plus "On" or "Off".
				string spriteName = "sprite/Common_Talk_Auto_";
				// 有効か
				if (isEnable) {
					spriteName += "On";
				}
				// 無効なら
				else {
					spriteName += "Off";
				}

				// 名前を設定する
				this.autoButtonSprite.spriteName = spriteName;
			}

			/// <summary>
			/// ネクストアイコンの表示を切り替える
			/// </summary>
			public void SetNextIconVisible( bool isVisible )
			{
				// The flag and the icon are updated together so that a later toggle starts from
				// the shown state.
				this.isNextIconShow = isVisible;

				this.nextIcon.SetActive(isVisible);

			}
			public void ToggleNextIconVisible()
			{
				// Flips the icon based on the stored flag rather than on the object's active
				// state.
				this.SetNextIconVisible( !this.isNextIconShow );
			}

			/// <summary>
			/// ログボタンの表示/非表示
			/// </summary>
			public void SetLogButtonVisible(bool isVisible)
			{
				// Toggles the parent widget's GameObject, which takes the button with it.
				this.logButtonParent.cachedGameObject.SetActive(isVisible);
			}

			/// <summary>
			/// オートの表示/非表示
			/// </summary>
			public void SetAutoButtonVisible(bool isVisible)
			{
				this.autoButtonParent.cachedGameObject.SetActive(isVisible);
			}
		}

		/// <summary>
		/// ログ出すコンテナーの要素
		/// </summary>
		[Serializable]
		private class LogViewContainer
		{
			/// <summary>
			/// When this is null, the IsVisible setter toggles objects immediately; when it is set,
			/// toggling waits for the parent's Start.
			/// </summary>
			public MessagePlate parentObj;

			[Header("フレーム")]
			[SerializeField]
			private UIWidget frame = null;

			[Header("黒透過シート")]
			[SerializeField]
			private GameObject blackFade = null;

			[Header("ログスクロールビュー")]
			[SerializeField]
			private ScrollViewMessageLog scrollView = null;

			private bool isVisible = true;

			/// <summary>
			/// 有効かどうか
			/// </summary>
			/// <returns><c>true</c>, if valid was ed, <c>false</c> otherwise.</returns>
			public bool Valid ()
			{
				// The references are checked in declaration order, and the first missing one found
				// is logged.
				if (this.frame == null) {
					Valdezo.Debug.Log.Error ("frame is not set.");
					return false;
				}

				if (this.blackFade == null) {
					Valdezo.Debug.Log.Error ("blackFade is not set.");
					return false;
				}

				if (this.scrollView == null) {
					Valdezo.Debug.Log.Error ("scrollView is not set.");
				}

				return true;
			}

			/// <summary>
			/// 表示中どうかを設定する
			/// </summary>
			/// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
			public bool IsVisible {
				set {
					isVisible = value;

					// With a parent, the views are toggled only after the parent's Start; before
					// that, only the flag is stored and MessagePlate.Start applies it. Without a
					// parent, they are toggled at once.
					if (parentObj != null)
					{
						if (parentObj.IsStarted)
						{
							// Showing the log reloads the scroll view so that messages added while
							// it was closed appear, and hiding it deactivates the scroll view's
							// panel.
							if (isVisible) {
								frame.gameObject.SetActive (true);
								blackFade.SetActive (true);
								// スクロールビューをリロードする
								this.scrollView.Reload ();
							} else {
								frame.gameObject.SetActive (false);
								blackFade.SetActive (false);
								// スクロールビューのパネルを非表示にする
								this.scrollView.PanelDeactivate ();
							}
						}
					}
					else
					{
						if (isVisible) {
							frame.gameObject.SetActive (true);
							blackFade.SetActive (true);
							// スクロールビューをリロードする
							this.scrollView.Reload ();
						} else {
							frame.gameObject.SetActive (false);
							blackFade.SetActive (false);
							// スクロールビューのパネルを非表示にする
							this.scrollView.PanelDeactivate ();
						}
					}

				}
				get { return isVisible; }
			}

			/// <summary>
			/// Returns the same flag as the IsVisible getter; Update uses it to pause auto advance.
			/// </summary>
			public bool GetVisible (){ return isVisible; }

			/// <summary>
			/// データを追加する
			/// </summary>
			/// <param name="data">Message data.</param>
			public void AddMessage (MessageData data)
			{
				// Every SetMessage appends here, even while the log is closed.
				this.scrollView.AddData (data);
			}
		}
		#endregion
	}
}
