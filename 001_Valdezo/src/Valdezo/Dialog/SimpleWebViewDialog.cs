/*
 * Shows a single web page inside a sliding dialog. OnAwake creates and wires the web view.
 * OpenDialog starts loading the URL when the open animation starts. The page is shown when the
 * second of two events happens: the load succeeding or the animation completing. wvClose_ blocks
 * any later show once closing begins. Closing, by button, app resume or page message, hides the
 * view, runs the close animation and then loads about:blank.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Dialog
{

/// <summary>
/// Webビュー一個のみの場合のダイアログ
/// </summary>
public class SimpleWebViewDialog : BaseDialog
{
	// Webビューダイアログのパス
	public const string DialogPath = "Prefab/Dialog/Dialogs/SimpleWebViewDialog";
	
	/// <summary>
	/// 描画するWebビューオブジェクト
	/// </summary>
	private UniWebView webViewObj_ = null;

	[SerializeField]
	private UIButton closeButton_;

	[SerializeField]
	private UISprite closeButtonSprite_;
	
	/// <summary>
	/// クローズボタンを押した時に実行するアクション
	/// </summary>
	private System.Action closeButtonAction_;

	/// <summary>
	/// クローズし終わった時に実行するアクション
	/// </summary>
	private	System.Action closeCompleteAction_;

	/// <summary>
	/// This is set as soon as closing starts; load callbacks, the delayed show and ShowWebView all
	/// check it, so nothing is shown again during or after the close.
	/// </summary>
	private bool wvClose_ = false;

	/// <summary>
	/// Makes CloseButtonDelegateMetod run once; it is set after the first close and nothing shown
	/// here clears it.
	/// </summary>
	private bool isClose_ = false;

	/// <summary>
	/// Webビューの応急処理用フラグ
	/// </summary>
	private bool isReadyVisibleWebView_ = false;

    /// <summary>
    /// Webダイアログが表示をスタートしており、Webビューが表示制御可能な状態を示す
    /// </summary>
    private bool isOpenedWebViewDialog_ = false;

	/// <summary>
	/// 開く時にLoadしたページの読み込みが成功したかを示す
	/// </summary>
	private bool isLoadedWebView_ = false;

	/// <summary>
	/// デバッグ用ログ出力関数
	/// </summary>
	/// <param name="name">Name.</param>
	private void OriginalDebug(string name)
	{
	}

	/// <summary>
	/// インスタンスが破棄される直前に呼ばれます.
	/// </summary>
	/// <remarks>
	/// ウェブビューを破棄するように実装.
	/// </remarks>
	private void OnDestroy()
	{
		// ウェブビューを削除
		if(webViewObj_ != null)
		{
			webViewObj_.CleanCache();
			Destroy (webViewObj_);
			webViewObj_ = null;
		}
	}
	/// <summary>
	/// Webビューを消す処理
	/// </summary>
	private void onCloseWebView()
	{
		if(webViewObj_ != null)
		{
			webViewObj_.url = string.Empty;
			webViewObj_.Load();
		}
	}
	
	protected override void OnAwake()
	{
		// The web view is created once and hidden here, before any OpenDialog call, and the dialog
		// is set to slide in from x -1900 to the origin.
		OriginalDebug ("OnAwake()");
		// WebViewの生成
		CreateWebView();

		// WebViewの初期化
		InitWebView();

		// ダイアログアニメーションの設定
		DialogAnimationParam_ = new DialogAnimationParam(new Vector2(-1900, 0),
                                                         Vector2.zero,
		                                                 1.0f, 1.0f, 
		                                                 1.0f, 1.0f,
		                                                 0.5f, 0.0f);
	}
	
	/// <summary>
	/// このダイアログを開く(URL指定可能バージョン)
	/// </summary>
	public void OpenDialog(string url, System.Action openComplete = null, System.Action closeButtonAction = null,
	                                   System.Action closeCompleteAction = null, bool isPlayOpenSe = false)
	{
		OriginalDebug ("OpenDialog()");

		// 生成した時、名無しオブジェクトだとわかりづらいので名前を付ける
		transform.name = "SimpleWebViewDialog";

		Utility.Utility.FitWebViewToScreen (webViewObj_, 0.93F);

		wvClose_ = false;

		// クローズボタンのデリゲートを設定
		SetDelegateCloseButton(closeButtonAction);

		// クローズした時に実行するアクションを設定
		closeCompleteAction_ = closeCompleteAction;

		// 実際に開く
		OpenDialog(()=>
		{
            // Animation finished: if the load already succeeded, show the view now; otherwise
            // OnLoadComplete shows it, because this flag is now set.
            isOpenedWebViewDialog_ = true;
			if (isLoadedWebView_ && !wvClose_ && webViewObj_ != null)
			{
				webViewObj_.Show();
			}
			OriginalDebug ("OpenDialog() tween complete!!");
			Utility.Utility.ExecuteAction(openComplete);

		}, ()=>
		{
			// ダイアログが開き始めた時に実行される処理をここに書く
			OriginalDebug("OpenDialog() tween start!");
			ShowWebView(url);
		}, isPlayOpenSe);
	}
	
	/// <summary>
	/// このダイアログを閉じる
	/// </summary>
	public void CloseDialog(System.Action complete, bool isdelete = false)
	{
		// wvClose_ is raised before hiding so a load that finishes during the close animation
		// cannot show the view again.
		wvClose_ = true;
		HideWebView ();
		base.CloseDialog(()=>
		{
			isOpenedWebViewDialog_ = false;
			Utility.Utility.ExecuteAction(complete);
            BlankView();
		}, null, true);
	}
	/// <summary>
	/// Webビューを生成する
	/// </summary>
	private void CreateWebView()
	{
		// The guard keeps a second web view from being created; the new view is parented to the
		// dialog's panel transform.
		if(webViewObj_ != null)
		{
			return;
		}
		OriginalDebug ("CreateWebView()");
		// Webビューを生成
		webViewObj_ = new GameObject("WebViewObject").AddComponent<UniWebView>();
		
		// Webビューの親はダイアログのパネルオブジェクトにする
		webViewObj_.transform.parent = CachedMyPanel_.cachedTransform;
	}
	/// <summary>
	/// Webビューの初期化処理
	/// </summary>
	public void InitWebView()
	{
		OriginalDebug ("InitWebView()");
		// Webビューからイベントを受け取れるように、通知を受け取るデリゲートを登録
		// 表示/非表示のイベントは登録しない
		webViewObj_.OnReceivedMessage += OnClickEvent;
        webViewObj_.OnLoadComplete += OnLoadComplete;
		webViewObj_.Hide ();
		webViewObj_.gameObject.SetActive (true);
		// スキームを設定
		setUrlSchem();
	}

	private void setUrlSchem()
	{
		webViewObj_.AddUrlScheme ("unity");
	}
	
	/// <summary>
	/// ウェブビューを非表示にする
	/// </summary>
	public void HideWebView()
	{
		OriginalDebug ("HideWebView()");
		if(webViewObj_ != null) 
		{
			webViewObj_.Hide();
			webViewObj_.gameObject.SetActive(false);
		}
		// 応急処理用フラグの初期化
		isReadyVisibleWebView_ = false;
	}

	/// <summary>
	/// True only while not closing, after the delayed show has marked the view ready, and after the
	/// open animation has completed.
	/// </summary>
	private bool IsPermitVisibleWebView()
	{
		if (wvClose_)
			return false;
		if(!isReadyVisibleWebView_ || !isOpenedWebViewDialog_)
		{
			return false;
		}

		OriginalDebug ("IsPermitVisibleWebView() true!!!");

		return true;
	}

	/// <summary>
	/// Webビューを表示する
	/// </summary>
	/// <param name="url">URL</param>
	public void ShowWebView(string url)
	{
		if (wvClose_) return;

		OriginalDebug("ShowWebView()");
		webViewObj_.gameObject.SetActive(true);
		webViewObj_.Hide();

		///////////////////////////////////
		// Jsなどのキャッシュ対策
		int gameTime = DataManager.GameTime;
		string wvUrl = string.Empty;
		if(url.Contains("?"))
		{
			// A d parameter from DataManager.GameTime defeats cached scripts, joined with & when a
			// query exists. With GameTime 125, integer division gives 2, so "page?x=1" becomes
			// "page?x=1&d=2" and "page" becomes "page?d=2".
			wvUrl = url + "&d=" + System.Convert.ToInt32(gameTime/60); 
		}
		else
		{
			wvUrl = url + "?d=" + System.Convert.ToInt32(gameTime/60); 
		}
		///////////////////////////////////

		// Urlを指定して表示処理を開始する
		isLoadedWebView_ = false;
		webViewObj_.url = wvUrl;
		webViewObj_.Load();
	}
	
    /// <summary>
    /// afterBackgroundIsCompletedをコールする前の応急処理
    /// </summary>
    /// <param name="interval">Interval.</param>
	private IEnumerator DelayShowWebView(float interval)
	{
		// After the wait the view is marked ready and, if IsPermitVisibleWebView agrees, loaded
		// again.
		yield return new WaitForSeconds(interval);
		if (!wvClose_)
		{
			OriginalDebug ("DelayShowWebView() complete");
			isReadyVisibleWebView_ = true;
			if(IsPermitVisibleWebView())
			{
				webViewObj_.Load ();
			}
		}
	}

	/// <summary>
	/// On success the view is shown only if the open animation already finished; otherwise the
	/// open-complete callback shows it using isLoadedWebView_. A failure only logs a warning.
	/// </summary>
	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		if (success) {
			if (wvClose_) return;
			isLoadedWebView_ = true;
			if (isOpenedWebViewDialog_) webView.Show();
		} else {
			Debug.Log.Warning("Something wrong in webview loading: " + errorMessage);
		}
	}

	/// <summary>
	/// ダイアログを閉じる時に実行するデリゲートを設定する
	/// </summary>
	/// <param name="action">Action.</param>
	public void SetDelegateCloseButton (System.Action action)
	{
		
		closeButtonAction_ = action;
		EventDelegate.Set(closeButton_.onClick, new EventDelegate.Callback(CloseButtonDelegateMetod));
	}

	/// <summary>
	/// Pausing does nothing; resuming the app closes the dialog through the same one-shot path as
	/// the close button.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (paused) {
			// ポーズされた時は何もしない
		} else {
			// アプリが復帰した時にwebviewを閉じる
			CloseButtonDelegateMetod();
		}
	}

	private void CloseButtonDelegateMetod ()
	{
		if (!isClose_) 
		{
			Utility.Utility.ExecuteAction (closeButtonAction_);
			onCloseWebView ();
			CloseDialog (closeCompleteAction_);
			isClose_ = true;
		}
	}
	/// <summary>
	/// WebviewからUnityへデータ受け渡しイベント
	/// </summary>
	/// <param name="webView">web view.</param>
	/// <param name="message">Message.</param>
	public void OnClickEvent(UniWebView webView, UniWebViewMessage message)
	{
		string messageReplace = string.Empty;
		// The command is the text after the scheme plus one separator, so raw "unity:foo" with
		// scheme "unity" gives "foo". With no scheme, or a raw message no longer than scheme plus
		// one, the text after "unity:" is used; with no match an empty command is passed on.
		if (!string.IsNullOrEmpty(message.scheme) && message.rawMessage.Length > message.scheme.Length + 1)
		{
			var q = message.rawMessage.IndexOf(message.scheme);
			if (q >= 0)
			{
				messageReplace = message.rawMessage.Substring(q + message.scheme.Length + 1);
			}
		}
		else
		{
			var t = message.rawMessage.IndexOf("unity:");
			if (t >= 0)
			{
				messageReplace = message.rawMessage.Substring(t + 6);
			}
		}
			
		TransitionUtility transUtil = new TransitionUtility ();
		// When TransitionUtility accepts the command, DelayClose runs three seconds later through
		// Invoke by method name.
		if (transUtil.TransitionDisplay (messageReplace))
			this.Invoke ("DelayClose", 3.0f);
	}

	private void DelayClose()
	{
		CloseDialog (closeCompleteAction_);
	}

	/// <summary>
	/// キャンペーンコードをJSに埋め込む.
	/// </summary>
	/// <param name="campaignCode">Campaign code.</param>
	public void SetEvaluateJS(string campaignCode){
		// Backslashes are doubled first, so the backslashes added for quotes and line breaks are
		// not doubled again. The result sits in a single-quoted JavaScript string set as
		// CampaignCode's content on load; a'b becomes a\'b, and null becomes empty.
		string escapedCode = campaignCode == null ? string.Empty
			: campaignCode.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		webViewObj_.EvaluatingJavaScript ("window.addEventListener('load', " + 
		 	"function() {document.getElementById('CampaignCode').innerHTML='" + escapedCode  + "';}, false);");
	}

	//WEBView空にする
	public void BlankView()
	{
		if(webViewObj_ != null) 
		{
			webViewObj_.url = "about:blank";
			webViewObj_.Load();
		}
	}
	public void CallFromJS(UniWebView webView, string message)
	{
	}

	public void WebViewDidStartedDelegate(string message)
	{
	}

	public void WebViewDidFinishedDelegate(string message)
	{
		// 開く時にLoadしたWebビューの表示直前に表示を許可
		if(wvClose_)return;
		// Webビューの読み込みが終わったら、表示するようにする
		StartCoroutine(DelayShowWebView(0.01f));
	}
	
 }
}
