/*
 * Supplies the settings screen with four preset bundles, one per performance mode, plus timing and
 * note-speed parameters. Each preset names a mode, two cut-in toggles, a performance toggle and an
 * effect size; going from MostLight to HighProduction turns more toggles on and raises the effect
 * from Small to Large. Every field is static readonly and initialized in declaration order, so
 * derived values such as NoteSpeedRange and NoteSpeedStepSecond must stay below the fields they
 * read, or they would see zeros.
 */
using UnityEngine;

namespace Valdezo.Const
{
	/// <summary>
	/// 設定画面のパラメータ定数クラス
	/// </summary>
	public class SettingConst
	{
		/// <summary>
		/// Every member is static, so an instance created through this empty constructor carries no
		/// state.
		/// </summary>
		public SettingConst ()
		{
		}

		// 演出の状態に応じたパラメータ情報クラスの初期化データ
		public static readonly Utility.SettingPerformanceType MOSTLIGHT_MODESELECT = Utility.SettingPerformanceType.MostLight;
		/// <summary>
		/// MostLight has all three toggles Deactive and a Small effect; Light differs only by
		/// having PERFORMANCE set to Activate.
		/// </summary>
		public static readonly Utility.SettingToggleType MOSTLIGHT_CUTINSHOUT = Utility.SettingToggleType.Deactive;
		public static readonly Utility.SettingToggleType MOSTLIGHT_CUTINAPPEAL = Utility.SettingToggleType.Deactive;
		public static readonly Utility.SettingToggleType MOSTLIGHT_PERFORMANCE = Utility.SettingToggleType.Deactive;
		public static readonly Utility.SettingEffectType MOSTLIGHT_EFFECT = Utility.SettingEffectType.Small;
		public static readonly Utility.SettingPerformanceType LIGHT_MODESELECT = Utility.SettingPerformanceType.Light;
		public static readonly Utility.SettingToggleType LIGHT_CUTINSHOUT = Utility.SettingToggleType.Deactive;
		public static readonly Utility.SettingToggleType LIGHT_CUTINAPPEAL = Utility.SettingToggleType.Deactive;
		public static readonly Utility.SettingToggleType LIGHT_PERFORMANCE = Utility.SettingToggleType.Activate;
		public static readonly Utility.SettingEffectType LIGHT_EFFECT = Utility.SettingEffectType.Small;
		/// <summary>
		/// Standard adds CUTINAPPEAL and raises the effect to Medium; HighProduction below also
		/// activates CUTINSHOUT and uses Large.
		/// </summary>
		public static readonly Utility.SettingPerformanceType STANDARD_MODESELECT = Utility.SettingPerformanceType.Standard;
		public static readonly Utility.SettingToggleType STANDARD_CUTINSHOUT = Utility.SettingToggleType.Deactive;
		public static readonly Utility.SettingToggleType STANDARD_CUTINAPPEAL = Utility.SettingToggleType.Activate;
		public static readonly Utility.SettingToggleType STANDARD_PERFORMANCE = Utility.SettingToggleType.Activate;
		public static readonly Utility.SettingEffectType STANDARD_EFFECT = Utility.SettingEffectType.Medium;
		public static readonly Utility.SettingPerformanceType HIGHPRODUCTION_MODESELECT = Utility.SettingPerformanceType.HighProduction;
		public static readonly Utility.SettingToggleType HIGHPRODUCTION_CUTINSHOUT = Utility.SettingToggleType.Activate;
		public static readonly Utility.SettingToggleType HIGHPRODUCTION_CUTINAPPEAL = Utility.SettingToggleType.Activate;
		public static readonly Utility.SettingToggleType HIGHPRODUCTION_PERFORMANCE = Utility.SettingToggleType.Activate;
		public static readonly Utility.SettingEffectType HIGHPRODUCTION_EFFECT = Utility.SettingEffectType.Large;

		// ゲームのFps仕様(ゲームのFps値により、ノートの落下速度計算結果が変わる為)
		public static readonly int FPSNum = 60;
		public static readonly int ValueRange_TapTiming = 10;

		public static readonly int NoteSpeedSliderIntConvertFromPointVal = 10;


		/// <summary>
		/// 全体ノーツ速度設定最小値
		/// </summary>
		public static readonly int NoteSpeedMin = 0;
		/// <summary>
		/// 全体ノーツ速度設定最大値
		/// </summary>
		public static readonly int NoteSpeedMax = 100;
		/// <summary>
		/// 全体ノーツ速度設定ステップ値
		/// </summary>
		public static readonly int NoteSpeedStepValue = 5;
		/// <summary>
		/// 全体ノーツ速度設定範囲
		/// </summary>
		public static readonly int NoteSpeedRange = NoteSpeedMax - NoteSpeedMin;
		/// <summary>
		/// 全体ノーツ速度設定対応秒数の最小値
		/// </summary>
		public static readonly float NoteSpeedMinSecond = 1.75f;
		/// <summary>
		/// 全体ノーツ速度設定対応秒数の最大値
		/// </summary>
		public static readonly float NoteSpeedMaxSecond = 0.5f;
		/// <summary>
		/// 全体ノーツ速度設定対応秒数のステップ値
		/// </summary>
		public static readonly float NoteSpeedStepSecond = ((NoteSpeedMaxSecond - NoteSpeedMinSecond) / (NoteSpeedMax)) * NoteSpeedStepValue;
		/// <summary>
		/// 全体ノーツ速度設定対応秒数の間隔値
		/// </summary>
		public static readonly float NoteSpeedInterval = (NoteSpeedMaxSecond - NoteSpeedMinSecond) / (NoteSpeedMax);

		/// <summary>
		/// The per-difficulty defaults lie within NoteSpeedMin to NoteSpeedMax, and each is a
		/// multiple of NoteSpeedStepValue, 5. The second values above divide by NoteSpeedMax, which
		/// equals NoteSpeedRange only while NoteSpeedMin is 0: (0.5 − 1.75) / 100 = −0.0125 per
		/// unit and −0.0625 per 5-unit step, negative because NoteSpeedMaxSecond is the shorter
		/// time.
		/// </summary>
		public static readonly int NoteSpeedDefaultEasy = 20;
		public static readonly int NoteSpeedDefaultNormal = 40;
		public static readonly int NoteSpeedDefaultHard = 60;
		public static readonly int NoteSpeedDefaultExpert = 80;

	}
}
