/*
 * Test-play long note that records only judgment results, with zero score, damage and combo. A
 * miss at the head, or a timeout in the wait or stop state, logs Miss and deactivates the note.
 * Any other head result logs LongFlont and moves the note to Stop. The release then logs the final
 * result and deactivates it.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	public class NoteTestPlayLong : NoteLong
	{
		/// <summary>
		/// When the note times out before being touched, it logs a Miss, taking its button type
		/// from TargetButton_ rather than InfoData_.
		/// </summary>
		protected override void ExecOverWaitState ()
		{
			inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, TargetButton_.ButtonType_, 0, 0, false, 0, NoteType.Long, NoteResultType.Miss, NoteResultType.Miss, false, false));
			Deactivate(true);
		}

		/// <summary>
		/// A hold that is never released logs a Miss.
		/// </summary>
		protected override void ExecOverStopState ()
		{
			inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, 0, false, 0, NoteType.Long, NoteResultType.Miss, NoteResultType.Miss, false, false));
			Deactivate(true);
		}

		public override void ExecTouchBegan (Vector2 touchPos, NoteResultType result)
		{
			if(result == NoteResultType.None)	return;
			
			TargetButton_.PlayTapAnimation(result);
			
			switch(result)
			{
			// ミスはここで終わり.
			case NoteResultType.Miss:
				InfoData_.isResult_ = true;
				inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, 0, false, 0, NoteType.Long, NoteResultType.Miss, NoteResultType.Miss, false, false));
				Deactivate(true);
				break;
			// 直接ライフ減少ではなくOverExecState時に判断させる為にStateをStopに移行.
			default:
				// The first result slot is None and the second carries the head judgment.
				inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, 0, false, 0, NoteType.LongFlont, NoteResultType.None, result, false, false));
				State_ = NoteState.Stop;
				break;
			}
		}

		public override void ExecTouchMoved (Vector2 beganPos, Vector2 touchPos, NoteResultType result)
		{
			// none.
		}

		public override void ExecTouchEnded (Vector2 beganPos, Vector2 touchPos, NoteResultType result)
		{
			// Stop中のExecTouchBeganで既に最悪の判定取得済みなので未入力は考えない.
			if(result <= NoteResultType.Miss)	result = NoteResultType.Miss;
			
			TargetButton_.PlayTapAnimation(result);
			inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, 0, false, 0, NoteType.Long, NoteResultType.None, result, false, false));
			// 自身の削除.
			Deactivate(true);
		}
	}
}
