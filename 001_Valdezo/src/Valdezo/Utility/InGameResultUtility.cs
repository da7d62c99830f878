/*
 * Decides whether a finished stage earns the full-combo full-mirror bonus by combining the
 * judgement counts from the in-game result with the mirror rate returned when the stage closes.
 */
using Valdezo.Const;
using Valdezo.Debug;
using Valdezo.Data;

namespace Valdezo.Utility
{
	public static class InGameResultUtility
	{
		/// <summary>
		/// StageCloseとインゲームリザルトからフルコンフルミラーボーナスの発生を判定する
		/// </summary>
		public static bool IsFullComboFullMirrorBonusResultData( ResponseStageClose stageCloseDataForFullMirror, InGameResultData resultDataForFullCombo )
		{
			if ( stageCloseDataForFullMirror == null || resultDataForFullCombo == null )
			{
				return false;
			}

			// A full combo means no Miss, Bad or Good and at least one Great or Perfect, so a run
			// with no judged notes fails.
			bool result1 =
				resultDataForFullCombo.ResultMiss_ == 0 &&
				resultDataForFullCombo.ResultBad_ == 0 &&
				resultDataForFullCombo.ResultGood_ == 0 &&
				resultDataForFullCombo.ResultGreat_ + resultDataForFullCombo.ResultPerfect_ > 0;

			// This is an exact match, so a rate of 9999 fails.
			bool result2 = ( stageCloseDataForFullMirror.PlayMirrorRate == 10000 );

			if ( result1 == false )
			{
				return false;
			}
			else if ( result2 == false )
			{
				return false;
			}

			return true;
		}
	}
}
