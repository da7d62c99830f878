/*
 * Normal-play note manager: the arrival time and the pool-size rate both come from SettingUtility,
 * keyed by the current music's resource ID and stage difficulty, so MusicManager's master data
 * must be loaded first.
 */
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    public class NotePlayManager : NoteManagerBase
    {

        private struct NoteSpeedUniqueKey
        {
            public int musicResourceId_;
            public Difficulty difficulty_;
        }

		protected override float GetNoteArrivalSecondByNoteSpeed()
		{
            NoteSpeedUniqueKey key = GenerateNoteSpeedUniqueKey();
            return SettingUtility.GetNoteSpeedSecond(key.musicResourceId_, key.difficulty_);
		}

        protected override float CalculateNoteInstancePoolRate()
        {
            NoteSpeedUniqueKey key = GenerateNoteSpeedUniqueKey();
            int noteSpeedNumInUserPrefs = SettingUtility.GetNoteSpeedFromUserPrefs( key.musicResourceId_, key.difficulty_ );
            float noteSpeedSecondByPref = SettingUtility.CalclateNoteSpeedSecond(noteSpeedNumInUserPrefs);

            Difficulty difficulty = key.difficulty_;
            var defaultNoteSpeedSecond = SettingUtility.CalclateNoteSpeedSecond(SettingUtility.GetDefaultNoteSpeed(difficulty));

            // The rate is the user's speed in seconds over the difficulty's default, never below
            // 1. A setting of 3.0 s against a 2.0 s default gives 1.5.
            if( noteSpeedSecondByPref <= defaultNoteSpeedSecond )
            {
                return 1f;
            }

            return noteSpeedSecondByPref / defaultNoteSpeedSecond;
        }

        private NoteSpeedUniqueKey GenerateNoteSpeedUniqueKey()
        {
            NoteSpeedUniqueKey key;

            key.musicResourceId_ = musicManager_.MasterMusic_.Music_recouce_id;
            // The stage's difficulty value is cast straight to the Difficulty enum.
            key.difficulty_ = (Difficulty)(musicManager_.MasterStage_.difficulty_);

            return key;
        }
    }
}
