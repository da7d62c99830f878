using UnityEngine;

namespace Valdezo.Scene.InGame.Event.Marathon
{
	/// <summary>
	/// Combo display that plays an effect each time the combo passes the next target from the event
	/// combo master.
	/// </summary>
	public class MarathonEventCombo : Combo
	{
		private const string AnimatorKey		= "Event_combo_point";
		private const string PrefabPath			= "Prefab/InGame/Marathon/EventComboPoint";

		private int index_;
		private Animator animator_;
		private MarathonEventManager marathonManager_;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="inGameManager">In game manager.</param>
		protected override void OnAwakeStart (InGameManagerBase inGameManager)
		{
			base.OnAwakeStart (inGameManager);
			marathonManager_ = inGameManager.GetComponent<MarathonEventManager> ();

			// エフェクトを作成する
			GameObject effectObj =  Instantiate (Resources.Load(PrefabPath),
				Vector3.one, Quaternion.identity) as GameObject;
			effectObj.layer = gameObject.layer;
			effectObj.transform.parent = transform;
			effectObj.transform.localScale = Vector3.one;
			// The local position is the centre of the combo number.
			effectObj.transform.localPosition = new Vector2 (90f, -25f);	// コンボ数字の中心、ジャスト位置
			animator_ = effectObj.GetComponent<Animator> ();
		}

		/// <summary>
		/// 実行更新
		/// </summary>
		/// <param name="addCombo">Add combo.</param>
		protected override void OnExecUpdate(int addCombo)
		{
			RecursiveUpdateScoreTarget (addCombo);
		}

		/// <summary>
		/// ターゲットのコンボを越えるたびに演出を再生する
		/// </summary>
		/// <param name="addCombo">Add combo.</param>
		private void RecursiveUpdateScoreTarget(int addCombo)
		{
			int targetCombo = GetTargetCombo ();
			if (-1 == targetCombo) {
				return;
			}
			// Stops at the first target not yet passed.
			if (!InGameUtility.IsOverTarget (targetCombo, addCombo, inGameRecord_.maxCombo_)) {
				return;
			}

			// ターゲットをこえた
			animator_.Play (AnimatorKey, 0, 0);
			index_ ++;
			// Calls itself so one update that passes several targets plays the effect once for
			// each.
			RecursiveUpdateScoreTarget (addCombo);
		}

		/// <summary>
		/// ターゲットのコンボを取得する
		/// </summary>
		/// <returns>The target combo.</returns>
		private int GetTargetCombo()
		{
			// Past the last master entry, and for an empty list, there is no target: -1.
			if (index_ >= marathonManager_.MasterEventCombo_.Count) {
				return -1;
			} else {
				return marathonManager_.MasterEventCombo_[index_].Combo;
			}
		}
	}
}
