/*
 * Drives debug auto-play by starting event scripts one after another from Update, stepping the
 * script and avatar counters held on the DebugParam singleton. While IsEnable is true, each frame
 * runs the story, episode and action steppers in that order. Each stepper acts only when its own
 * DebugParam flag is set, and all three add to the one shared elapsedTime_ timer, which is reset
 * after every start. Story and episode starts clear IsEnable, so nothing more runs until it is set
 * again. Action starts keep IsEnable and instead wait for the script's end callback.
 */
using UnityEngine;
using Valdezo.EventScript;
using Valdezo.Scene;

/// <summary>
/// デバッグ用 オートプレイ.
/// </summary>
public class DebugAutoPlay : MonoBehaviour
{
	/// <summary>
	/// Gate for action auto-play. It is cleared when an avatar script starts and set again by
	/// SetEndAutoPlayAction, which is passed to StartScript as the end callback.
	/// </summary>
	private bool AutoPlayActionEnd = true;
	private float elapsedTime_;

	/// <summary>
	/// プロパティ オートプレイ有効.
	/// </summary>
	public bool IsEnable { get; set; }

	void Update ()
	{
		
		if (IsEnable)
		{
			UpdateAutoPlayStory();
			UpdateAutoPlayEpisode();
			UpdateAutoPlayAction();
		}
	}

	void UpdateAutoPlayStory()
	{
		if (Singleton<DebugParam>.Instance.AutoPlayStory)
		{
			this.elapsedTime_ += Time.deltaTime;
			if (this.elapsedTime_ > 1.0f)
			{
				// Post-increment: the script started uses the current index, and the stored index
				// moves on. After index 24 plays, the stored value is 25, so the check below
				// resets it to 1 and ends story auto-play.
				int sc = Singleton<DebugParam>.Instance.ScriptIndex++;
				
				EventManager2.Instance.StartScript(EventManager2.EventType.Story, 0, sc, null, GameManager.Displays.TheaterTop);
				
				this.elapsedTime_ = 0;
				IsEnable = false;

				if (Singleton<DebugParam>.Instance.ScriptIndex > 24)
				{
					Singleton<DebugParam>.Instance.ScriptIndex = 1;
					Singleton<DebugParam>.Instance.AutoPlayStory = false;
				}
			}
		}
	}

	void UpdateAutoPlayEpisode()
	{
		if (Singleton<DebugParam>.Instance.AutoPlayEpisode)
		{
			this.elapsedTime_ += Time.deltaTime;
			if (this.elapsedTime_ > 1.0f)
			{
				int sc = Singleton<DebugParam>.Instance.ScriptIndex++;
				int avatid = Singleton<DebugParam>.Instance.AvatarIndex;
				
				EventManager2.Instance.StartScript(EventManager2.EventType.Episode, avatid, sc, null, GameManager.Displays.TheaterTop);
				
				this.elapsedTime_ = 0;
				IsEnable = false;

				if (Singleton<DebugParam>.Instance.ScriptIndex > 10)
				{
					Singleton<DebugParam>.Instance.ScriptIndex = 1;
					Singleton<DebugParam>.Instance.AvatarIndex++;
					// After a batch of scripts, the avatar order past 7 runs 12, 13 and then 15.
					// Stepping past 15 ends episode auto-play.
					if (Singleton<DebugParam>.Instance.AvatarIndex == 8)
					{
						Singleton<DebugParam>.Instance.AvatarIndex = 12;
					}
					if (Singleton<DebugParam>.Instance.AvatarIndex == 14)
					{
						Singleton<DebugParam>.Instance.AvatarIndex = 15;
					}

					if (Singleton<DebugParam>.Instance.AvatarIndex > 15)
					{
						Singleton<DebugParam>.Instance.AutoPlayEpisode = false;
					}
				}
			}
		}
	}

	void UpdateAutoPlayAction()
	{
		if( !AutoPlayActionEnd )
		{
			return;
		}

		if (Singleton<DebugParam>.Instance.AutoPlayAction)
		{
			elapsedTime_ += Time.deltaTime;
			if (elapsedTime_ > 1.0f)
			{
				int sc = Singleton<DebugParam>.Instance.ScriptIndex++;
				int avatid = Singleton<DebugParam>.Instance.AvatarIndex;
				AutoPlayActionEnd = false;

                EventManager2.Instance.StartScript(EventManager2.EventType.Avatar, avatid, sc, SetEndAutoPlayAction, GameManager.Displays.None);
				
				elapsedTime_ = 0;

				if (Singleton<DebugParam>.Instance.ScriptIndex > 300)
				{
					Singleton<DebugParam>.Instance.ScriptIndex = 1;
					Singleton<DebugParam>.Instance.AvatarIndex++;
					if (Singleton<DebugParam>.Instance.AvatarIndex == 8)
					{
						Singleton<DebugParam>.Instance.AvatarIndex = 12;
					}
					if (Singleton<DebugParam>.Instance.AvatarIndex == 14)
					{
						Singleton<DebugParam>.Instance.AvatarIndex = 15;
					}
					
					if (Singleton<DebugParam>.Instance.AvatarIndex > 15)
					{
						Singleton<DebugParam>.Instance.AutoPlayAction = false;
					}
				}
			}
		}
	}

	void SetEndAutoPlayAction()
	{
		AutoPlayActionEnd = true;
	}
}
