/*
 * Computes a fixed per-tap score from its components. The constructor combines the girl's terms,
 * the costume's terms and an avatar bonus once into two results: one for a matching attribute and
 * one for a mismatched attribute. GetFixScore picks between them, and ToString prints every term
 * to five decimals for inspection. The parameterless constructor leaves every value 0, so both
 * results are 0.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame {
	/// <summary>
	/// ポイントスコア扱うので計算用
	/// </summary>
	public class InGameScoreLogicData {

		#region プロパティー

		/// <summary>女の子のベース値</summary>
		public decimal GirlBaseScore_ { get; private set; }

		/// <summary>女の子の親密度補正値</summary>
		public decimal GirlFriendlyScore_ { get; private set; }

		/// <summary>女の子の属性補正値</summary>
		public decimal GirlAttrScore_ { get; private set; }

		/// <summary>女の子のリーダースキル補正値</summary>
		public decimal GirlLeaderSkillScore_ { get; private set; }

		/// <summary>女の子のゲストスキル補正値</summary>
		public decimal GirlGuestSkillScore_ { get; private set; }

		/// <summary>女の子の通常属性合算値</summary>
		public decimal GirlDiffAttrScore_ { get; private set; }

		/// <summary>女の子の同属性合算値</summary>
		public decimal GirlSameAttrScore_ { get; private set; }

		/// <summary>衣装のベース値</summary>
		public decimal CostumeBaseScore_ { get; private set; }

		/// <summary>衣装の衣装属性補正値</summary>
		public decimal CostumeAttrScore_ { get; private set; }

		/// <summary>衣装のセットアバター補正値</summary>
		public decimal CostumeSetAvatarScore_ { get; private set; }

		/// <summary>衣装の得意キャラ補正値</summary>
		public decimal CostumeLikeAvatarScore_ { get; private set; }

		/// <summary>衣装の合算値</summary>
		public decimal CostumeScore_ { get; private set; }

		/// <summary>アバターボーナス値</summary>
		public decimal AvatarBonus_ { get; private set; }

		/// <summary>通常属性合算値</summary>
		public decimal DiffAttrScore_ { get; private set; }

		/// <summary>同属性合算値</summary>
		public decimal SameAttrScore_ { get; private set; }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InGameScoreLogicData() { }

		/// <summary>
		/// InGameScoreLogicDataクラスのデフォルトコンストラクタ
		/// </summary>
		/// <param name="girlBaseScore">女の子のベース値</param>
		/// <param name="girlFriendlyScore">女の子の親密度補正値</param>
		/// <param name="girlAttrScore">女の子の属性補正値</param>
		/// <param name="girlLeaderSkillScore">女の子リーダースキル補正値</param>
		/// <param name="girlGuestSkillScore">女の子ゲストスキル補正値</param>
		/// <param name="costumeBaseScore">衣装のベース値</param>
		/// <param name="costumeAttrScore">衣装の属性補正値</param>
		/// <param name="costumeSetAvatarScore">衣装のセットアバター補正値</param>
		/// <param name="costumeLikeAvatarScore">衣装の得意キャラ補正値</param>
		/// <param name="avatarBonus">アバターボーナス値</param>
		public InGameScoreLogicData(decimal girlBaseScore, decimal girlFriendlyScore, decimal girlAttrScore, decimal girlLeaderSkillScore, decimal girlGuestSkillScore,
									decimal costumeBaseScore, decimal costumeAttrScore, decimal costumeSetAvatarScore, decimal costumeLikeAvatarScore,
									decimal avatarBonus) {

			GirlBaseScore_ = girlBaseScore;
			GirlFriendlyScore_ = girlFriendlyScore;
			GirlAttrScore_ = girlAttrScore;
			GirlLeaderSkillScore_ = girlLeaderSkillScore;
			GirlGuestSkillScore_ = girlGuestSkillScore;
			// The mismatched total leaves out the girl's attribute term, and the matching total on
			// the next line adds it. Example: base 1000, friendly 100, leader 50, guest 0 and
			// attribute 200 give 1150 and 1350.
			GirlDiffAttrScore_ = girlBaseScore + girlFriendlyScore + girlLeaderSkillScore + girlGuestSkillScore;
			GirlSameAttrScore_ = GirlDiffAttrScore_ + girlAttrScore;

			CostumeBaseScore_ = costumeBaseScore;
			CostumeAttrScore_ = costumeAttrScore;
			CostumeSetAvatarScore_ = costumeSetAvatarScore;
			CostumeLikeAvatarScore_ = costumeLikeAvatarScore;
			// All four costume terms, including the costume's attribute term, are summed into one
			// total that both results use.
			CostumeScore_ = costumeBaseScore + costumeAttrScore + costumeSetAvatarScore + costumeLikeAvatarScore;

			AvatarBonus_ = avatarBonus;

			// Both totals are multiplied by the bonus and the constant 0.0103, which ToString
			// labels the overall adjustment coefficient. Example: girl 1150, costume 500, bonus
			// 1.2 gives 1650 * 1.2 * 0.0103 = 20.394. A bonus of 0 makes both results 0, so a
			// neutral bonus is 1.
			DiffAttrScore_ = (GirlDiffAttrScore_  + CostumeScore_) * AvatarBonus_ * 0.0103M;
			SameAttrScore_ = (GirlSameAttrScore_ + CostumeScore_) * AvatarBonus_ * 0.0103M;
		}

		#endregion

		#region メソッド(public)

		/// <summary>
		/// 固定値を取得する
		/// </summary>
		/// <param name="isSameAttr">女の子と空き枠の属性が一致してるか</param>
		/// <returns>固定値</returns>
		public decimal GetFixScore(bool isSameAttr) {
			// Returns a value stored by the constructor without recomputing anything.
			if(isSameAttr) {
				return SameAttrScore_;
			}
			return DiffAttrScore_;
		}

		/// <summary>
		/// The coefficient is printed from its own literal here, so it has to be changed together
		/// with the two constructor lines. "N5" gives five decimals with group separators in the
		/// current culture.
		/// </summary>
		public override string ToString() {
			return string.Format("カードベース値:{0}\n" +
								 "好感度補正値:{1}\n" +
								 "属性一致補正値:{2}\n" +
								 "リーダースキル補正値:{3}\n" +
								 "ゲストスキル補正値:{4}\n" +
								 "属性不一致カード合算値:{5}\n" +
								 "属性一致カード合算値:{6}\n\n" +
								 "衣装ベース値:{7}\n" +
								 "衣装属性一致補正値:{8}\n" +
								 "衣装セットアバター補正値:{9}\n" +
								 "衣装得意キャラボーナス補正値:{10}\n" +
								 "衣装スコア合算値:{11}\n\n" +
								 "アバターボーナス値:{12}\n\n" +
								 "全体調整係数:{13}\n\n" +
								 "属性不一致タップ固定合算値:{14}\n" +
								 "属性一致タップ固定合算値:{15}",
					GirlBaseScore_.ToString("N5"),
					GirlFriendlyScore_.ToString("N5"), GirlAttrScore_.ToString("N5"),
					GirlLeaderSkillScore_.ToString("N5"), GirlGuestSkillScore_.ToString("N5"),
					GirlDiffAttrScore_.ToString("N5"), GirlSameAttrScore_.ToString("N5"),
					CostumeBaseScore_.ToString("N5"),
					CostumeAttrScore_.ToString("N5"), CostumeSetAvatarScore_.ToString("N5"),
					CostumeLikeAvatarScore_.ToString("N5"),
					CostumeScore_.ToString("N5"),
					AvatarBonus_.ToString("N5"),
					0.0103M.ToString("N5"),
					DiffAttrScore_.ToString("N5"), SameAttrScore_.ToString("N5"));
		}
		#endregion
	}
}
