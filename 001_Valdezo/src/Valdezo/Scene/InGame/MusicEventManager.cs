/*
 * Supplies the base MusicManager with master data for event play: each override reads the prepared
 * event ID, music ID and difficulty from DataManager.InGamePrepareData, looks up event-specific
 * rows through FindData, and copies their fields into new IGMasterMusic, IGMasterMusicForteAvatar
 * and IGMasterStage objects. The music and stage lookups adjust the event ID the same way first,
 * while the avatar list is found by music ID alone.
 */
using Valdezo.Data;

namespace Valdezo.Scene.InGame
{
    public class MusicEventManager : MusicManager
    {
        // [NOTES] クエストの曲情報を返す
        protected override IGMasterMusic GetMasterMusic()
        {
            int eventId = DataManager.InGamePrepareData.EventId_;
            int musicId = DataManager.InGamePrepareData.MusicId_;

			// エピソードの表示俺禿コード
			   if( DataManager.PlayerData.EventInfo.AlterDisplay == 1 ){
				   // When AlterDisplay is 1, only the last four decimal digits of the event ID are
				   // used for the lookup, e.g. 123045 becomes 3045.
				   eventId = eventId%10000;
			}

            // The row is keyed by both music and event ID, so the same music can carry different
            // data per event.
            MasterEventMusic master = Valdezo.Utility.FindData.GetMasterEventMusic(musicId, eventId);
            if (master == null)
            {
                Valdezo.Debug.Log.Error("master was not found");
            }

            IGMasterMusic igMaster = new IGMasterMusic();

            igMaster.Music_id = master.Music_id;
            igMaster.Category = master.Category;
            igMaster.Music_recouce_id = master.Music_recouce_id;
            igMaster.Type = master.Type;

            return igMaster;
        }

        // [NOTES] クエストの曲情報を返す
        protected override IGMasterMusicForteAvatar GetMasterMusicForteAvatar()
        {
            int musicId = DataManager.InGamePrepareData.MusicId_;
            // Unlike the music and stage lookups, the event ID plays no part here; every row for
            // the music ID is returned.
            System.Collections.Generic.List<MasterEventMusicForteAvatar> master = Valdezo.Utility.FindData.GetMasterEventMusicForteAvatarList(musicId);
            if (master == null)
            {
                Valdezo.Debug.Log.Error("master was not found");
            }

            IGMasterMusicForteAvatar igMaster = new IGMasterMusicForteAvatar();

            // Null rows are skipped, so the avatar list holds only IDs from real rows, in list
            // order.
            master.ForEach((obj) =>
            {
                if (obj != null)
                {
                    igMaster.avatarList.Add(obj.Avatar_id);
                }
            });

            return igMaster;
        }

        // [NOTES] クエストの難易度情報を返す
        protected override IGMasterStage GetMasterStage()
        {
            int eventId = DataManager.InGamePrepareData.EventId_;
            int musicId = DataManager.InGamePrepareData.MusicId_;
            // The prepared difficulty selects the stage row together with the music and the
            // adjusted event ID.
            int stage = DataManager.InGamePrepareData.Difficulty_;

			// エピソードの表示俺禿コード
			if (DataManager.PlayerData.EventInfo.AlterDisplay == 1)
			{
				// Same event ID reduction as in GetMasterMusic, applied before the stage lookup.
				eventId = eventId % 10000;
			}

            MasterEventStage master = Valdezo.Utility.FindData.GetMasterEventStage(musicId, eventId, stage);
            if (master == null)
            {
                Valdezo.Debug.Log.Error("master was not found");
            }

            IGMasterStage igMaster = new IGMasterStage();

            // A field-by-field copy from the master row. Names differ in places:
            // Mirror_combo_count lands in mirrorBallCount_.
            igMaster.musicId_ = master.Music_id;
            igMaster.difficulty_ = master.Difficulty;
            igMaster.needLp_ = master.Need_lp;
            igMaster.scoreTargetC_ = master.Score_target_c;
            igMaster.scoreTargetB_ = master.Score_target_b;
            igMaster.scoreTargetA_ = master.Score_target_a;
            igMaster.scoreTargetS_ = master.Score_target_s;
            igMaster.scoreTargetSS_ = master.Score_target_ss;
            igMaster.comboTargetC_ = master.Combo_target_c;
            igMaster.comboTargetB_ = master.Combo_target_b;
            igMaster.comboTargetA_ = master.Combo_target_a;
            igMaster.comboTargetS_ = master.Combo_target_s;
            igMaster.clearTargetC_ = master.Clear_target_c;
            igMaster.clearTargetB_ = master.Clear_target_b;
            igMaster.clearTargetA_ = master.Clear_target_a;
            igMaster.clearTargetS_ = master.Clear_target_s;
            igMaster.mirrorTargetC_ = master.Mirror_target_c;
            igMaster.mirrorTargetB_ = master.Mirror_target_b;
            igMaster.mirrorTargetA_ = master.Mirror_target_a;
            igMaster.mirrorTargetS_ = master.Mirror_target_s;
            igMaster.mirrorBallCount_ = master.Mirror_combo_count;

            return igMaster;
        }
    }
}
