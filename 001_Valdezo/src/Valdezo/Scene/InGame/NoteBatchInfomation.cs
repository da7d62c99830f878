/*
 * Holds one chart batch: the notes that share a start time, plus an end time, with each note's
 * button, pool type, BPM, sounds and flags. Start time and BPM are each stored as a double with a
 * cached float copy, written together through their setters. Batches sort by start time with a
 * small tolerance, while equality and hash use the exact start time; notes compare equal by button
 * type alone.
 */
using System.Collections.Generic;

namespace Valdezo.Scene.InGame
{

	/// <summary>
	/// Implements IComparable so a list of batches can be sorted by start time.
	/// </summary>
	public class NoteBatchInfomation : System.IComparable<NoteBatchInfomation>
	{

		public class NoteInfomation
		{

			/// <summary>
			/// A 1-based sequence number that NoteManagerBase assigns across the whole chart and
			/// later searches by.
			/// </summary>
			public int index_;

			public ButtonType buttonType_;
			public NoteType fireNoteType_;

			public float noteEndTime_;

			/// <summary>
			/// Written only through SetBpm, which keeps the float copy in step with this double.
			/// </summary>
			private double bpm_;
			private float floatBpm_;

			/// <summary>
			/// Notes with this flag are skipped when batches launch and when the fade list is
			/// built.
			/// </summary>
			public bool isResult_;

			public bool mirrorBallAction_;

			public float mirrorBallEffectTime_;

			public bool mirrorBallFlg_ = false;

			public bool		isEffectedMirrorBonus_;		// ミラーボーナスが適用されている音符？

			public List<string> playMusicList_ = new List<string>();	// NOTEで再生する音
			public List<ButtonType> skillIdList_ = new List<ButtonType>();	// 、発射したときにスキルを再生するNOTE
			public List<ButtonType> blowIdList_  = new List<ButtonType>();	// 、発射したときに風圧を放出するNOTE

			public bool		isEndNoteTerm_;		// 楽曲終了条件のNoteであるか？

			public void SetBpm(double value)
			{
				bpm_ = value;
				floatBpm_ = (float)bpm_;
			}

			public double GetDoubleBpm()
			{
				return bpm_;
			}

			public float GetFloatBpm()
			{
				return floatBpm_;
			}


			public override string ToString()
			{
				string printMusicList = "MusicList: ";
				foreach (string printMusic in playMusicList_)
				{
					printMusicList += printMusic + ", ";
				}
				return	string.Format(
					"ButtonType: " + buttonType_ +
					", FireNoteType: " + fireNoteType_ +
					", noteEndTime_: " + noteEndTime_ +
					", Bpm: " + bpm_ + ", " +
					printMusicList
					);
			}

			/// <summary>
			/// Only the button type is compared, so two notes on the same button with different
			/// times or sounds count as equal.
			/// </summary>
			public override bool Equals(object obj) {
				NoteInfomation info = obj as NoteInfomation;
				if(info == null) {
					return false;
				}

				return this.buttonType_ == info.buttonType_;
			}

			public override int GetHashCode() {
				return buttonType_.GetHashCode();
			}
		}

		public NoteBatchInfomation()
		{}

		public List<NoteInfomation> infomationList_ = new List<NoteInfomation>();

		private double startTime_;
		private float floatStartTime_;

		public float	endTime_;

		public void SetStartTime(double value)
		{
			startTime_ = value;
			floatStartTime_ = (float)startTime_;
		}

		public double GetDoubleStartTime()
		{
			return startTime_;
		}

		public float GetFloatStartTime()
		{
			return floatStartTime_;
		}

		public override string ToString()
		{
			string info = string.Empty;
			foreach (NoteInfomation noteInfomation in infomationList_)
			{
				info += noteInfomation.ToString();
			}
			return string.Format("NoteBatchInfomation: StartTime: " + startTime_ + ", EndTime " + endTime_ + " " + info);
		}

		//
		// 以降、整列用メソッド
		//

		/// <summary>
		/// ノーツ情報クラスの比較。
		/// </summary>
		/// <param name="obj">比較対象オブジェクト</param>
		/// <returns>整列順</returns>
		public int CompareTo(NoteBatchInfomation obj)
		{
			// 誤差範囲の整列順は同じ順にする
			if (System.Math.Abs(startTime_ - obj.startTime_) <= 0.000001)
			{
				// Start times within 0.000001 s sort as equal, e.g. 1.0000004 against 1.0 returns
				// 0.
				return 0;
			}

			// Otherwise batches are ordered by ascending start time.
			return startTime_.CompareTo(obj.startTime_);
		}

		public override bool Equals(object obj)
		{
			NoteBatchInfomation target = obj as NoteBatchInfomation;
			if (target == null)
			{
				return false;
			}

			// Exact comparison with no tolerance, matching the hash below.
			return startTime_.Equals(target.startTime_);
		}

		public override int GetHashCode()
		{
			return startTime_.GetHashCode();
		}
	}
}
