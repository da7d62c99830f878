using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene;
using UnityEngine;

/// <summary>
/// デバッグ用パラメータ.
/// </summary>
public class DebugParam : Singleton<DebugParam>
{
	#region Enum Parameter

	/// <summary>
	/// デバッグタイプ列挙.
	/// </summary>
	public enum ModeType
	{
		/// <summary>
		/// 無し.
		/// </summary>
		None = 0,

		/// <summary>
		/// スクリプトデバック.
		/// </summary>
		ScriptDebug = 1,

		/// <summary>
		/// チュートリアルオートプレイ.
		/// </summary>
		TutorialAutoPlay = 2,

		/// <summary>
		/// ビューワー.
		/// </summary>
		Viewer = 3
	}

	#endregion

	#region Field Parmeter

	/// <summary>
	///読み込みスクリプトインデックス.
	/// </summary>
	public int ScriptIndex { get; set; }

	/// <summary>
	/// 読み込みアバターインデックス.
	/// </summary>
	public int AvatarIndex { get; set; }

	/// <summary>
	/// オートプレイフラグ.
	/// </summary>
	private bool autoPlay;

	/// <summary>
	/// フェード時間.
	/// </summary>
	public float FadeTime;

	/// <summary>
	/// プロパティ オートプレイ.
	/// </summary>
	public bool AutoPlay
	{
		get { return autoPlay; }
		set { autoPlay = value; }
	}

	/// <summary>
	/// プロパティ シナリオオートプレイ.
	/// </summary>
	public bool AutoPlayStory { get; set; }

	/// <summary>
	/// プロパティ エピソードオートプレイ.
	/// </summary>
	public bool AutoPlayEpisode { get; set; }

	/// <summary>
	/// プロパティ アクションオートプレイ.
	/// </summary>
	public bool AutoPlayAction { get; set; }

	/// <summary>
	/// プロパティ スクリプトデバックフラグ.
	/// </summary>
	public bool ScriptDebug { get; set; }

	/// <summary>
	/// プロパティ デバックモード.
	/// </summary>
	public ModeType Mode { get; set; }

	/// <summary>
	/// プロパティ チュートリアルオートプレイフラグ.
	/// </summary>
	public bool IsTutorialAutoPlay { get; set; }

	/// <summary>
	/// プロパティ シアタートップに移行.
	/// </summary>
	public bool IsGotoTheaterTop { get; set; }

	/// <summary>
	/// プロパティ ビューワー移行.
	/// </summary>
	public bool IsGotoViewer { get; set; }

	#endregion

	#region Initialize

	/// <summary>
	/// デバッグ用パラメータ初期化.
	/// </summary>
	public override void OnInitialize()
	{
		// Keeps the debug parameters alive across scene loads.
		DontDestroyOnLoad(this);
		ScriptDebug = false;
	}
	
	#endregion

	#region External Field Method

	/// <summary>
	/// シアタートップに行く.
	/// </summary>
	/// <returns>シアタートップに行くフラグ</returns>
	public bool GotoTheaterTop()
	{
		// Theater top takes priority over the viewer when both flags are set, and either route
		// marks the tutorial as cleared before fading.
		if (IsGotoTheaterTop)
		{
			// チュートリアルクリアフラグ設定
			DataManager.UserPreference.TutorialClearFlag = true;

			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterTop, Color.black, true, null);
			return true;
		}
		
		if (IsGotoViewer)
		{
			// チュートリアルクリアフラグ設定
			DataManager.UserPreference.TutorialClearFlag = true;
			
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterDebug, Color.black, true, null);
			return true;
		}
		
		// Both flags are cleared only on this path, where both were already false, so a taken
		// route leaves its flag set.
		IsGotoTheaterTop = false;
		IsGotoViewer = false;
		return false;
	}
	
	#endregion
}
