/*
 * Coroutine that applies a new display status. It changes the background only when the new ID is
 * nonzero and differs from the old one, and waits frame by frame for the load callback. It then
 * plays BGM chosen by the in-game clock, or stops any BGM when no track is named.
 */
using System;
using System.Collections;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Valdezo.Data;
using UnityEngine;


/// <summary>
/// 表示やサウンドの設定反映を行う
/// </summary>
public class DisplayBaseObjectSelector : MonoBehaviour {
    private readonly TimeSpan MorningStartTime_ = new TimeSpan(5, 0, 0); // 朝
    private readonly TimeSpan NightStartTime_ = new TimeSpan(19, 0, 0);  // 夜（BGMに夜が設定されていない場合はこの設定を無視する)

	
	/// <summary>
	/// 選択機能設定
	/// </summary>
	/// <returns>The selection setting.</returns>
	/// <param name="display_status">新しい設定.</param>
	/// <param name="display_status_old">古い設定.</param>
	public IEnumerator DisplaySelectionSetting(Valdezo.Scene.DisplayStatus display_status, Valdezo.Scene.DisplayStatus display_status_old ){
		// 背景
		if (display_status.BackgoundImageID != 0 && display_status.BackgoundImageID != display_status_old.BackgoundImageID) {
			// 背景セット完了したらtrueに
			bool backgrounSet = false;
			CommonUIManager.Instance_.Background_.SetById(display_status.BackgoundImageID, () => {
				backgrounSet = true;
			}, display_status.BackgoundImageBlur);
			// 待ち
			while (!backgrounSet) {
				// Yields one frame at a time; if the callback never runs, the coroutine never
				// reaches the BGM step.
				yield return null;
			}
		}

		// The "leave_music" value ends the coroutine here, so the current BGM keeps playing and
		// neither stop nor play runs.
		if (display_status.DisplayBGMNameEvening == "leave_music") {
			// BGM変更はしない
			yield break;
		}
		// ＢＧＭの再生管理
		// BGMの設定があるならばBGMを再生し、BGMの設定がないならば停止する
		if (display_status.DisplayBGMNameEvening != null) {
			MainSoundManager.Instance_.ForceStopAllDuringDLBGMObject ();	//DL中BGM停止
			// ゲーム内時間があるか
			if (DataManager.GameTime != 0) {
				DateTime NowTime = DataManager.Instance.GetGameTime ();		//ゲーム内時間取得
				TimeSpan JudgeTime = NowTime.TimeOfDay;	//朝夜判定時間
				// Daytime runs from 05:00 inclusive to 19:00 exclusive; for example 18:59 plays
				// the evening track, while 19:00 or 04:59 goes to the night branch.
				if (MorningStartTime_ <= JudgeTime && JudgeTime < NightStartTime_) {
					MainSoundManager.Instance_.PlayBGM (display_status.DisplayBGMNameEvening, 0.005f);
				} else {
					// 夜のBGMが設定されているかどうか
					if (display_status.DisplayBGMNameNight == null) {
						MainSoundManager.Instance_.PlayBGM (display_status.DisplayBGMNameEvening, 0.005f);
					} else {
						MainSoundManager.Instance_.PlayBGM (display_status.DisplayBGMNameNight, 0.005f);
					}
				}
			} else {
				MainSoundManager.Instance_.PlayBGM (display_status.DisplayBGMNameEvening, 0.005f);
			}
		} else {
			// 何か再生している可能性があるかもしれないから停止する
			if (MainSoundManager.Instance_.PlayBGMCount () != 0) {
				MainSoundManager.Instance_.StopBGM (0.005f);
			}
		}
	}
}
