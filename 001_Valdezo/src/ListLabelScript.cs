using UnityEngine;


//! ラベルのリスト用　クラス　
public class ListLabelScript : MonoBehaviour
{
	//! 初期位置
	private Vector3 initializePos_;

	//! UILabel
	private UILabel uiLabel_;

	//! クリック時実行されるイベント
	public EventDelegate clickEventDelegate_;

	//! UIスクロールビュー
	public UIScrollView uiScrollView_;

	/// <summary>
	/// Sets the initialize position.
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetInitializePosition(Vector3 value)
	{
		// Stored for Start, which applies it; setting it after Start has no effect.
		initializePos_ = value;
	}

	// Use this for initialization
	void Start()
	{
		//ポジションを初期化
		gameObject.transform.localPosition = initializePos_;

		//ボックスコライダーのサイズをUILabelのサイズに合わせる
		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
		uiLabel_ = gameObject.GetComponent<UILabel>();
		// The collider matches the printed text size so the tap area covers only the visible
		// label.
		boxCollider.size = new Vector3(uiLabel_.printedSize.x, uiLabel_.printedSize.y, 0);

		//タップを無視する
		boxCollider.isTrigger = true;

		//スクロールビューが設定されているならドラッガブルスクロールビューを紐付け
		if (uiScrollView_ != null)
		{
			//ドラッガブルスクロールビュー
			UIDragScrollView draggableScrollView = gameObject.GetComponent<UIDragScrollView>();
			// Assumes a UIDragScrollView is on the same object whenever a scroll view is assigned.
			draggableScrollView.scrollView = uiScrollView_;	
		}
	}

	/// <summary>
	/// On list button click.
	/// </summary>
	public void OnListButtonClick()
	{
		if(clickEventDelegate_ != null)
		{
			// Replaces the first delegate parameter with this label, so the target receives the
			// tapped object.
			EventDelegate.Parameter param = new EventDelegate.Parameter (gameObject , "LabelButton");
			clickEventDelegate_.parameters [0] = param;
			clickEventDelegate_.Execute ();
		}
	}
}
