/*
 * Wraps one costume for play. It resolves the costume's master, skill and performance-skill
 * records, derives type, value, trigger, end and category figures, and runs a three-stage cycle
 * for the performance skill. When the trigger countdown in DecreaseRemainTermValue reaches zero it
 * sets IsUseBlow_. ExecBlow then clears that flag and arms the end countdown, which
 * DecreaseRemainEndValue runs down to End. The trigger countdown does not move while the flag is
 * set or the end countdown is positive. INVALID_ID (-9999) marks a missing record or a zero id.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using Debug = UnityEngine.Debug;
using TutorialScene = TutorialTable;

namespace Valdezo.Scene.InGame {
	/// <summary>
	/// インゲーム内の衣装のデータクラス
	/// </summary>
	[Serializable]
	public class InGameCostumeData {
		#region 定数(private)

		/// <summary>無効なID</summary>
		private const int INVALID_ID = -9999;

		#endregion

		#region プロパティー

		/// <summary>衣装情報</summary>
		public CostumeInfo CostumeInfo_ { get; private set; }

		/// <summary>衣装マスター情報</summary>
		public MasterCostume MasterCostume_ { get; private set; }

		/// <summary>衣装スキルマスター情報</summary>
		public MasterCostumeSkill MasterCostumeSkill_ { get; private set; }

		/// <summary>演奏スキルマスター情報</summary>
		public MasterBlowSkill MasterBlowSkill_ { get; private set; }

		/// <summary>演奏スキルのタイプID</summary>
		public int BlowTypeId_ {
			get {
				if(MasterBlowSkill_ == null) {
					return INVALID_ID;
				}
				if(MasterBlowSkill_.Type_id == 0) {
					return INVALID_ID;
				}
				return MasterBlowSkill_.Type_id;
			}
		}

		/// <summary>演奏スキルのタイプ値</summary>
		public decimal BlowTypeValue_ {
			get {
				if(BlowTypeId_ == INVALID_ID) {
					return INVALID_ID;
				}
				// Type 2 returns Type_value as stored. Every other type is in ten-thousandths, so
				// 2500 gives 0.25.
				if(BlowTypeId_ == 2) {
					return MasterBlowSkill_.Type_value;
				}
				return (decimal)MasterBlowSkill_.Type_value / 10000;
			}
		}

		/// <summary>演奏スキルの発動条件ID</summary>
		public int BlowTermId_ {
			get {
				if(MasterBlowSkill_ == null) {
					return INVALID_ID;
				}
				if(MasterBlowSkill_.Term_id == 0) {
					return INVALID_ID;
				}
				return MasterBlowSkill_.Term_id;
			}
		}

		/// <summary>演奏スキルの発動条件値</summary>
		public float BlowTermValue_ {
			get {
				if(BlowTermId_ == INVALID_ID) {
					return INVALID_ID;
				}
				return MasterBlowSkill_.Term_value;
			}
		}

		/// <summary>演奏スキルの終了条件ID</summary>
		public int BlowEndId_ {
			get {
				if(MasterBlowSkill_ == null) {
					return INVALID_ID;
				}
				if(MasterBlowSkill_.End_id == 0) {
					return INVALID_ID;
				}
				return MasterBlowSkill_.End_id;
			}
		}

		/// <summary>演奏スキルの終了条件値</summary>
		public float BlowEndValue_ {
			get {
				if(BlowEndId_ == INVALID_ID) {
					return INVALID_ID;
				}

				var value = MasterBlowSkill_.End_value;
				// For end id 2 the stored value is divided by 10, so an End_value of 300 gives 30.
				if(BlowEndId_ == 2) {
					return value /= 10;
				}
				return value;
			}
		}

		/// <summary>対象効果ハッシュセット</summary>
		public HashSet<int> CategoryHashSet_ { get {
													// Built on first read and cached. Each character of
													// Category is parsed as one digit, so "24" gives {2,
													// 4}. An empty string yields an empty set, and a
													// missing skill record yields null.
													if(MasterBlowSkill_ == null) {
														return null;
													}
													if(categoryHashSet_ != null) {
														return categoryHashSet_;
													}
													categoryHashSet_ = new HashSet<int>();
													if(!string.IsNullOrEmpty(MasterBlowSkill_.Category)) {
														foreach(var c in MasterBlowSkill_.Category) {
															categoryHashSet_.Add(int.Parse(c.ToString()));
														}
													}
													return categoryHashSet_;
												}
											 }

		/// <summary>演奏スキルの使用中の発動条件値</summary>
		public float RemainTermValue_ {
			get {
				// The trigger countdown is gated on the type id, not the trigger id.
				if(BlowTypeId_ == INVALID_ID) {
					return INVALID_ID;
				}
				return remainTermValue_;
			}
			private set {
				if(BlowTypeId_ == INVALID_ID) {
					return;
				}
				remainTermValue_ = value;
			}
		}

		/// <summary>演奏スキルの使用中の終了条件値</summary>
		public float RemainEndValue_ {
			// Gated on the end id. Without one this reads INVALID_ID, which DecreaseRemainEndValue
			// treats as not running.
			get {
				if(BlowEndId_ == INVALID_ID) {
					return INVALID_ID;
				}
				return remainEndValue_;
			}
			private set {
				if(BlowEndId_ == INVALID_ID) {
					return;
				}
				remainEndValue_ = value;
			}
		}

		/// <summary>演奏スキルを使用したかどうかのフラグ</summary>
		public bool IsUseBlow_ {
			// Reads false whenever there is no type id, and writes are then ignored, so
			// ForceEnabled has no effect on such a costume.
			get {
				if(BlowTypeId_ == INVALID_ID) {
					return false;
				}
				return isUseBlow_;
			}
			private set {
				if(BlowTypeId_ == INVALID_ID) {
					return;
				}
				isUseBlow_ = value;
			}
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// InGameCostumeDataクラスのデフォルトコンストラクタ
		/// </summary>
		public InGameCostumeData() {
			// All four records are null, so every setter below ignores its write and the backing
			// fields keep 0, 0 and false.
			CostumeInfo_ = null;
			MasterCostume_ = null;
			MasterCostumeSkill_ = null;
			MasterBlowSkill_ = null;

			RemainTermValue_ = INVALID_ID;
			RemainEndValue_ = INVALID_ID;
			IsUseBlow_ = false;
		}

		/// <summary>
		/// InGameCostumeDataクラスのコンストラクタ
		/// </summary>
		/// <param name="playerCostumeId">衣装ID</param>
		public InGameCostumeData(string playerCostumeId) {
			// An unknown id returns early with every record null. DecreaseRemainTermValue then
			// reports None, and the other methods find no type or end id.
			var playerCostumeInfo = Valdezo.Utility.FindData.GetPlayerCostumeInfo(playerCostumeId);
			if(playerCostumeInfo == null) {
				return;
			}

			InitCostumeData(playerCostumeInfo);
		}

		/// <summary>
		/// InGameCostumeDataクラスのコンストラクタ
		/// </summary>
		/// <param name="masterCostumeId">衣装IDのマスタ情報</param>
		public InGameCostumeData(int masterCostumeId) {
			// Refuses to run once the tutorial state has reached EndTutorialTitle. Below that, it
			// builds a level-1 player record with skill level 1 and limit level 0 around the
			// master costume.
			if((int)DataManager.UserPreference.TutorialState >= (int)TutorialScene.TutorialState.EndTutorialTitle) {
				Log.Error("This Method is Used For TutorialOnly.");
				return;
			}
			var playerCostumeInfo = new PlayerCostumeInfo();
			playerCostumeInfo.MasterCostume = Valdezo.Utility.FindData.GetMasterCostume(masterCostumeId);
			playerCostumeInfo.CostumeInfo = new CostumeInfo(null);
			playerCostumeInfo.CostumeInfo.BlowSkillLevel = 1;
			playerCostumeInfo.CostumeInfo.CostumeId = masterCostumeId;
			playerCostumeInfo.CostumeInfo.BlowSkillLevel = 1;
			playerCostumeInfo.CostumeInfo.Level = 1;
			playerCostumeInfo.CostumeInfo.LimitLevel = 0;

			InitCostumeData(playerCostumeInfo);
		}

		/// <summary>
		/// InGameCostumeDataクラスのコンストラクタ
		/// </summary>
		/// <param name="costumeInfo">衣装情報</param>
		public InGameCostumeData(CostumeInfo costumeInfo) {
			var playerCostumeInfo = MasterDataUtility.GetCostume(costumeInfo);
			if(playerCostumeInfo == null) {
				return;
			}

			InitCostumeData(playerCostumeInfo);
		}
		#endregion

		#region メソッド(private)

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="playerCostumeInfo">衣装情報</param>
		private void InitCostumeData(PlayerCostumeInfo playerCostumeInfo) {
			CostumeInfo_ = playerCostumeInfo.CostumeInfo;
			MasterCostume_ = playerCostumeInfo.MasterCostume;
			// The costume skill is looked up by CostumeId, and the performance skill by that
			// skill's id and the costume's BlowSkillLevel. MasterCostumeSkill_ must be found for
			// the second lookup to run.
			MasterCostumeSkill_ = Valdezo.Utility.FindData.GetMasterCostumeSkill(CostumeInfo_.CostumeId);
			MasterBlowSkill_ = Valdezo.Utility.FindData.GetMasterBlowSkill(MasterCostumeSkill_.Blow_skill_id, CostumeInfo_.BlowSkillLevel);

			// The trigger countdown starts full, the end countdown at 0 and the flag cleared.
			RemainTermValue_ = BlowTermValue_;
			RemainEndValue_ = 0;
			IsUseBlow_ = false;
			return;
		}

		#endregion

		#region メソッド(public)

		/// <summary>
		/// 衣装スキルによってデクリメントされた発動条件値を扱うメソッド
		/// </summary>
		/// <param name="count">値</param>
		public TermState DecreaseRemainTermValue(float count) {
			if(MasterBlowSkill_ == null) {
				return TermState.None;
			}

			// Once enabled, the countdown stays frozen and AlreadyEnabled is returned until
			// ExecBlow or ForceEnd clears the flag.
			if(IsUseBlow_) {
				return TermState.AlreadyEnabled;
			}

			// While a fired effect's end countdown is still positive, Started is returned and the
			// trigger countdown does not move.
			if(!IsUseBlow_ && RemainEndValue_ > 0) {
				return TermState.Started;
			}

			// Example: trigger 20, remaining 4, count 5 reaches -1 and enables the skill. The
			// negative remainder is kept, because nothing here refills the countdown. Unless
			// ResetRemainTermValue is called, the next cycle enables on its first decrement.
			if((RemainTermValue_ -= count) <= 0) {
				IsUseBlow_ = true;
				return TermState.Enabled;
			}
			return TermState.NotYet;
		}

		/// <summary>
		/// 再生開始時点から発動条件値を巻き戻すメソッド
		/// </summary>
		public void ResetRemainTermValue() {
			// Apart from initialisation, this is the only method in the class that refills the
			// trigger countdown.
			RemainTermValue_ = BlowTermValue_;
		}

		/// <summary>
		/// 衣装スキルによってデクリメントされた終了条件値を扱うメソッド
		/// </summary>
		/// <param name="count">値</param>
		public EndState DecreaseRemainEndValue(float count) {
			// Does nothing while the skill waits to be fired or no effect is running. For a
			// costume without an end id the getter reads INVALID_ID, so this always returns
			// NotYet.
			if(IsUseBlow_ || RemainEndValue_ <= 0) {
				return EndState.NotYet;
			}

			if((RemainEndValue_ -= count) <= 0) {
				RemainEndValue_ = 0;
				IsUseBlow_ = false;
				return EndState.End;
			}
			return EndState.Continue;
		}

		/// <summary>
		/// 演奏スキルを実行する
		/// </summary>
		/// <returns>
		/// true:演奏スキルが実行できた
		/// false:演奏スキルが実行できなかった
		/// </returns>
		public bool ExecBlow() {
			// Only a costume whose trigger has completed can fire. Firing moves it from the
			// enabled stage to the running stage by loading the full end value.
			if(!IsUseBlow_) {
				return false;
			}

			IsUseBlow_ = false;
			RemainEndValue_ = BlowEndValue_;

			return true;
		}

		/// <summary>
		/// 強制的に衣装スキルを使用できる状態にさせるメソッド
		/// </summary>
		public void ForceEnabled() {
			// The setter ignores this for a costume with no type id.
			IsUseBlow_ = true;
			return ;
		}

		/// <summary>
		/// 強制的に衣装スキルを効果切れの状態にさせるメソッド
		/// </summary>
		public void ForceEnd() {
			// Drops both a running effect and any pending enabled state. The trigger countdown is
			// left as it is.
			RemainEndValue_ = 0;
			IsUseBlow_ = false;
			return ;
		}

		/// <summary>
		/// 発動条件状態
		/// </summary>
		public enum TermState {
			/// <summary>終了条件突入済み</summary>
			Started,
			/// <summary>使用可能</summary>
			Enabled,
			/// <summary>使用可能になりすでに終了</summary>
			AlreadyEnabled,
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

		/// <summary>対象効果ハッシュセット</summary>
		private HashSet<int> categoryHashSet_;

		/// <summary>演奏スキルの発動条件値の一時保存先</summary>
		private float remainTermValue_;

		/// <summary>演奏スキルの終了条件値の一時保存先</summary>
		private float remainEndValue_;

		/// <summary>演奏スキルを使用したかどうかのフラグ</summary>
		private bool isUseBlow_;
	}
}
