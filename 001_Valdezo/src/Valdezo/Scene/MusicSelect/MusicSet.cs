/*
 * Gathers, for one music id, its master_music row, its profile, its place among musics of the same
 * master type and four per-difficulty entries into one object for music select. CreateMusicSet
 * drives the build: it looks up the master row, copies the profile text, counts the list position,
 * then calls CreateDifficulty once for each difficulty value from 1 to 4. Each difficulty takes
 * its targets from master_stage, its first rewards from the first-reward master and its results
 * from the player's stage list. The music counts as enabled when any difficulty was found in that
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Scene.MusicSelect
{
    /// <summary>
    /// A music as music select shows it: its master rows, its profile and, per difficulty, the
    /// targets and the player's results.
    /// </summary>
    public class MusicSet
    {
        /// <summary>
        /// One difficulty of the music: the stage targets (c, b, a, s and, for score, ss) and the
        /// player's results on it.
        /// </summary>
        public class Difficulty
        {
            /// <summary>
            /// Difficulty values of the master rows beyond the four stages.
            /// </summary>
            public enum DifficultyType
            {
                /// <summary>
                /// Lies outside the values 1 to 4 that CreateMusicSet passes to CreateDifficulty,
                /// so no slot of difficulty is built from it here.
                /// </summary>
                ALL = 9,
            }

            /// <summary>
            /// Set only when the player's stage list holds this music and difficulty; otherwise it
            /// stays false and every result field below stays 0.
            /// </summary>
            public bool isEnable;
            public int playCount;
            public int clearCount;
            public int highScore;
            public int highCombo;
            public int highMirrorRate;
            public int targetRankScore;
            public int targetRankCombo;
            public int targetRankMirror;
            public int targetRankClear;
            public int targetFullFullCount;
            /// <summary>
            /// Indexed c, b, a, s, ss; all five stay 0 when master_stage has no row for this
            /// difficulty.
            /// </summary>
            public int[] scoreTarget = new int[5];
            /// <summary>
            /// Indexed c, b, a, s, as are mirrorTarget and clearTarget; all stay zero when no
            /// master_stage row matches.
            /// </summary>
            public int[] comboTarget = new int[4];
            public int[] mirrorTarget = new int[4];
            public int[] clearTarget = new int[4];
            /// <summary>
            /// Holds every first-reward row for this music and difficulty value; when none match it
            /// is an empty list, not null.
            /// </summary>
            public List<MasterStageFirstReward> firstReward = new List<MasterStageFirstReward>();
        }

        /// <summary>
        /// Easy, normal, hard and expert.
        /// </summary>
        public const int DIFFICULTY_NUM = 4;

        public int music_id;
        public int music_resource_id;
        /// <summary>
        /// Holds the PlayType passed to CreateMusicSet, not master.Type; master.Type only decides
        /// list_number and total_list_number.
        /// </summary>
        public int type;
        public int category;
        public string name;
        public string vocal;
        public string songwriter;
        public string composer;
        public string arranger;
        public string lyrics;
        public int list_number;
        public int total_list_number;
        public bool isMusicEnable;
        /// <summary>
        /// True when the master row's Close_date is before TimeUtility.END_TIME.
        /// </summary>
        public bool isSeasonLimit_;
        /// <summary>
        /// Slot i holds difficulty value i + 1, and CreateMusicSet fills every slot even when there
        /// is no stage row.
        /// </summary>
        public Difficulty[] difficulty = new Difficulty[DIFFICULTY_NUM];

        public static MusicSet CreateMusicSet(string musicId, PlayType playType)
        {
            // int.Parse throws on a string that is not an integer, unlike an unknown id, which
            // gives null.
            return CreateMusicSet(int.Parse(musicId), playType);
        }

        /// <summary>
        /// Builds the set from the master data and the player's stages; null when master_music has
        /// no such music.
        /// </summary>
        public static MusicSet CreateMusicSet(int musicId, PlayType playType)
        {
            MasterMusic master = DataManager.MasterData.MasterMusic.FirstOrDefault(m => m.Music_id == musicId);
            if (master == null)
            {
                return null;
            }

            MusicSet set = new MusicSet();
            set.music_id = master.Music_id;
            set.music_resource_id = master.Music_recouce_id;
            set.type = (int)playType;
            set.category = master.Category;
            set.isSeasonLimit_ = master.Close_date < TimeUtility.END_TIME;

            // With no profile row, name, vocal and the credit fields stay null.
            MasterMusicProfile profile = DataManager.MasterData.MasterMusicProfile.FirstOrDefault(p => p.Music_id == musicId);
            if (profile != null)
            {
                set.name = profile.Name;
                set.vocal = profile.Vocal;
                set.songwriter = profile.Songwriter;
                set.composer = profile.Composer;
                set.arranger = profile.Arranger;
                set.lyrics = profile.Lyrics;
            }

            List<MasterMusic> sameType = DataManager.MasterData.MasterMusic.Where(m => m.Type == master.Type).OrderBy(m => m.Music_id).ToList();
            // For example, same-type ids 3, 7 and 12 give music 7 a list_number of 2 and a
            // total_list_number of 3. master always matches its own Type, so IndexOf finds it.
            set.list_number = sameType.IndexOf(master) + 1;
            set.total_list_number = sameType.Count;

            for (int i = 0; i < DIFFICULTY_NUM; i++)
            {
                // Difficulty values start at 1, so slot 0 reads master_stage rows whose Difficulty
                // is 1.
                set.difficulty[i] = CreateDifficulty(musicId, i + 1);
            }
            // Any sees four non-null entries, because CreateDifficulty returns an object even when
            // nothing matches.
            set.isMusicEnable = set.difficulty.Any(d => d.isEnable);
            return set;
        }

        private static Difficulty CreateDifficulty(int musicId, int difficultyValue)
        {
            Difficulty result = new Difficulty();
            // Takes the first master_stage row for this music and difficulty value.
            MasterStage stage = DataManager.MasterData.MasterStage.FirstOrDefault(s => s.Music_id == musicId && s.Difficulty == difficultyValue);
            if (stage != null)
            {
                result.scoreTarget = new int[] { stage.Score_target_c, stage.Score_target_b, stage.Score_target_a, stage.Score_target_s, stage.Score_target_ss };
                result.comboTarget = new int[] { stage.Combo_target_c, stage.Combo_target_b, stage.Combo_target_a, stage.Combo_target_s };
                result.mirrorTarget = new int[] { stage.Mirror_target_c, stage.Mirror_target_b, stage.Mirror_target_a, stage.Mirror_target_s };
                result.clearTarget = new int[] { stage.Clear_target_c, stage.Clear_target_b, stage.Clear_target_a, stage.Clear_target_s };
            }

            result.firstReward = DataManager.MasterData.MasterStageFirstReward.Where(r => r.Music_id == musicId && r.Difficulty == difficultyValue).ToList();

            // A stage the player holds is one the player has released.
            StageInfo info = DataManager.PlayerData.StageList.Select(s => s.StageInfo).FirstOrDefault(s => s.MusicId == musicId && s.Difficulty == difficultyValue);
            // Without a matching stage record, the counts, scores and target ranks stay 0.
            if (info != null)
            {
                result.isEnable = true;
                result.playCount = info.PlayCount;
                result.clearCount = info.ClearCount;
                result.highScore = info.HighScore;
                result.highCombo = info.HighCombo;
                result.highMirrorRate = info.HighMirrorRate;
                result.targetRankScore = info.TargetRankScore;
                result.targetRankCombo = info.TargetRankCombo;
                result.targetRankMirror = info.TargetRankMirror;
                result.targetRankClear = info.TargetRankClear;
                result.targetFullFullCount = info.FullFullCount;
            }
            return result;
        }
    }
}
