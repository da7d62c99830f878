/*
 * Test-play normal note that logs judgment results to inGameManager_ with zero score, damage and
 * combo. A timeout while moving logs a Miss. Any touch result other than None is logged and the
 * note is deactivated.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	public class NoteTestPlayNormal : NoteNormal
	{
		protected override void ExecOverMoveState ()
		{
			inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, 0, false, 0, NoteType.Normal, NoteResultType.Miss, NoteResultType.Miss, false, false));
			Deactivate(true);
		}

		public override void ExecTouchBegan (Vector2 touchPos, NoteResultType result)
		{
			// On None the note stays active and unjudged.
			if(result == NoteResultType.None)
			{
				return;
			}
			
			InfoData_.isResult_ = true;
			
			inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, 0, false, 0, NoteType.Normal, NoteResultType.None, result, false, false));
			
			TargetButton_.PlayTapAnimation(result);

			// 自身の削除
			Deactivate(true);
		}

		public override void ExecTouchMoved (Vector2 beganPos, Vector2 touchPos, NoteResultType result)
		{
			// none.
		}

		public override void ExecTouchEnded (Vector2 beganPos, Vector2 touchPos, NoteResultType result)
		{
			// none.
		}
	}
}
