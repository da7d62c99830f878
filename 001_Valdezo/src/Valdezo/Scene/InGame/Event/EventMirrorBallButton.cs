/*
 * Takes the mirror ball count from the current master stage, and logs an error and returns -9999
 * when no stage is set.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame.Event
{
	// イベントドロップボタンサブクラス
	public class EventMirrorBallButton : MirrorBallPlayButton
	{
		protected override int MirrorBallCount_
		{
			get
			{
				if(MusicManager_.MasterStage_ == null)
				{
					Debug.Log.Error("error");
					return -9999;
				}

				return MusicManager_.MasterStage_.mirrorBallCount_ ;
			}
		}
	}
}
