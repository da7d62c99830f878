/*
 * Concrete MusicManager that builds the three in-game master objects from the music id and
 * difficulty in DataManager.InGamePrepareData. Each getter looks up the master record through
 * FindData, logs when the lookup returns null, and copies the needed fields into a new IG object.
 * InitializeInternalData stores that object on the base class.
 */
using Valdezo.Data;
using Valdezo.Debug;

namespace Valdezo.Scene.InGame {
    public class MusicPlayManager : MusicManager {
        /// <summary>
        /// Category copied here is what GetCostumeAttack compares costume categories against.
        /// </summary>
        protected override IGMasterMusic GetMasterMusic()
        {
            var musicId = DataManager.InGamePrepareData.MusicId_;
            var masterMusic = Utility.FindData.GetMasterMusic(musicId);
            if (masterMusic == null){ Log.Error("master was not found"); }

            var igMaster = new IGMasterMusic();
            igMaster.Music_id      = masterMusic.Music_id;
            igMaster.Category      = masterMusic.Category;
            igMaster.Music_recouce_id = masterMusic.Music_recouce_id;
            igMaster.Type          = masterMusic.Type;

            return igMaster;
        }


        /// <summary>
        /// Null entries in the list are skipped and the remaining avatar ids are added in list
        /// order. IsLikeMusic and CalcAvatarBonus search this avatarList.
        /// </summary>
        protected override IGMasterMusicForteAvatar GetMasterMusicForteAvatar()
        {
            var musicId = DataManager.InGamePrepareData.MusicId_;
            var list = Utility.FindData.GetMasterMusicForteAvatarList(musicId);
            if (list == null){ Log.Error("master was not found"); }

            var igMaster = new IGMasterMusicForteAvatar();
            list.ForEach(obj => {
                if(obj != null)
                {
                    igMaster.avatarList.Add(obj.Avatar_id);
                }
            });

            return igMaster;
        }


        /// <summary>
        /// The stage record is keyed by both music id and difficulty. The copied difficulty_ feeds
        /// GetDifficulyStr.
        /// </summary>
        protected override IGMasterStage GetMasterStage()
        {
            var musicId = DataManager.InGamePrepareData.MusicId_;
            var difficulty = DataManager.InGamePrepareData.Difficulty_;

            var masterStage = Utility.FindData.GetMasterStage(musicId, difficulty);
            if (masterStage == null){ Log.Error("master was not found"); }

            var igMaster = new IGMasterStage();
            igMaster.musicId_    = masterStage.Music_id;
            igMaster.difficulty_ = masterStage.Difficulty;

            igMaster.needLp_ = masterStage.Need_lp;

            // Rank thresholds run from C to SS for score and from C to S for combo, clear and
            // mirror targets.
            igMaster.scoreTargetC_  = masterStage.Score_target_c;
            igMaster.scoreTargetB_  = masterStage.Score_target_b;
            igMaster.scoreTargetA_  = masterStage.Score_target_a;
            igMaster.scoreTargetS_  = masterStage.Score_target_s;
            igMaster.scoreTargetSS_ = masterStage.Score_target_ss;

            igMaster.comboTargetC_  = masterStage.Combo_target_c;
            igMaster.comboTargetB_  = masterStage.Combo_target_b;
            igMaster.comboTargetA_  = masterStage.Combo_target_a;
            igMaster.comboTargetS_  = masterStage.Combo_target_s;

            igMaster.clearTargetC_  = masterStage.Clear_target_c;
            igMaster.clearTargetB_  = masterStage.Clear_target_b;
            igMaster.clearTargetA_  = masterStage.Clear_target_a;
            igMaster.clearTargetS_  = masterStage.Clear_target_s;

            igMaster.mirrorTargetC_  = masterStage.Mirror_target_c;
            igMaster.mirrorTargetB_  = masterStage.Mirror_target_b;
            igMaster.mirrorTargetA_  = masterStage.Mirror_target_a;
            igMaster.mirrorTargetS_  = masterStage.Mirror_target_s;
            // The mirror combo count is copied into mirrorBallCount_.
            igMaster.mirrorBallCount_ = masterStage.Mirror_combo_count;

            return igMaster;
        }
    }
}
