/*
 * Wraps one card for play. It resolves the card's master, skill, normal-skill, leader-skill and
 * character records, derives skill type, value, trigger and category figures from them, and tracks
 * two countdowns for the normal skill. INVALID_ID (-9999) stands for a missing record or a zero id
 * throughout, and the derived getters pass it on instead of throwing. Callers feed progress into
 * DecreaseRemainTermValue, which on reaching zero reloads the trigger value and rolls the skill's
 * rate. SetRemainEndValue arms a duration that DecreaseRemainEndValue counts down to End. The
 * parameterless constructor builds a card with no skills.
 */
using System;
using Valdezo.Debug;
using Valdezo.Utility;
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.InGame {
	/// <summary>
	/// インゲーム内のカードのデータクラス
	/// </summary>
	[Serializable]
	public class InGameCardData {

		#region 定数(private)

		/// <summary>無効なID</summary>
		private const int INVALID_ID = -9999;

		/// <summary>プロデュース外のプレイヤーカードID</summary>
		private const string ZERO_ID = "-99999";

		/// <summary>プロデュース外のカードID</summary>
		private const int NO_CARD_ID = 100000000;

		#endregion

		#region プロパティー

		/// <summary>カード情報</summary>
		public CardInfo CardInfo_ { get; private set; }

		/// <summary>カードマスター情報</summary>
		public MasterCard MasterCard_ { get; private set; }

		/// <summary>カードスキルマスター情報</summary>
		public MasterCardSkill MasterCardSkill_ { get; private set; }

		/// <summary>通常スキルマスター情報</summary>
		public MasterNormalSkill MasterNormalSkill_ { get; private set; }

		/// <summary>リーダースキルマスター情報</summary>
		public MasterLeaderSkill MasterLeaderSkill_ { get; private set; }

		/// <summary>キャラマスター情報</summary>
		public MasterCharacter MasterCharacter_ { get; private set; }

		/// <summary>通常スキルのタイプID</summary>
		public int NormalSkillTypeId_ {
			// A zero Type_id in the master is treated the same as having no skill, so callers see
			// either a real type or INVALID_ID.
			get {
				if(MasterNormalSkill_ == null) {
					return INVALID_ID;
				}
				if(MasterNormalSkill_.Type_id == 0) {
					return INVALID_ID;
				}
				return MasterNormalSkill_.Type_id;
			}
		}

		/// <summary>通常スキルのタイプ値</summary>
		public decimal NormalSkillTypeValue_ {
			get {
				// The sentinel comes back as the decimal -9999, so callers must compare against it
				// rather than assume a non-negative value.
				if(NormalSkillTypeId_ == INVALID_ID) {
					return INVALID_ID;
				}
				// Types 2 to 4 store their value in tenths: a Type_value of 15 yields 1.5. Every
				// other type returns the stored value unchanged.
				if(2 <= NormalSkillTypeId_ && NormalSkillTypeId_ <= 4) {
					return (decimal)MasterNormalSkill_.Type_value / 10;
				}
				return (decimal)MasterNormalSkill_.Type_value;
			}
		}

		/// <summary>通常スキルの発動条件ID</summary>
		public int NormalSkillTermId_ {
			get {
				if(MasterNormalSkill_ == null) {
					return INVALID_ID;
				}
				if(MasterNormalSkill_.Term_id == 0) {
					return INVALID_ID;
				}
				return MasterNormalSkill_.Term_id;
			}
		}

		/// <summary>通常スキルの発動条件値</summary>
		public float NormalSkillTermValue_ {
			get {
				if(NormalSkillTermId_ == INVALID_ID) {
					return INVALID_ID;
				}
				return MasterNormalSkill_.Term_value;
			}
		}

		/// <summary>対象効果ハッシュセット</summary>
		public HashSet<int> NormalSkillCategory_ {
			// Built on first read and cached in normalSkillCategory_. Each character of the
			// Category string is parsed as one digit, so "13" gives {1, 3} and a repeated digit
			// collapses into one entry. An empty or null string yields an empty set, while a
			// missing skill record yields null.
			get {
				if(MasterNormalSkill_ == null) {
					return null;
				}
				if(normalSkillCategory_ != null) {
					return normalSkillCategory_;
				}
				normalSkillCategory_ = new HashSet<int>();
				if(!string.IsNullOrEmpty(MasterNormalSkill_.Category)) {
					foreach(var c in MasterNormalSkill_.Category) {
						normalSkillCategory_.Add(int.Parse(c.ToString()));
					}
				}
				return normalSkillCategory_;
			}
		}
		
		/// <summary>リーダースキルのタイプID</summary>
		public int LeaderSkillTypeId_ {
			get {
				if(MasterLeaderSkill_ == null) {
					return INVALID_ID;
				}
				if(MasterLeaderSkill_.Type_id == 0) {
					return INVALID_ID;
				}
				return MasterLeaderSkill_.Type_id;
			}
		}

		/// <summary>リーダースキルのタイプ値</summary>
		public decimal LeaderSkillTypeValue_ {
			get {
				if(LeaderSkillTypeId_ == INVALID_ID) {
					return INVALID_ID;
				}
				// Leader values are stored in ten-thousandths: a Type_value of 1500 becomes 0.15.
				return (decimal)MasterLeaderSkill_.Type_value / 10000;
			}
		}

		/// <summary>対象効果ハッシュセット</summary>
		public HashSet<int> LeaderSkillCategory_ {
			get {
				if(MasterLeaderSkill_ == null) {
					return null;
				}
				if(leaderSkillCategory_ != null) {
					return leaderSkillCategory_;
				}

				leaderSkillCategory_ = new HashSet<int>();
				if(!string.IsNullOrEmpty(MasterLeaderSkill_.Category)) {
					foreach(var c in MasterLeaderSkill_.Category) {
						leaderSkillCategory_.Add(int.Parse(c.ToString()));
					}
				}
				return leaderSkillCategory_;
			}
		}

		/// <summary>通常スキルの使用中の発動条件値</summary>
		public float RemainTermValue_ { get {
												// Reads INVALID_ID whenever the skill has no trigger
												// id. The setter below ignores writes in that case,
												// so the parameterless constructor's assignment
												// leaves the field at 0.
												if(NormalSkillTermId_ == INVALID_ID) {
													return INVALID_ID;
												}
												return remainTermValue_;
											}
										private set {
														if(NormalSkillTermId_ == INVALID_ID) {
															return;
														}
														remainTermValue_ = value;
													}
									  }

		/// <summary>通常スキルの使用中の終了条件値</summary>
		public float RemainEndValue_ { get {
												// A duration is exposed only for types 2 to 4. Note
												// that this getter checks the type id, while the
												// setter checks the trigger id.
												if(NormalSkillTypeId_ == INVALID_ID) {
													return INVALID_ID;
												}
												if(NormalSkillTypeId_ < 2 || NormalSkillTypeId_ > 4) {
													return INVALID_ID;
												}
												return remainEndValue_;
											}
										private set {
														if(NormalSkillTermId_ == INVALID_ID) {
															return;
														}
														remainEndValue_ = value;
													}
									  }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// InGameCardDataクラスのデフォルトコンストラクタ( プロデュース外の場合 )
		/// </summary>
		public InGameCardData() {
			// Builds a card record carrying the ZERO_ID and NO_CARD_ID markers and category 4,
			// with every skill and character reference null, so the skill getters return
			// INVALID_ID or null.
			CardInfo_ = new CardInfo(null);
			CardInfo_.PlayerCardId = ZERO_ID;
			CardInfo_.CardId = NO_CARD_ID;

			MasterCard_ = new MasterCard();
			MasterCard_.Card_id = NO_CARD_ID;
			MasterCard_.Category = 4;
			MasterCardSkill_ = null;
			MasterNormalSkill_ = null;
			MasterLeaderSkill_ = null;
			MasterCharacter_ = null;

			// Both setters require a trigger id. With no normal skill both writes are ignored and
			// the backing fields stay 0.
			RemainTermValue_ = INVALID_ID;
			RemainEndValue_ = 0;
		}

		/// <summary>
		/// InGameCardDataクラスのコンストラクタ
		/// </summary>
		/// <param name="playerCardId">カードID</param>
		public InGameCardData(string playerCardId) {
			// For an unknown id the error is logged and every property stays null. Because
			// MasterCardSkill_ is then null, the Decrease, Set and Force methods do nothing.
			var playerCardInfo = Valdezo.Utility.FindData.GetPlayerCardInfo(playerCardId);
			if(playerCardInfo == null) {
				Log.Error("存在しないplayCardIdが渡された。playerCardId : " + playerCardId);
				return;
			}

			InitCardData(playerCardInfo);
		}

		/// <summary>
		/// InGameCardDataクラスのコンストラクタ
		/// </summary>
		/// <param name="cardInfo">カード情報</param>
		public InGameCardData(CardInfo cardInfo) {
			var playerCardInfo = MasterDataUtility.GetCard(cardInfo);
			if(playerCardInfo == null) {
				Log.Error("存在しないplayCardIdが渡された。cardInfo : " + cardInfo.ToString());
				return;
			}

			InitCardData(playerCardInfo);
		}
		#endregion
		
		#region メソッド(private)

		/// <summary>
		/// カード情報から初期化設定を行う
		/// </summary>
		/// <param name="playerCardInfo">カード情報</param>
		private void InitCardData(PlayerCardInfo playerCardInfo) {
			// The normal skill is looked up by its id and the card's NormalSkillLevel, the leader
			// skill by id alone. MasterCardSkill_ must be non-null here since its ids are read
			// directly. The trigger countdown starts full, and the duration starts at 0, which
			// DecreaseRemainEndValue reads as not running.
			CardInfo_ = playerCardInfo.CardInfo;
			MasterCard_ = playerCardInfo.MasterCard;
			MasterCardSkill_ = playerCardInfo.MasterCardSkill;
			MasterNormalSkill_ = Valdezo.Utility.FindData.GetMasterNormalSkill(MasterCardSkill_.Normal_skill_id, CardInfo_.NormalSkillLevel);
			MasterLeaderSkill_ = Valdezo.Utility.FindData.GetMasterLeaderSkill(MasterCardSkill_.Leader_skill_id);
			MasterCharacter_ = Valdezo.Utility.FindData.GetMasterCharacter(MasterCard_.Character_id);

			RemainTermValue_ = NormalSkillTermValue_;
			RemainEndValue_ = 0;
			return;
		}

		#endregion

		#region メソッド(public)

		/// <summary>
		/// 通常スキルによってデクリメントされた発動条件値を扱うメソッド
		/// </summary>
		/// <param name="count">値</param>
		public TermState DecreaseRemainTermValue(float count) {
			// A card with no skill record or no trigger condition never triggers.
			if(MasterCardSkill_ == null || NormalSkillTermId_ == INVALID_ID) {
				return TermState.None;
			}

			// The countdown is reduced in place. On reaching zero or below it is refilled to the
			// full trigger value before the roll, so any overshoot is dropped. Example: trigger
			// 10, remaining 3, count 5 gives -2, which is reset to 10 and then rolled.
			if((RemainTermValue_ -= count) <= 0) {
				RemainTermValue_ = NormalSkillTermValue_;
				// The integer form of Random.Range returns 0 to 9999, so Rate reads in
				// ten-thousandths. A Rate of 3000 succeeds on rolls 0 through 3000, which is 3001
				// outcomes in 10000.
				return UnityEngine.Random.Range(0, 10000) > MasterNormalSkill_.Rate ? TermState.Failure : TermState.Success;
			}
			return TermState.NotYet;
		}
		
		/// <summary>
		/// 通常スキルによってデクリメントされた終了条件値を扱うメソッド
		/// </summary>
		/// <param name="count">値</param>
		public EndState DecreaseRemainEndValue(float count) {
			if(MasterCardSkill_ == null) {
				return EndState.None;
			}
			
			// A duration of 0 or less means no effect is running, so NotYet is returned without
			// decrementing. For skill types outside 2 to 4 the getter reads INVALID_ID, so those
			// cards always land here.
			if(RemainEndValue_ <= 0) {
				return EndState.NotYet;
			}

			// When the duration runs out it is clamped to 0 and End is reported once. Later calls
			// return NotYet until SetRemainEndValue arms it again.
			if((RemainEndValue_ -= count) <= 0) {
				RemainEndValue_ = 0;
				return  EndState.End;
			}
			return EndState.Continue;
		}

		/// <summary>
		/// 終了条件値を設定する
		/// </summary>
		/// <param name="endValue">終了条件値</param>
		public void SetRemainEndValue(float endValue) {

			if(MasterCardSkill_ == null) {
				return;
			}
			
			// The property setter ignores this value when the skill has no trigger id.
			RemainEndValue_ = endValue;
		}
		
		/// <summary>
		/// 強制的に通常スキルの開始状態にさせるメソッド
		/// </summary>
		public void ForceStart() {
			if(MasterCardSkill_ == null) {
				return ;
			}

			// Refills the trigger countdown to its full value. The duration is left as it is.
			RemainTermValue_ = NormalSkillTermValue_;
		}

		/// <summary>
		/// 強制的に通常スキルの終了状態にさせるメソッド
		/// </summary>
		public void ForceEnd() {
			if(MasterCardSkill_ == null) {
				return ;
			}

			// Clearing the duration makes the next DecreaseRemainEndValue return NotYet, so no End
			// is reported for the cut-short effect.
			SetRemainEndValue(0f);
		}

		/// <summary>
		/// 発動条件状態
		/// </summary>
		public enum TermState {
			/// <summary>すでに終了条件値に突入していた</summary>
			Already,
			/// <summary>判定成功</summary>
			Success,
			/// <summary>判定失敗</summary>
			Failure,
			/// <summary>発動条件値にならず</summary>
			NotYet,
			/// <summary>強制的にスキル効果を切れさせるため</summary>
			None
		}
		
		/// <summary>
		/// 終了条件状態
		/// </summary>
		public enum EndState {
			/// <summary>終了条件値の減少途中</summary>
			Continue,
			/// <summary>終了条件値に達した</summary>
			End,
			/// <summary>終了条件値にならず　又はすでに終了</summary>
			NotYet,
			/// <summary>強制的にスキル効果を切れさせるため</summary>
			None
		}

		#endregion
		
		
		/// <summary>
		/// Caches for the two category getters, filled on first read and not rebuilt afterwards.
		/// </summary>
		private HashSet<int> normalSkillCategory_;
		private HashSet<int> leaderSkillCategory_;

		/// <summary>通常スキルの発動条件値の一時保存先</summary>
		private float remainTermValue_;

		/// <summary>通常スキルの終了条件値の一時保存先</summary>
		private float remainEndValue_;
	}
}
