/*
 * Runs a screen header that slides sideways between a shown and a hidden local position. Show and
 * Hide snap it into place at once. ShowAnimation and HideAnimation return DOTween tweeners that
 * move it over Duration, or null when no move is needed. The header keeps the DisplayStatus it was
 * last given, and the back button reads that status's BackTransitionData to choose a GameManager
 * transition. DisplayHeaderSetting and BackTransitionData are value structs that carry each
 * screen's title, sprite, font and back target.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.CommonUI
{
	public class DisplayHeader : MonoBehaviour, ICommonUI
	{
		public enum State
		{
			Hide,	// ヘッダー非表示
			Show,	// ヘッダー表示
		}

		public delegate void OnBackButtonDelegate();

		// ヘッダー情報
		UIWidget widget_;
		/// <summary>
		/// Nullable so that "nothing shown" differs from any real status. Hide and HideAnimation
		/// clear it, which turns the back button into a no-op.
		/// </summary>
		DisplayStatus? currentDisplayData_ = null;

		// タイトル文字
		[SerializeField]
		UILabel displayTitleLabel_;

		// タイトルバー
		[SerializeField]
		UISprite displayBar_;

		// タイトルディスクリプション
		[SerializeField]
		UISprite displayDiscription_;

		// バックボタン
		[SerializeField]
		UIButton backButton_;
		OnBackButtonDelegate onBackButtonDelegate;

		/// <summary>
		/// HidePos is 200 units further left on x than ShowPos, so every header move is a
		/// horizontal slide.
		/// </summary>
		Vector2 ShowPos = new Vector2(-961f, 540f);

		Vector2 HidePos = new Vector2(-1161f, 540f);

		// 演出再生時間
		readonly float Duration = 0.25f;

		//ディスクリプションの中心からの距離
		readonly float PosInterval = 30f;

		UIWidget CachedWidget_
		{
			get
			{
				// The Unity bool check also treats a destroyed widget as missing, so the widget is
				// fetched again.
				if (!widget_) widget_ = GetComponent<UIWidget>();
				return widget_;
			}
		}
		GameObject CachedGameObject_
		{
			get { return CachedWidget_.cachedGameObject; }
		}
		Transform CachedTransform_
		{
			get { return CachedWidget_.cachedTransform; }
		}

		void Awake()
		{
			displayTitleLabel_.transform.localPosition = new Vector3(DisplayHeaderSetting.DefaultFontPositionX, displayTitleLabel_.transform.localPosition.y, displayTitleLabel_.transform.localPosition.z);
		}

		// 画面を非表示にする
		public void Hide()
		{
			currentDisplayData_ = null;

			// ヘッダーを非表示にする
			CachedTransform_.localPosition = HidePos;

			// 透明にする
			CachedWidget_.color = new Color(1f, 1f, 1f, 0f);

			// The back button object is re-enabled while hiding, so a SetBackButton(false) from
			// the last screen does not carry over.
			CachedGameObject_.SetActive(false);
			if (backButton_ != null)
			{
				backButton_.gameObject.SetActive(true);
			}
		}

		// 画面を表示にする
		public void Show(DisplayStatus target)
		{
			// A Hide-state target returns before anything changes, so currentDisplayData_ keeps
			// the previous screen's value.
			if (target.displayHeader_.state_ == DisplayHeader.State.Hide) return;

			currentDisplayData_ = target;

			// Set replaces the whole onClick list with this one handler. NGUI finds the handler by
			// its method name string, so renaming BackButtonEventDelegate silently breaks the
			// button.
			EventDelegate.Set(backButton_.onClick, new EventDelegate(this, "BackButtonEventDelegate"));
			// Clears the previous screen's callback, so SetBackButtonDelegate must be called after
			// Show.
			onBackButtonDelegate = null;

			UpdateHeaderContent(target);

			// ヘッダーを表示する
			CachedTransform_.localPosition = ShowPos;

			// 不透明にする
			CachedWidget_.color = new Color(1f, 1f, 1f, 1f);

			CachedGameObject_.SetActive(true);
			if (backButton_ != null)
			{
				backButton_.gameObject.SetActive(true);
			}
		}

		// 非表示演出
		public Tweener HideAnimation(DisplayStatus current, DisplayStatus target)
		{
			// 同じヘッダーのときは普通に遷移する
			if (current.displayHeader_.label_title_Name_ == target.displayHeader_.label_title_Name_)
			{
				// Same title means no slide; the caller gets null and the header stays up with its
				// status unchanged.
				return null;
			}

			// Cleared before the slide starts, so back presses during the slide-out are ignored.
			currentDisplayData_ = null;

			// ヘッダーを非表示にする
			return CachedTransform_.DOLocalMove(HidePos, Duration).SetEase(Ease.OutCubic)
				.OnComplete(() =>
				{
					// Deactivated only after the slide ends, so the motion stays visible.
					CachedGameObject_.SetActive(false);
					if (backButton_ != null)
					{
						backButton_.gameObject.SetActive(true);
					}
				});
		}

		// 表示演出
		public Tweener ShowAnimation(DisplayStatus current, DisplayStatus target)
		{
			// Recorded and bound before the early returns, so even a hidden or same-title target
			// becomes the source for back presses. Unlike Show, this keeps any existing back
			// callback.
			currentDisplayData_ = target;

			EventDelegate.Set(backButton_.onClick, new EventDelegate(this, "BackButtonEventDelegate"));

			if (target.displayHeader_.state_ == DisplayHeader.State.Hide) return null;

			// 同じヘッダーのときは普通に遷移する
			if (current.displayHeader_.label_title_Name_ == target.displayHeader_.label_title_Name_)
			{
				return null;
			}

			UpdateHeaderContent(target);

			// Activated before the tween starts, so the slide-in can be seen.
			CachedGameObject_.SetActive(true);

			// ヘッダーを表示する
			return CachedTransform_.DOLocalMove(ShowPos, Duration).SetEase(Ease.OutCubic);
		}

		// バックボタンの有無を切り替える.
		public void SetBackButton(bool isActive)
		{
			if (backButton_ != null)
			{
				backButton_.gameObject.SetActive(isActive);
			}
		}

		//　二重遷移防止策（おもにコメントチュートリアル用）
		public void SetBackTransitionData(BackTransitionData transitionData)
		{
			// DisplayStatus is a value type, so the code edits a copy and writes it back. It does
			// nothing while no header is shown.
			if (!currentDisplayData_.HasValue) return;
			var current = currentDisplayData_.Value;
			current.displayHeader_.backTransitionData_ = transitionData;
			currentDisplayData_ = current;
		}

		// バックボタン選択時のイベント
		void BackButtonEventDelegate()
		{
			if (currentDisplayData_ == null) return;

			//OnBackButtonCallbackでTransitionが上書きされている可能性があるのでここで呼び出す
			if(onBackButtonDelegate != null)
			{
				// The callback runs before the transition data is read, so it may call
				// SetBackTransitionData to change the target of this same press.
				onBackButtonDelegate();
			}
			var transitionData = currentDisplayData_.Value.displayHeader_.backTransitionData_;
			// TransitionType.None, as in BackTransitionData.Hide_, matches no case, so the press
			// only runs the callback.
			switch (transitionData.transitionType_)
			{
			case GameManager.TransitionType.Slide:
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
				GameManager.Instance_.SlideTransitionDisplay(transitionData.backDisplays_);
				break;

			case GameManager.TransitionType.Fade:
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
				// Fade and SlideFade need color_ set. Reading .Value on a null color throws
				// InvalidOperationException.
				GameManager.Instance_.FadeTransitionDisplay(transitionData.backDisplays_, transitionData.color_.Value);
				break;

			case GameManager.TransitionType.SlideFade:
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
				GameManager.Instance_.FadeTransitionDisplay(transitionData.backDisplays_, transitionData.color_.Value, true);
				break;
			}
		}

		public void CallBackButtonEvent()
		{
			if (backButton_.onClick != null)
			{
				// Fakes a press by running every onClick entry, normally the handler bound by Show
				// or ShowAnimation.
				EventDelegate.Execute(backButton_.onClick);
			}
		}

		// 表示内容を最新のものに更新する。
		void UpdateHeaderContent(DisplayStatus target)
		{
			UpdateTitleSettings(target.displayHeader_.label_title_Name_, target.displayHeader_.titleFontSize_, target.displayHeader_.titleFontSpacingX_);	//文字制御

			// With no sprite name, both the bar and the description are hidden.
			if (string.IsNullOrEmpty(target.displayHeader_.discriptionSpriteName_))
			{
				displayBar_.cachedGameObject.SetActive(false);
				displayDiscription_.cachedGameObject.SetActive(false);
			}
			else
			{
				displayBar_.cachedGameObject.SetActive(true);
				UnityEngine.Vector3 barTempPos = displayBar_.cachedTransform.localPosition;
				displayBar_.cachedTransform.localPosition = barTempPos;

				displayDiscription_.cachedGameObject.SetActive(true);
				displayDiscription_.spriteName = target.displayHeader_.discriptionSpriteName_;

				Vector3 posTemp = displayDiscription_.cachedTransform.localPosition;
				UISpriteData spriteData = displayDiscription_.GetAtlasSprite();
				// Sizes the rect to the atlas sprite's native width and height before placing it.
				displayDiscription_.SetRect(0, 0, spriteData.width, spriteData.height);
				// The description sits PosInterval past the bar's right edge. For example, a bar
				// at x 0 with width 400 puts it at x 430.
				posTemp.x = displayBar_.cachedTransform.localPosition.x + displayBar_.width + PosInterval;

				displayDiscription_.cachedTransform.localPosition = posTemp;
			}
		}

		// チュートリアル用にリセットする処理。
		public void ResetTutorialState()
		{
			if (backButton_ != null)
			{
				backButton_.gameObject.SetActive(true);
			}
			if (displayTitleLabel_ != null)
			{
				// Puts the title back at the same default x that Awake sets.
				displayTitleLabel_.transform.localPosition = new Vector3(DisplayHeaderSetting.DefaultFontPositionX, displayTitleLabel_.transform.localPosition.y, displayTitleLabel_.transform.localPosition.z);
			}
		}

		public void UpdateTitleSettings(string titleName, int titleFontSize, int titleSpacingX)
		{
			displayTitleLabel_.text = titleName;
			displayTitleLabel_.fontSize = titleFontSize;
			displayTitleLabel_.spacingX = titleSpacingX;
		}

		public void SetBackButtonDelegate(OnBackButtonDelegate backButtonDelegate)
		{
			this.onBackButtonDelegate = backButtonDelegate;
		}
	}

	/// <summary>
	/// Per-screen header configuration. The four-argument constructor fills in the static font
	/// defaults.
	/// </summary>
	public struct DisplayHeaderSetting
	{
		public static readonly float DefaultFontPositionX = 135f;
		public static readonly int DefaultFontSize = 110;
		public static readonly int DefaultFontSpacingX = 0;
		public static readonly int DefaultFontSpacingY = -18;

		public DisplayHeader.State state_;
		public string label_title_Name_;
		public int titleFontSize_;
		public int titleFontSpacingX_;
		public string discriptionSpriteName_;
		public BackTransitionData backTransitionData_;

		public DisplayHeaderSetting(DisplayHeader.State state, string label_title_Name, string discriptionSpriteName, BackTransitionData backTransitionData)
		{
			state_ = state;

			label_title_Name_ = label_title_Name;

			// Default font size 110 and spacing 0. Use the six-argument constructor to override
			// them.
			titleFontSize_ = DefaultFontSize;
			titleFontSpacingX_ = DefaultFontSpacingX;

			discriptionSpriteName_ = discriptionSpriteName;

			backTransitionData_ = backTransitionData;
		}

		public DisplayHeaderSetting(DisplayHeader.State state, string label_title_Name, int optionTitleFontSize, int optionTitleFontSpacingX, string discriptionSpriteName, BackTransitionData backTransitionData)
		{
			state_ = state;

			label_title_Name_ = label_title_Name;
			titleFontSize_ = optionTitleFontSize;
			titleFontSpacingX_ = optionTitleFontSpacingX;

			discriptionSpriteName_ = discriptionSpriteName;

			backTransitionData_ = backTransitionData;
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", "state_ : " + state_, "label_title_Name_ : " + label_title_Name_, "discriptionSpriteName_" + discriptionSpriteName_, "backTransitionData_ : " + backTransitionData_, "titleFontSize_ : " + titleFontSize_, "titleFontSpacingX_ : " + titleFontSpacingX_);
		}

		public static DisplayHeaderSetting Hide_
		{
			get
			{
				// Show ignores this setting. Two Hide_ values have equal null titles, so
				// HideAnimation between them returns null.
				return new DisplayHeaderSetting(DisplayHeader.State.Hide, null, null, BackTransitionData.Hide_);
			}
		}
	}

	public struct BackTransitionData
	{
		public GameManager.Displays backDisplays_;
		public GameManager.TransitionType transitionType_;
		public Color? color_;

		/// <summary>
		/// Color is optional but needed for the Fade and SlideFade back transitions.
		/// </summary>
		public BackTransitionData(GameManager.Displays backDisplays, GameManager.TransitionType transitionType, Color? color = null)
		{
			backDisplays_ = backDisplays;
			transitionType_ = transitionType;
			color_ = color;
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}", "backDisplays_ : " + backDisplays_, "transitionType_ : " + transitionType_, "color_ : " + color_);
		}

		public static BackTransitionData Hide_
		{
			get
			{
				// The back button does nothing with this data beyond running the callback.
				return new BackTransitionData(GameManager.Displays.None, GameManager.TransitionType.None, null);
			}
		}
	}

	public struct AvatarSetting
	{
		public Valdezo.EventScript.ScriptCharacter.CameraType cameraType;
		public bool initShow;
		public int offset;

		/// <summary>
		/// For a struct, a bare new AvatarSetting() does not call this constructor. It gives
		/// all-zero fields, so these defaults apply only when at least one argument is passed.
		/// </summary>
		public AvatarSetting(Valdezo.EventScript.ScriptCharacter.CameraType cameraType = Valdezo.EventScript.ScriptCharacter.CameraType.BustUp, bool initShow = true, int offset = -350)
		{
			this.cameraType = cameraType;
			this.initShow = initShow;
			this.offset = offset;
		}
	}

}
