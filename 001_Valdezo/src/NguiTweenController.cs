using UnityEngine;
using System.Collections.Generic;

public class NguiTweenController : MonoBehaviour {

	[SerializeField]
	UIPlayTween playTween;
	[SerializeField]
	List<int> tweenGroupList;
	[SerializeField]
	int currentGroupNo = -1;

	public int CurrentGroupNo {
		get {
			return currentGroupNo;
		}
		// Every assignment replays the group, even when the value is unchanged.
		set {
			currentGroupNo = value;
			Play();
		}
	}

	/// <summary>
	/// Returns false and logs an error when no UIPlayTween is assigned.
	/// </summary>
	bool Vaid()
	{
		if ( null == playTween )
		{
			Valdezo.Debug.Log.Error("playTween is not set.");
			return false;
		}

		return true;
	}


	// エディターのみの、値が変更されたときのハンドラー
	void OnValid()
	{
		// Playmode中でない かつ Inspector上のスクリプトが有効となっているなら
		if ( !Application.isPlaying && NGUITools.GetActive(this) )
		{
			Vaid();
		}
	}

	void Awake()
	{
		// 全部のTweenを無効にしておく
		// ※最初にセットしたTweenGroupと違うものでPlayTweenが無効になった時、
		// 違うTweenGroupの中に含まれているTweenは無効にならないため、
		// ここで無効にしておく。
		SetAllTweenEnabled(false);
		// プレイヤーのグループを-1に設定しておいてTweenGroupの指定に反応させない
		playTween.tweenGroup = -1;
	}

	void Start()
	{
		// Groups below 0 are not played at startup; the default -1 is skipped, while group 0
		// is played when it was stored.
		if ( 0 <= CurrentGroupNo  )
		{
			Play();
		}
	}

	void SetAllTweenEnabled(bool isEnabled)
	{
		// Includes tweens on this object itself, and only active children unless NGUI is told
		// otherwise.
		var allTween = this.gameObject.GetComponentsInChildren<UITweener>();
		foreach ( var tween in allTween )
		{
			tween.enabled = isEnabled;
		}
	}


	void Play()
	{
		playTween.tweenGroup = currentGroupNo;
		playTween.Play(true);
	}

}
