/*
 * Sets FxPro bloom from a list of time ranges ordered by start time. BloomParameter compares by
 * start time and treats nearly equal times as equal, so the list can be binary-searched, which
 * needs the list sorted by start time. Start applies initParameter_. Each ExecuteUpdate moves
 * currentTime_ forward and applies the range that contains it, or the initial parameters when no
 * range does. OnEnable reapplies for the current time; it runs before Start, so on the first
 * enable fx_ is still null and it does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Effect
{
    // Bloomのパラメータ情報
    public struct BloomParameter : System.IComparable<BloomParameter> {
        public Color bloomTint_; // 色味
        public float threshodld_; // Bloomの閾値、Colorのルミナンスがここで指定した値を超えたらブルームがかかる
        public float intansity_; // ブルームの強度
        public float softness_; // ブルームのソフトネス
        public float startTime_; // ブルーム開始時間
        public float endTime_; // ブルーム終了時間
		public bool isUseBloom_; // ブルームを使用するか

        public int CompareTo(BloomParameter other) {
			// Mathf.Approximately makes start times that differ only by float rounding count as
			// equal.
			if (Mathf.Approximately(startTime_, other.startTime_)) {
				return 0;
			}

			return startTime_.CompareTo(other.startTime_);
        }
    }

    // Bloomをコントロールするクラス
	public class BloomManager : MonoBehaviour
    {
		// 制御対象のFxPro
		private FxPro fx_;
        // カメラに初期でかけるBloomのパラメータ
        public BloomParameter initParameter_;
        // ブルームのエフェクトリスト
        public List<BloomParameter> specificParameterList_ = new List<BloomParameter>();
        // 現在の演奏時間
        public float currentTime_;

		void Start()
		{
			fx_ = GetComponent<FxPro>();

			if (fx_ != null)
			{
				setBloomParam(initParameter_, fx_);
			}
		}

		void OnEnable()
		{
			this.SetBloomParameter(this.currentTime_, true);
		}

        public void ExecuteUpdate(float deltaTime) {
			currentTime_ += deltaTime;
            SetBloomParameter(currentTime_);
        }

		/// <summary>
		/// BloomParameter単位で指定します。
		/// </summary>
		public void SetBloomParameter(BloomParameter param)
		{
			// Applies the given parameters directly, with no time lookup.
			setBloomParam (param, fx_);
		}
		
		/// <summary>
		/// 秒数で指定してください。
		/// </summary>
        public void SetBloomParameter(float time, bool isSetInitParam = false) {
			if (fx_ == null || specificParameterList_ == null)
			{
				return;
			}

			if (specificParameterList_.Count <= 0)
			{
				if (isSetInitParam)
				{
					SetBloomParameter (initParameter_);
				}

				return;
			}

			var findParameterTemp = new BloomParameter();
			findParameterTemp.startTime_ = time;
			// Example: ranges start at 0, 10 and 20. For time 15, BinarySearch returns ~2, the
			// index becomes 2, and the decrement picks the range at 10. For time -1, it returns
			// ~0, the index drops to -1 and is clamped to 0, and that range's start of 0 is after
			// the time, so the initial parameters apply.
			var index = specificParameterList_.BinarySearch(findParameterTemp);
			var isExactMatch = index >= 0;

			// マイナス値は返ってくると該当するものの無い値なので
			// ここでビット反転を起こして正の値に変換する
			if (index < 0)
			{
                // The complement is the index of the first entry that starts later than
                // time.
                index = ~index;
			}

            // サーチの結果、見つかった要素よりもtimeが大きい場合は
            // ArrayIndexOutOfBoundsExceptionになる可能性があるのでここで抑制する
			if (specificParameterList_.Count < index)
			{
                return;
			}

            // 一つ手前の設定値を使うためにここで要素数を往復
            if (!isExactMatch) {
                index--;
            }
            // 最後の要素も使うため、隙間が無くなるように1減らす
			index = index != specificParameterList_.Count ? index : index - 1;
			// 対象が負の値になることを防ぐ
			index = index > 0 ? index : 0;
			var param = specificParameterList_[index];
            // 対象のパラメータが範囲内にあるかどうか
            if (param.startTime_ <= time && param.endTime_ > time) {
				setBloomParam (param, fx_);
            }
            // 範囲内に無い場合は初期パラメータを食わせる
            else {
				setBloomParam(initParameter_, fx_);
            }
        }

		private void setBloomParam(BloomParameter param, FxPro target)
		{
			target.BloomParams.BloomIntensity = param.intansity_;
			target.BloomParams.BloomSoftness  = param.softness_;
			target.BloomParams.BloomThreshold = param.threshodld_;
			target.BloomParams.BloomTint      = param.bloomTint_;
			target.BloomEnabled = param.isUseBloom_;

			// ブルームを外す時は戻す
			if (!param.isUseBloom_)
			{
				// Turning bloom off calls Init(false); turning it on calls InitBloomParam.
				target.Init(false);
			}
			else
			{
				target.InitBloomParam();
			}
		}
    }
}
