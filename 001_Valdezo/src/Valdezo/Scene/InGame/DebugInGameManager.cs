/*
 * Debug-play awake end: buttons and notes finish awake, starting IPower becomes the girl total
 * plus the costume value, then UI finishes and fresh score logic data is created.
 */
using UnityEngine;
using System.Collections;

namespace Valdezo.Scene.InGame
{
	public class DebugInGameManager : InGamePlayManager
	{
		protected override IEnumerator OnAwakeEnd ()
		{
			ButtonManager_.ExecAwakeEnd ();
			NoteManager_.ExecAwakeEnd ();
			// デバッグの場合のお霊力計算調整
			int iPower = 0;
			iPower += ButtonManager_.CalcGirlTotalIPower ();
			iPower += MusicManager_.CalcCostumeIPower ();
			InGameRecord_.InitializeIPower (iPower);
			UIManager_.ExecAwakeEnd ();
			InGameScoreLogicData_ = new InGameScoreLogicData ();
			yield break;
		}
	}
}
