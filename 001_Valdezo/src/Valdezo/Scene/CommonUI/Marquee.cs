/*
 * Shows one or more strings in an NGUI clipped panel over a background texture, either as a
 * scrolling marquee or as static text, with optional fade-in and fade-out. setMarqueeText must run
 * first: it looks up the child panels, creates the string list and hands off to resetMarqueeFrame,
 * which anchors the widget to a rectangle given in 1920x1080 screen units, sets the clip region
 * and computes the start and stop positions. Each frame, Update calls updateMarquee, which
 * advances the fades and the scroll state machine and, when a fade-out ends with strings left,
 * loads the next string and fades it back in. Callers can register delegates that receive running
 * counts of scroll stops, scroll-outs and finished fade-outs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Scene.Avatar.Episode;

namespace Valdezo.Scene.CommonUI
{
	/// <summary>
	/// マーキー制御　
	/// 
	/// 
	/// </summary>
	public class Marquee : MonoBehaviour, ICommonUI
	{
		/// <summary>
		/// Base scroll rate. updateMarquee multiplies it by 500, which gives 200 units per second
		/// in NormalSpeed and five times that, 1000 per second, in HighSpeed.
		/// </summary>
		const float speed_ = 0.4f;

		/// <summary>
		/// マーキー配置
		/// </summary>
		public enum MarqueeAlign
		{
			/// <summary>
			/// 左 
			/// </summary>
			Left,
			/// <summary>
			/// 中央
			/// </summary>
			Center,
		}

		/// <summary>
		/// マーキーの状態
		/// </summary>
		enum MarqueeState
		{
			/// <summary>
			/// Non marks the static text type. Marquee text cycles through HighSpeed (a fast entry
			/// up to stopPosition_), Pause (1.5 seconds) and NormalSpeed (a slow scroll until the
			/// text leaves the clip), then starts again at HighSpeed.
			/// </summary>
			Non,
			HighSpeed,
			Pause,
			NormalSpeed
		}

		/// <summary>
		/// テキストタイプ
		/// </summary>
		public enum textType
		{
			//マーキー
			Marquee,
			//テキストのみ
			Text
		}

		/// <summary>
		/// テキスト配置
		/// </summary>
		public enum textAline
		{
			/// <summary>
			/// With Center, the label pivot is its center and the label sits at x 0. With Left, the
			/// pivot is its left edge, so localPosition x places that edge.
			/// </summary>
			Left,
			Center
		}

		#region action
		/// <summary>
		/// 行動
		/// </summary>
		public enum actionType
		{
			/// <summary>
			/// These are bit values and FadeInFadeOut is 3, so resetMarqueeFrame tests each bit
			/// separately through actionFlag.
			/// </summary>
			Non = 0,
			FadeIn = 1,
			FadeOut = 2,
			FadeInFadeOut = FadeIn | FadeOut
		}

		/// <summary>
		/// 行動フラグ
		/// </summary>
		enum actionFlag
		{
			FadeIn = 1,
			FadeOut = 2,

		}
		#endregion

		#region Anchors
		/// <summary>
		/// 配置方法
		/// </summary>
		enum anchorType
		{
			/// <summary>
			/// Order matters: the values 0 to 3 index the _relative and _absolute arrays in
			/// setAnchorParams, so each array needs at least four entries in Top, Bottom, Left,
			/// Right order.
			/// </summary>
			Top,
			Bottom,
			Left,
			Right,
		}

		/// <summary>
		/// 配置方法フラグ
		/// </summary>
		enum anchorFlag
		{
			/// <summary>
			/// Each value is a distinct bit, so resetMarqueeFrame can record in one int which
			/// screen edges the frame touches.
			/// </summary>
			Top = 1,
			Bottom = 2,
			Right = 4,
			Left = 8
		}
		#endregion



		/// <summary>
		/// マーキーの背景テクスチャー
		/// </summary>
		public UITexture TextBgTexture
		{
			// Caches the UITexture found on textBG_ the first time it is read, so textBG_ must
			// already be set; marqueeInit sets it.
			get
			{

				if (textBgTexture_ == null)
				{
					textBgTexture_ = textBG_.GetComponent<UITexture>();
				}

				return textBgTexture_;
			}
		}


		/// <summary>
		/// 消えるかどうか　
		/// </summary>
		private bool isFadeOut_ { get; set; }

		/// <summary>
		/// フェードインのトリガー　
		/// </summary>
		private bool isFadeInTrig_ { get; set; }

		/// <summary>
		/// フェードアウトのトリガー　
		/// </summary>
		private bool isFadeOutTrig_ { get; set; }

		/// <summary>
		/// フェードアウトバッファのトリガー
		/// </summary>
		private bool isFadeOutTrigBuffer_ { get; set; }

		/// <summary>
		/// フェードインの時間　
		/// </summary>
		private float isFadeInTime_ { get; set; }

		/// <summary>
		/// フェードアウトの時間　
		/// </summary>
		private float isFadeOutTime_ { get; set; }

		/// <summary>
		/// フェードの時間
		/// </summary>
		private float fadeTime_ { get; set; }

		/// <summary>
		/// 複数のテキストのインデックス番号　
		/// </summary>
		private int stringIndex_ { get; set; }

		/// <summary>
		/// テキストタイプ
		/// </summary>
		private textType textType_ { get; set; }



		/// <summary>
		/// Clipped panel that holds the label. Its baseClipRegion is the visible window the text
		/// scrolls through, and its alpha carries the fade.
		/// </summary>
		[SerializeField]
		private UIPanel marqueePanel_ = null;			//panel

		[SerializeField]
		private UILabel marqueeText_ = null;			//text

		/// <summary>
		/// marqueeInit replaces this with the UIPanel on the child named MarqueeBG, so the
		/// inspector value does not survive setMarqueeText.
		/// </summary>
		[SerializeField]
		private UIPanel bgPanel_ = null;				//BGpanel

		[SerializeField]
		private GameObject textBG_ = null;         //テキストBG

		/// <summary>
		/// UIWidget on this object. Its four anchors define where the marquee frame sits on screen.
		/// </summary>
		UIWidget widget_;                           //分解表示の位置情報入れ物

		/// <summary>
		/// Text length used in the scroll-out test. resetMarqueeFrame takes it from the label
		/// width; when the strings change it is estimated as the character count times the font
		/// size.
		/// </summary>
		int textLength = 0;		//長さ

		float pauseTime_ = 0;	//止まる時間
		float deltaTime_ = 0;	//前のフレームからの時間
		float x_ = 0;			//テキストの位置X


		MarqueeState state_ = MarqueeState.Non;       //状態

		/// <summary>
		/// Running counts passed to the delegates. They are pre-incremented, so the first call
		/// receives 1, and resetMarqueeFrame sets them back to 0.
		/// </summary>
		int scrollStopCount = 0;
		int scrollOutCount = 0;
		int fadeOutCount = 0;

		bool delayDisappearance = false;

		float delayDisappearanceTime = 0.0f;

		float delayDisappearanceElapsedTime = 0.0f;

		/// <summary>
		/// Pending delayed fade-out started by delayFadeOutRequest. It is kept so that a new
		/// request or a fade-in can stop it.
		/// </summary>
		System.Collections.IEnumerator fadeOutCoroutine_;

		UITexture textBgTexture_;

		/// <summary>
		/// Strings shown in order; stringIndex_ points at the current one.
		/// </summary>
		List<string> textList_;                     //テキストの入れ物

		textAline textAline_;                               //テキストの配列の方法

		/// <summary>
		/// Current fade value from 0 to 1. It is applied to both the text panel and the background
		/// texture, and scrolling stops while it is 0.
		/// </summary>
		float alpha_;                               //現在フェードインアウトの値

		/// <summary>
		/// In marquee mode, the x where each pass begins (the width plus 5). In text mode, it is
		/// the margin.
		/// </summary>
		float startPosition_;						//イニシャル位置

		/// <summary>
		/// The x where the HighSpeed entry ends: the left side of the clip window plus the margin.
		/// </summary>
		float stopPosition_;						//止まる位置

		/// <summary>
		/// The x carried between frames and written to the label. In marquee mode it moves left
		/// every frame.
		/// </summary>
		float localPosition_;						//現在テキストの位置X

		/// <summary>
		/// Horizontal shift passed in as _pos. setAnchorParams reuses it when it rebuilds the clip
		/// region.
		/// </summary>
		float offset_;								//ずれ

		/// <summary>
		/// Set from marginDefult in resetMarqueeFrame. It widens the clip on both sides and sets
		/// the clip's soft edge.
		/// </summary>
		float margin_;								//マージン

		/// <summary>
		/// While this is true, setActivate does nothing, so the object's active state stays as it
		/// is.
		/// </summary>
		bool invalidActivate_;                      //有効化/無効化

		int marginDefult = 10;                      //デフォルトマージン

		/// <summary>
		/// Receives the running count of passes that scrolled fully off the clip.
		/// </summary>
		public delegate void marqueeScrollOutDelegate(int count);

		/// <summary>
		/// Receives the running count of HighSpeed entries that reached stopPosition_.
		/// </summary>
		public delegate void marqueeScrollStopDelegate(int count);

		marqueeScrollOutDelegate marqueeScrollOutDelegate_;

		marqueeScrollStopDelegate marqueeScrollStopDelegate_;

		/// <summary>
		/// Receives the running count of fade-outs that reached zero alpha.
		/// </summary>
		public delegate void marqueeFadeOutDelegate(int count);

		marqueeFadeOutDelegate marqueeFadeOutDelegate_;


		/// <summary>
		/// 有効化/無効化を指定する
		/// </summary>
		public bool InvalidActivate_
		{
			set
			{
				invalidActivate_ = value;
			}

			get
			{
				return invalidActivate_;
			}
		}

		/// <summary>
		/// デリゲートを登録する
		/// </summary>
		/// <param name="_delegate">デリゲートの実体</param>
		public void setMarqueeScrollOutDelegate(marqueeScrollOutDelegate _delegate = null)
		{
			// Calling a setter with no argument clears that callback.
			marqueeScrollOutDelegate_ = _delegate;
		}

		/// <summary>
		/// デリゲートを登録する
		/// </summary>
		/// <param name="_delegate">デリゲートの実体</param>
		public void setMarqueeScrollStopDelegate(marqueeScrollStopDelegate _delegate = null)
		{
			marqueeScrollStopDelegate_ = _delegate;
		}

		/// <summary>
		/// デリゲートを登録する
		/// </summary>
		/// <param name="_delegate">デリゲートの実体</param>
		public void setMarqueeFadeOutDelegate(marqueeFadeOutDelegate _delegate = null)
		{
			marqueeFadeOutDelegate_ = _delegate;
		}

		/// <summary>
		/// 毎フレーム更新処理
		/// </summary>
		void Update()
		{
			// Drives the fades and the scrolling once per frame while the object is active.
			updateMarquee();
		}

		/// <summary>
		/// フェードイン関数
		/// </summary>
		/// <param name="_time">フェードインの時間</param>
		public void fadeInRequest(float _time = 0.5f)
		{
			// Cancels any pending delayed fade-out, so it cannot fire after this fade-in has
			// started.
			if(fadeOutCoroutine_ != null)
			{
				StopCoroutine(fadeOutCoroutine_);
				fadeOutCoroutine_ = null;
			}

			//フェードインの時間　
			isFadeInTime_ = _time;
			//フェードの時間　
			fadeTime_ = 0.0f;
			//フェードインのトリガー　
			isFadeInTrig_ = true;
			//フェードアウトバッファのトリガー
			isFadeOutTrigBuffer_ = false;
			//フェードアウトのトリガー　
			isFadeOutTrig_ = false;
			//フラグクリア
			isFadeOutTrigBuffer_ = false;
			//位置再調整
			localPosition_ = startPosition_;
			// Only marquee text is moved back to the start and put into HighSpeed. Static text
			// keeps its position and only fades in.
			if (textType_ == textType.Marquee)
			{
				//現在また状態はイニシャル状態であるといいます。
				state_ = MarqueeState.HighSpeed;
				//現在テキストオブジェクト位置指定
				marqueeText_.transform.localPosition = new Vector3(localPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
			}

		}

		/// <summary>
		/// フェードアウト関数
		/// </summary>
		/// <param name="_time">フェードアウトの時間</param>
		/// <returns>再生中はtrue　完了はflase</returns>
		public bool fadeOutRequest(float _time = 0.5f)
		{
			// The request is ignored while either fade is running, or when the FadeOut action bit
			// was not set. The method returns true only if the request was accepted and another
			// string follows the current one, in which case the finished fade-out leads into the
			// next string.
			bool isPlay = false;
			//もしフェードインのトリガーとフェードアウトのトリガーの中に一つのが動いています
			//出来る表示変更が生じられます。
			if (isFadeInTrig_ == false && isFadeOutTrig_ == false && isFadeOut_)
			{
				//フェードアウトの時間　
				isFadeOutTime_ = _time;

				//フェードの時間　
				fadeTime_ = 0.0f;

				// Marquee text only buffers the request. updateMarquee turns the buffer into a
				// real fade-out once the current pass scrolls off the clip, so the text is not
				// faded mid-scroll. Static text starts fading at once.
				if (textType_ == textType.Marquee)
				{
					isFadeInTrig_ = false;
					isFadeOutTrigBuffer_ = true;
				}
				else
				{
					isFadeInTrig_ = false;
					isFadeOutTrigBuffer_ = false;
					//フェードアウトのトリガー　
					isFadeOutTrig_ = true;
				}

				//もし次があったら
				if (textList_.Count > (stringIndex_ + 1)) { isPlay = true; }
			}
			return isPlay;
		}

		/// <summary>
		/// フェードアウトリクエスト処理（遅延タイプ）
		/// </summary>
		/// <param name="_time">フェードアウトの時間</param>
		public void delayFadeOutRequest(float _time = 0.5f)
		{
			// StartCoroutine cannot run on an inactive object, so the request is dropped.
			if (!gameObject.activeSelf)
			{
				return;
			}
			if(fadeOutCoroutine_ != null)
			{
				StopCoroutine(fadeOutCoroutine_);
				fadeOutCoroutine_ = null;
			}

			// _time is the wait before the fade-out, not its length; the fade itself uses
			// fadeOutRequest's default of 0.5 seconds. Example: delayFadeOutRequest(3) waits 3
			// seconds, then fades over 0.5 seconds.
			fadeOutCoroutine_ = DelayMethod(_time, () =>
			{
				fadeOutRequest();
			});

			StartCoroutine(fadeOutCoroutine_);
		}

		//-----------------------------------------
		/// <summary>
		/// フェードアウト遅延処理
		/// </summary>
		/// <param name="waitTime">遅らせる時間</param>
		/// <param name="action">実行するメソッド</param>
		IEnumerator DelayMethod(float waitTime, System.Action action)
		{
			// WaitForSeconds counts scaled game time, so a time scale of 0 holds the action back.
			yield return new WaitForSeconds(waitTime);
			action();
		}


        /// <summary>
        /// マーキー初期設定
        /// </summary>
        void marqueeInit()
		{
			//テキストはアウトサイズになっても破棄なし
			marqueeText_.overflowMethod = UILabel.Overflow.ResizeFreely;

			//widgetのデータ取得
			widget_ = GetComponent<UIWidget>();

			//パネル（外枠）
			bgPanel_ = transform.FindChild("MarqueeBG").GetComponent<UIPanel>();

			//パネル（ベースパネル）
			bgPanel_.renderQueue = UIPanel.RenderQueue.Automatic;

			//テキストBG（イメージ）
			textBG_ = (bgPanel_.transform.FindChild("marqueeWBG")).gameObject;

			//フェードインのトリガー　
			isFadeInTrig_ = false;

			//フェードアウトのトリガー　
			isFadeOutTrig_ = false;

			//フェードアウトバッファのトリガー
			isFadeOutTrigBuffer_ = false;

			//テキストの入れ物
			textList_ = new List<string>();

			//複数のテキストのインデックス番号　
			stringIndex_ = 0;
		}

		/// <summary>
		/// マーキーのテキストセット
		/// </summary>
		/// <param name="_type">テキストタイプ</param>
		/// <param name="_text">テキスト</param>
		/// <param name="_frameRect">他の枠構造x,y,w,h</param>
		/// <param name="_margin">テキストのマージン（テキストは中央基準で左右にマージン分を含める）</param>
		public void setMarqueeText(string[] _text, Vector4 _frameRect, Vector3 _alpha, float _pos, float _width, textType _type, textAline _aline, actionType _act, int _depth, int _margin = 10, int _fontSize = 34)
		{
			// Rebuilds all references and a new empty list first. Each call therefore replaces the
			// strings instead of appending to them, and stringIndex_ returns to 0.
			marqueeInit();
			foreach (var item in _text)
			{
				textList_.Add(item);
			}


			// _text must hold at least one string, because resetMarqueeFrame reads the first entry
			// directly.
			resetMarqueeFrame(_frameRect, _alpha, _pos, _width, _type, _aline, _act, _depth, _margin, _fontSize);
		}



		/// <summary>
		/// マーキー表示リセット
		/// </summary>
		/// <param name="_type">テキストタイプ</param>
		/// <param name="_frameRect">全体の枠構造x,y,w,h</param>
		/// <param name="_margin">テキストのマージン（テキストは中央基準で左右にマージン分を含める）</param>
		/// <param name="_act">行動</param>
		/// <param name="_depth">深度</param>
		public void resetMarqueeFrame(Vector4 _frameRect, Vector3 _alpha, float _pos, float _width, textType _type, textAline _aline, actionType _act, int _depth, int _margin = 10, int _fontSize = 34)
		{
			offset_ = _pos;

			margin_ = marginDefult;

			textAline_ = _aline;

			//初期化
			scrollStopCount = 0;
			scrollOutCount = 0;
			fadeOutCount = 0;

			//現在のメッセージを取得してテキスト内容に指定する。
			marqueeText_.text = MessageConverter.ConvertSpecialTag(textList_[0]);

			marqueeText_.fontSize = _fontSize;
			if(textAline_ == textAline.Center)
			{
				marqueeText_.pivot = UIWidget.Pivot.Center;
			}
			else
			{
				marqueeText_.pivot = UIWidget.Pivot.Left;
			}

			//現在テキストの長さ取得
			textLength = marqueeText_.GetComponent<UIWidget>().width;

			// Static text stays in Non. Marquee text starts each setup in HighSpeed.
			textType_ = _type;
			state_ = MarqueeState.Non;
			if (textType_ == textType.Marquee)
			{
				state_ = MarqueeState.HighSpeed;
			}

			//分解表示の位置指定
			widget_.leftAnchor.target = CommonUIManager.Instance_.transform;
			widget_.rightAnchor.target = CommonUIManager.Instance_.transform;
			widget_.topAnchor.target = CommonUIManager.Instance_.transform;
			widget_.bottomAnchor.target = CommonUIManager.Instance_.transform;

			// The bits record which edges of a 1920x1080 screen the frame x, y, w, h touches, with
			// y counted down from the top. A touched edge is anchored to that screen edge, so the
			// frame follows it when the real screen size differs.
			int anchorF = 0;

			if (_frameRect.y <= 0)
			{
				anchorF = anchorF | (int)anchorFlag.Top;
			}
			if ((_frameRect.y + _frameRect.w) >= 1080)
			{
				anchorF = anchorF | (int)anchorFlag.Bottom;
			}
			if (_frameRect.x <= 0)
			{
				anchorF = anchorF | (int)anchorFlag.Left;
			}
			if ((_frameRect.x + _frameRect.z) >= 1920)
			{
				anchorF = anchorF | (int)anchorFlag.Right;
			}

			// Horizontal placement: Left wins over Right when both bits are set. A left-touching
			// frame pins its left side to the screen's left edge. If it is at least 1920 wide it
			// stretches to the right edge; otherwise its right side sits z units to the right.
			if (((int)anchorF & (int)anchorFlag.Left) == (int)anchorFlag.Left)
			{
				widget_.leftAnchor.relative = 0.0f;

				if (_frameRect.z >= 1920)
				{
					widget_.leftAnchor.absolute = 0;
					widget_.rightAnchor.relative = 1.0f;
					widget_.rightAnchor.absolute = 0;
				}
				else
				{
					widget_.leftAnchor.absolute = 0;
					widget_.rightAnchor.relative = 0.0f;
					widget_.rightAnchor.absolute = (int)_frameRect.z;
				}
			}
			else if (((int)anchorF & (int)anchorFlag.Right) == (int)anchorFlag.Right)
			{
				// A right-touching frame puts its right side on the screen's right edge and its
				// left side z units inside it, or stretches it to the left edge when z is 1920 or
				// more.
				widget_.rightAnchor.relative = 1.0f;

				if (_frameRect.z >= 1920)
				{
					widget_.rightAnchor.absolute = 0;
					widget_.leftAnchor.relative = 0.0f;
					widget_.leftAnchor.absolute = 0;
				}
				else
				{
					widget_.rightAnchor.absolute = 0;
					widget_.leftAnchor.relative = 1.0f;
					widget_.leftAnchor.absolute = (int)(-_frameRect.z);
				}
			}
			else if (_frameRect.x >= 1920.0f / 2)
			{
				// A frame touching neither edge is measured from the nearer half. With x at or
				// past 960, both sides hang off the right edge. Example: x 1200 and z 400 give
				// left -720 and right -320.
				widget_.rightAnchor.relative = 1.0f;
				widget_.leftAnchor.relative = 1.0f;
				widget_.leftAnchor.absolute = (int)(_frameRect.x - 1920.0f);
				widget_.rightAnchor.absolute = (int)(_frameRect.x + _frameRect.z - 1920.0f);
			}
			else
			{
				// Left half: offsets are measured from the left edge. Example: x 100 and z 400
				// give 100 and 500.
				widget_.rightAnchor.relative = 0.0f;
				widget_.leftAnchor.relative = 0.0f;
				widget_.leftAnchor.absolute = (int)_frameRect.x;
				widget_.rightAnchor.absolute = (int)(_frameRect.x + _frameRect.z);
			}

			// Vertical placement works the same way, with Top taking precedence. NGUI offsets grow
			// upward, so distances down from the top are negative.
			if (((anchorF)& (int)anchorFlag.Top) == (int)anchorFlag.Top)
			{
				widget_.topAnchor.relative = 1.0f;

				if (_frameRect.w >= 1080)
				{
					widget_.topAnchor.absolute = 0;
					widget_.bottomAnchor.relative = 0.0f;
					widget_.bottomAnchor.absolute = 0;
				}
				else
				{
					widget_.topAnchor.absolute = 0;
					widget_.bottomAnchor.relative = 1.0f;
					widget_.bottomAnchor.absolute = (int)(-_frameRect.w);
				}
			}
			else if (((anchorF)& (int)anchorFlag.Bottom) == (int)anchorFlag.Bottom)
			{
				// A bottom-touching frame puts its bottom on the screen's bottom edge and its top
				// h units above it.
				widget_.bottomAnchor.relative = 0.0f;

				if (_frameRect.w >= 1080)
				{
					widget_.bottomAnchor.absolute = 0;
					widget_.topAnchor.relative = 1.0f;
					widget_.topAnchor.absolute = 0;
				}
				else
				{
					widget_.bottomAnchor.absolute = 0;
					widget_.topAnchor.relative = 0.0f;
					widget_.topAnchor.absolute = (int)_frameRect.w;
				}
			}
			else if (_frameRect.y >= 1080.0f / 2)
			{
				// Lower half: offsets are measured from the bottom edge. Example: y 800 and h 100
				// give top 280 and bottom 180.
				widget_.topAnchor.relative = 0.0f;
				widget_.bottomAnchor.relative = 0.0f;
				widget_.topAnchor.absolute = (int)(1080.0f - _frameRect.y);
				widget_.bottomAnchor.absolute = (int)(1080.0f - _frameRect.y - _frameRect.w);
			}
			else
			{
				// Upper half: offsets are negative and measured from the top edge. Example: y 100
				// and h 80 give top -100 and bottom -180.
				widget_.topAnchor.relative = 1.0f;
				widget_.bottomAnchor.relative = 1.0f;
				widget_.topAnchor.absolute = (int)(-_frameRect.y);
				widget_.bottomAnchor.absolute = (int)(-_frameRect.y - _frameRect.w);
			}


			// Applies the new anchor settings to the widget right away rather than waiting for
			// NGUI's next anchor update.
			widget_.ResetAnchors();
			widget_.UpdateAnchors();
			// With the FadeIn bit, alpha starts at 0 and waits for a fadeInRequest; otherwise the
			// marquee is fully visible at once.
			if (((int)_act & (int)actionFlag.FadeIn) != 0)
			{
				alpha_ = 0;
			}
			else
			{
				alpha_ = 1.0f;
			}
			// Without the FadeOut bit, fadeOutRequest refuses every request.
			if (((int)_act & (int)actionFlag.FadeOut) != 0)
			{
				isFadeOut_ = true;
			}
			else
			{
				isFadeOut_ = false;
			}

			//パネル初期化
			marqueePanel_.baseClipRegion = new Vector4(((_width - _frameRect.z) / 2) + _pos - margin_, 0, _width + margin_ * 2, _frameRect.w);


			//パネルの深度指定
			if (_depth >= 0)
			{
				// A negative depth leaves both panels' depths unchanged. Otherwise the text panel
				// draws one level above the background.
				marqueePanel_.depth = _depth + 1;
				bgPanel_.depth = _depth;

			}

			//パネルにテキストマージン
			marqueePanel_.clipSoftness = new Vector2(margin_, 0);

			//現在アルファ値
			marqueePanel_.alpha = alpha_;
			TextBgTexture.alpha = alpha_;

			//マテリアル値入力
			TextBgTexture.material.SetFloat("_CenterAlpha", _alpha.x);
			// Together with the line above, this passes the x, y and z of _alpha to three float
			// properties of the background material's shader.
			TextBgTexture.material.SetFloat("_LeftBegin", _alpha.y);
			TextBgTexture.material.SetFloat("_RightBegin", _alpha.z);

			//サイズとスケール指定
			textBG_.transform.localScale = new Vector3(1, 1, 0);
			// The background fills the frame, z by w in pixels.
			TextBgTexture.width = (int)_frameRect.z;
			TextBgTexture.height = (int)_frameRect.w;

			//行間あける
			marqueeText_.spacingY = 0;
			// countNewLine returns a line count, so a value above 1 means at least one break.
			// Multi-line text gets 10 units of extra line spacing.
			if (countNewLine(marqueeText_.text) > 1)
			{
				marqueeText_.spacingY = 10;
			}

			//各位置
			stopPosition_ = -(marqueePanel_.width / 2.0f - marqueePanel_.baseClipRegion.x - margin_);
			// stopPosition_ above equals the clip center minus half the panel width plus the
			// margin. Example: _width 800, frame z 1000, _pos 0 and margin 10 give a clip center
			// of -110 and a width of 820; with a panel width of 820 the stop is -510, which is the
			// clip's left edge plus 10. Marquee passes start at 805, to the right of the clip.
			startPosition_ = (int)_width + 5;
			if (textType_ == textType.Marquee)
			{
				localPosition_ = startPosition_;
			}
			else
			{
				// Static text uses the margin as both its start and its current x.
				startPosition_ = margin_;
				localPosition_ = margin_;
			}

			// Centered text sits at the clip origin. Left-aligned static text is placed at
			// stopPosition_, where a marquee would pause.
			if (textAline_ == textAline.Center)
			{
				marqueeText_.transform.localPosition = new Vector3(0, 0, 0);
			}
			else if (textType_ == textType.Marquee)
			{
				marqueeText_.transform.localPosition = new Vector3(startPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
			}
			else
			{
				marqueeText_.transform.localPosition = new Vector3((float)stopPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
			}

			// Cancels any fade that was running. Alpha stays at the value chosen above until a
			// fade is requested.
			isFadeInTrig_ = false;
			isFadeOutTrig_ = false;
			isFadeOutTrigBuffer_ = false;
		}



		/// <summary>
		/// マーキー活性化/非活性化
		/// </summary>
		/// <param name="_active">true:活性化,false:非活性化</param>
		public void setActivate(bool _active = true)
		{
			// While InvalidActivate_ is set, neither showing nor hiding takes effect.
			if (invalidActivate_)
			{
				return;
			}

			gameObject.SetActive(_active);

			if (!_active)
			{
				delayDisappearance = false;
			}

		}

		/// <summary>
		/// テキストを切り替え
		/// </summary>
		/// <param name="text"></param>
		public void SetMarqueeText(string text)
		{
			// Sets the label directly, with no special-tag conversion and no update of length,
			// spacing or position. textList_ is left untouched.
			marqueeText_.text = text;
		}

		/// <summary>
		/// アンカーパラメータを再調整
		/// </summary>
		/// <param name="_transform">アンカー中心</param>
		/// <param name="_relative">関係位置</param>
		/// <param name="_absolute">絶大位置</param>
		public void setAnchorParams(Transform _transform, float[] _relative, int[] _absolute, int _width = -1)
		{
			//アンカー引っ付き
			widget_.leftAnchor.target = _transform;
			widget_.rightAnchor.target = _transform;
			widget_.topAnchor.target = _transform;
			widget_.bottomAnchor.target = _transform;

			//アンカー長さ調整
			widget_.topAnchor.relative = (float)_relative[(int)anchorType.Top];
			widget_.topAnchor.absolute = (int)_absolute[(int)anchorType.Top];
			widget_.bottomAnchor.relative = (float)_relative[(int)anchorType.Bottom];
			widget_.bottomAnchor.absolute = (int)_absolute[(int)anchorType.Bottom];
			widget_.leftAnchor.relative = (float)_relative[(int)anchorType.Left];
			widget_.leftAnchor.absolute = (int)_absolute[(int)anchorType.Left];
			widget_.rightAnchor.relative = (float)_relative[(int)anchorType.Right];
			widget_.rightAnchor.absolute = (int)_absolute[(int)anchorType.Right];

			// Resolves the new anchors before widget_.width and widget_.height are read below.
			widget_.ResetAnchors();
			widget_.UpdateAnchors();

			//再調整パネル幅調整、無しなら今まで値を維持
			if (_width < 0)
			{
				// Without a width argument, the current clip width is reused; both margins are
				// taken off first, so the width stays the same on each such call.
				var width = marqueePanel_.baseClipRegion;
				_width = (int)(width.z - margin_ * 2);
			}

			// Rebuilds the clip the same way as resetMarqueeFrame, but from the widget's resolved
			// size and the saved offset_. The halving is integer division, so an odd difference
			// truncates toward zero: -201 / 2 gives -100. Example: _width 800, widget width 1000,
			// offset 0 and margin 10 give a center of -110 and a width of 820.
			marqueePanel_.baseClipRegion = new Vector4(((_width - widget_.width) / 2) + offset_ - margin_, 0, _width + margin_ * 2, widget_.height);

			//停止場所を調整
			stopPosition_ = -(marqueePanel_.width / 2.0f - marqueePanel_.baseClipRegion.x - margin_);
		}

		/// <summary>
		/// リセットマーキーテキスト　
		/// 　　状態はフェードイン状態になります。
		/// </summary>
		/// <param name="_text">テキスト</param>
		public void resetMarqueeText(string[] _text)
		{
			// Clears the list back to front, then refills it. _text must hold at least one string,
			// because entry 0 is read right away.
			for (int i = textList_.Count - 1; i >= 0; i--)
			{
				textList_.Remove(textList_[i]);
			}

			foreach (var item in _text)
			{
				textList_.Add(item);
			}

			stringIndex_ = 0;
			marqueeText_.text = MessageConverter.ConvertSpecialTag(textList_[stringIndex_]);

			//sjisとは同じ
			//テキスト（16進）の長さ　＝　計算上の長さ
			textLength = (textList_[stringIndex_].Length * marqueeText_.fontSize);

			localPosition_ = startPosition_;

			// Unlike resetMarqueeFrame, this checks the marquee type before center alignment, so a
			// centered marquee still starts at startPosition_.
			if (textType_ == textType.Marquee)
			{
				marqueeText_.transform.localPosition = new Vector3(localPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
			}
			else if (textAline_ == textAline.Center)
			{
				marqueeText_.transform.localPosition = new Vector3(0, 0, 0);
			}
			else
			{
				marqueeText_.transform.localPosition = new Vector3((float)stopPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
			}
			// Restarts the fade from zero and, for marquee text, returns the label to
			// startPosition_ in HighSpeed.
			fadeInRequest();
		}

		/// <summary>
		/// マーキーのアルファ値リセット
		/// </summary>
		/// <param name="alpha"></param>
		public void SetMarqueeAlpha(float alpha)
		{
			// Sets the alpha of both panels directly; a running fade overwrites it on the next
			// frame.
			alpha_ = alpha;
			marqueePanel_.alpha = alpha_;
			TextBgTexture.alpha = alpha_;
		}


		/// <summary>
		/// 文字列置き換え
		/// </summary>
		void resetMarqueeText(int _fontSize = 34)
		{
			// Does nothing until setMarqueeText has created the list.
			if(textList_ == null)
			{
				return;
			}

			// Advances to the next string; updateMarquee calls this when a fade-out ends and
			// strings are left. If the index runs past the end, the text stays as it is but a
			// fade-in still starts.
			stringIndex_ = stringIndex_ + 1;

			//もし次あります
			if (textList_.Count > stringIndex_)
			{
				marqueeText_.text = MessageConverter.ConvertSpecialTag(textList_[stringIndex_]);
				marqueeText_.fontSize = _fontSize;

				//sjisとは同じ
				//テキスト（16進）の長さ　＝　計算上の長さ
				textLength = (textList_[stringIndex_].Length * _fontSize);
				// Plays a tutorial voice line if the new text matches one.
				checkTutorialVoice();

				if (textType_ == textType.Marquee)
				{
					//現在テキストの位置再調整
					localPosition_ = startPosition_;
					//現在テキストオブジェクト位置指定
					marqueeText_.transform.localPosition = new Vector3(localPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
				}
				else
				{
					//現在テキストの位置再調整
					localPosition_ = margin_;
					if (textAline_ == textAline.Center)
					{
						//現在テキストオブジェクト位置指定
						marqueeText_.transform.localPosition = new Vector3(0, 0, 0);
					}
					else
					{
						//現在テキストオブジェクト位置指定
						marqueeText_.transform.localPosition = new Vector3((float)stopPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
					}
				}

				marqueeText_.spacingY = 0;
				if (countNewLine(marqueeText_.text)>1)
				{
					marqueeText_.spacingY = 10;
				}
			}

			// Starts a fade-in whether or not a new string was loaded.
			fadeInRequest();
		}

		/// <summary>
		/// 次のメッセージの準備
		/// </summary>
		/// <param name="_fontSize"></param>
		public void nextMarqueeText(int _fontSize = 34)
		{
			// Advances with no fade. Marquee text keeps its current scroll position, so the new
			// string continues mid-pass. Past the end of the list, only the index changes.
			stringIndex_ = stringIndex_ + 1;

			//もし次あります
			if (textList_.Count > stringIndex_)
			{
				marqueeText_.text = MessageConverter.ConvertSpecialTag(textList_[stringIndex_]);
				textLength = marqueeText_.GetComponent<UIWidget>().width;
				marqueeText_.fontSize = _fontSize;

				//sjisとは同じ
				//テキスト（16進）の長さ　＝　計算上の長さ
				textLength = (textList_[stringIndex_].Length * _fontSize);

				if (textType_ == textType.Marquee)
				{

					//現在テキストオブジェクト位置指定
					marqueeText_.transform.localPosition = new Vector3(localPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);

				}
				else
				{
					if (textAline_ == textAline.Center)
					{
						//現在テキストオブジェクト位置指定
						marqueeText_.transform.localPosition = new Vector3(0, 0, 0);
					}
					else
					{
						//現在テキストオブジェクト位置指定
						marqueeText_.transform.localPosition = new Vector3((float)stopPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
					}
				}
			}

		}

		/// <summary>
		///更新関数
		/// </summary>
		void updateMarquee()
		{
			// fadeTime_ grows only while a fade runs, and each fade request resets it to 0.
			if (isFadeInTrig_ || isFadeOutTrig_)
			{
				fadeTime_ = fadeTime_ + Time.deltaTime;
			}


			//もしフェードインのトリガー、フェードアウトのトリガーがあったら
			if (isFadeInTrig_)
			{
				//相図式：フェードタイム/(フェードアウトタイム)
				alpha_ = (fadeTime_ / isFadeInTime_);


				//０～１でクランプ
				if (alpha_ >= 1)
				{
					// Example: with the default 0.5-second fade at 60 fps, alpha_ rises by about
					// 0.033 a frame and reaches 1 after about 30 frames.
					alpha_ = 1.0f;
					isFadeInTrig_ = false;
					//フェードインが完了かつフェードアウトバッファが有効
					if (textList_.Count > stringIndex_ && isFadeOutTrigBuffer_)
					{
						isFadeOutTrig_ = isFadeOutTrigBuffer_;
						isFadeOutTrigBuffer_ = false;
					}
				}

				// The fade-in branch does not return, so marquee scrolling continues below while
				// the text fades in.
				marqueePanel_.alpha = alpha_;
				TextBgTexture.alpha = alpha_;
			}
			else if (isFadeOutTrig_)
			{
				//相図式：フェードタイム/(フェードインタイム)
				alpha_ = 1.0f - (fadeTime_ / isFadeOutTime_);


				//０～１でクランプ
				if (alpha_ <= 0)
				{
					// The label is put back at localPosition_. The fade-out delegate then gets its
					// count before the next string, if any, is loaded and faded in; with no next
					// string, the marquee stays at alpha 0.
					alpha_ = 0f;
					isFadeOutTrig_ = false;
					//各位置再調整
					marqueeText_.transform.localPosition = new Vector3(localPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);

					if (marqueeFadeOutDelegate_ != null)
					{
						marqueeFadeOutDelegate_(++fadeOutCount);
					}

					//もし次あります
					if (textList_.Count > stringIndex_ + 1)
					{
						resetMarqueeText();
					}

				}

				marqueePanel_.alpha = alpha_;
				TextBgTexture.alpha = alpha_;
				// Returning here freezes scrolling for the whole fade-out. Below, scrolling also
				// needs alpha_ above 0, so a fully faded marquee stays still.
				return;
			}

			////////////　マーキ動作
			if (textType_ == textType.Marquee && alpha_ > 0)
			{
				//１フレームの時間
				deltaTime_ = Time.deltaTime;
				//現在テキストの位置調整
				x_ = localPosition_;

				//もし状態はイニシャル状態です
				if (state_ == MarqueeState.HighSpeed)
				{
					//１フレーム位置　+= ーー> ー　方向ーに　＊速度＊５倍
					x_ -= speed_ * 500 * deltaTime_ * 5.0f;

					//位置はマーキー位置まで
					if (x_ <= stopPosition_)
					{
						// The clamp makes the pause start exactly at the stop. Example: at 60 fps,
						// HighSpeed moves about 16.7 units a frame, so it goes from 805 to -510 in
						// about 79 frames.
						x_ = stopPosition_;
						//ポーズ状態に変化
						state_ = MarqueeState.Pause;
						//ポーズの時間
						pauseTime_ = 0;

						if(marqueeScrollStopDelegate_!= null)
						{
							//現在マーキー終わった状態です。
							marqueeScrollStopDelegate_(++scrollStopCount);
						}
					}
				}
				//もしポーズ状態です
				else if (state_ == MarqueeState.Pause)
				{
					//ポーズプレイ時間　＋。。
					pauseTime_ = pauseTime_ + deltaTime_;

					//ポーズプレイ時間指定値より大きい場合
					if (pauseTime_ >= 1.5f)
					{
						// After 1.5 seconds of pause, the text moves on at 200 units per second
						// until it leaves the clip.
						state_ = MarqueeState.NormalSpeed;
					}
				}
				//もし通常状態です
				else if (state_ == MarqueeState.NormalSpeed)
				{
					//１フレーム位置　+= ーー> ー　方向ーに　＊速度
					x_ -= speed_ * 500 * deltaTime_;
				}


				//現在テキストの位置指定
				localPosition_ = x_;

				//テキストの位置の位置　＋　テキストの長さ　<=== 
				if (localPosition_ < -textLength - marqueePanel_.baseClipRegion.z / 2.0f)
				{
					//そしたら
					//テキストの位置再調整
					localPosition_ = startPosition_;
					//状態はイニシャル状態に再設定
					state_ = MarqueeState.HighSpeed;

					// A pass ends when the label's x drops below minus the text length minus half
					// the clip width. Example: textLength 340 and a clip width of 820 give -750.
					// The label then jumps back to startPosition_ in HighSpeed, the scroll-out
					// delegate fires, and any buffered fade-out begins.
					if (marqueeScrollOutDelegate_ != null)
					{
						marqueeScrollOutDelegate_(++scrollOutCount);
					}

					//フェードアウトバッファのトリガーが有効
					if (isFadeOutTrigBuffer_)
					{
						// The request buffered by fadeOutRequest becomes a real fade-out only now,
						// between passes. fadeTime_ was reset by that request and has not grown
						// since, so the fade starts from full alpha.
						isFadeOutTrig_ = isFadeOutTrigBuffer_;
						//フェードアウトバッファはfalse
						isFadeOutTrigBuffer_ = false;
					}
				}

				//現在テキストの位置指定
				marqueeText_.transform.localPosition = new Vector3(localPosition_, marqueeText_.transform.localPosition.y, marqueeText_.transform.localPosition.z);
			}

			//フェードインアウトをトリガーの有効状態にする
			//delay_タイプ　<<<===  遅延フェード対応
			if (delayDisappearance)
			{
				delayDisappearanceElapsedTime += Time.deltaTime;

				if (delayDisappearanceTime < delayDisappearanceElapsedTime)
				{
					delayDisappearanceTime = 0.0f;
					delayDisappearanceElapsedTime = 0.0f;

					delayDisappearance = false;

					setActivate(false);
				}
			}

		}

		/// <summary>
		/// ２つの文字セットの中にストリング文字が存在する個数をカウントする
		/// </summary>
		/// <param name="_ss">比較する文字列</param>
		/// <param name="_cs">発見すしたい文字</param>
		/// <returns>カウント合わせ列</returns>
		int countString(string _ss, string _cs)
		{
			// Counts non-overlapping occurrences by how much the string shrinks when they are
			// removed. Example: "a\nb\nc" with "\n" gives (5 - 3) / 1 = 2. _cs must not be empty,
			// because Replace rejects an empty search string.
			return (_ss.Length - _ss.Replace(_cs, string.Empty).Length) / _cs.Length;
		}


		/// <summary>
		/// マーキーテキストの改行数をカウントする
		/// </summary>
		/// <param name="_ss">比較する文字列バッファー</param>
		/// <returns></returns>
		int countNewLine(string _ss)
		{
			// Counts lines in the label's current text as 1 plus every \n and \r, so a CRLF break
			// adds 2: "a\r\nb" gives 3.
			return 1 + countString(marqueeText_.text, "\n") + countString(marqueeText_.text, "\r");
		}

		/// <summary>
		/// マーキー用音声再生（チュートリアル）
		/// </summary>
		public void checkTutorialVoice()
		{
			//チュートリアル：アナウンス
			if (marqueeText_.text == Localization.Get("Tutorial_Serif_Movie02_03"))
			{
				// Each branch stops any playing voice, then plays the voice under the matched key
				// with s appended. Text that matches none of the keys leaves the voice alone.
				MainSoundManager.Instance_.StopVoice();
				MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie02_03s"));
			}
			else if (marqueeText_.text == Localization.Get("Tutorial_Serif_Movie02_04"))
			{
				MainSoundManager.Instance_.StopVoice();
				MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie02_04s"));
			}
			else if (marqueeText_.text == Localization.Get("Tutorial_Serif_Movie02_05"))
			{
				MainSoundManager.Instance_.StopVoice();
				MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Movie02_05s"));
			}
			else if (marqueeText_.text == Localization.Get("Tutorial_Serif_Teacher00_03"))
			{
				MainSoundManager.Instance_.StopVoice();
				MainSoundManager.Instance_.PlayVoice(Localization.Get("Tutorial_Serif_Teacher00_03s"));
			}
		}

		/// <summary>
		/// デリゲートの解放
		/// </summary>
		public void ReleaseDelegate()
		{
			// After this, no callback runs until one is registered again.
			marqueeScrollOutDelegate_ = null;

			marqueeScrollStopDelegate_ = null;

			marqueeFadeOutDelegate_ = null;
		}



		public void Hide()
		{
			// Hiding only drops the callbacks; visibility and fades do not change here.
			ReleaseDelegate();
		}
		public DG.Tweening.Tweener HideAnimation(DisplayStatus current, DisplayStatus target)
		{
			ReleaseDelegate();
			// No tween is created, so callers receive null.
			return null;
		}

		#region ICommonUI

		/// <summary>
		/// Show has no effect here; visibility comes from setActivate and the alpha fades.
		/// </summary>
		public void Show(DisplayStatus target)
		{
		}

		public DG.Tweening.Tweener ShowAnimation(DisplayStatus current, DisplayStatus target)
		{
			return null;
		}

		#endregion

	}
}
