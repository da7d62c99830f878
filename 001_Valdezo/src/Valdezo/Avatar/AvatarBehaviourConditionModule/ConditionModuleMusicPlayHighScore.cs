/*
 * Picks a reaction script once a high score is detected. ExecuteJudge asks ConditionHighScore
 * whether a high score is pending. It then chooses by whether music is still playing and by the
 * stored high-score update count: either a Script_64/65 line for the avatar saved in user
 * preferences, or a level-tiered words line for the standard-or-other avatar. The pending flag is
 * lowered on every call, hit or miss, so each detected high score is used at most once. Execute
 * logs an error and delegates to ExecuteJudge(true).
 */
using System;
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// ハイスコアの記録を検出
    /// </summary>
    public class ConditionModuleMusicPlayHighScore : ConditionModuleBase<ConditionModuleMusicPlayHighScore>
    {
        public ConditionModuleMusicPlayHighScore() : base()
        {
        }

        /// <summary>
        /// Seventeen ids: the two high-score lines first, then five groups of three matching the
        /// level tiers in GetRandomWordsScript. Script_41, 45, 49 and 53 are not among them.
        /// </summary>
        protected override int[] ScriptIds
        {
            get
            {
                return new int[]{
                AvatarBehaviourConst.Script_64
                ,AvatarBehaviourConst.Script_65

                ,AvatarBehaviourConst.Script_38
                ,AvatarBehaviourConst.Script_39
                ,AvatarBehaviourConst.Script_40

                ,AvatarBehaviourConst.Script_42
                ,AvatarBehaviourConst.Script_43
                ,AvatarBehaviourConst.Script_44

                ,AvatarBehaviourConst.Script_46
                ,AvatarBehaviourConst.Script_47
                ,AvatarBehaviourConst.Script_48

                ,AvatarBehaviourConst.Script_50
                ,AvatarBehaviourConst.Script_51
                ,AvatarBehaviourConst.Script_52

                ,AvatarBehaviourConst.Script_54
                ,AvatarBehaviourConst.Script_55
                ,AvatarBehaviourConst.Script_56
            };
            }
        }

        /// <summary>
        /// Empty because the module holds no fields of its own; the state it reads lives in
        /// ConditionHighScore and the user preferences.
        /// </summary>
        public override void Initalize()
        {
        }

        /// <summary>
        /// Returns null when no high score is pending. It also returns null while music is playing
        /// and the update count is below 2. Example: with count 5 while playing, rnd 30 gives a
        /// words line and rnd 90 a high-score line.
        /// </summary>
        public AvatarBehaviourPlayData ExecuteJudge(bool isMusicPlay) {
            AvatarBehaviourPlayData result = null;

            if (ConditionHighScore.Instance.Judge(0))
            {
                //曲プレイが終わった後だったら
                if (!isMusicPlay)
                {
                    int scriptId = GetRandomHighScoreScirpt();
                    result = new AvatarBehaviourPlayData(scriptId, DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateAvatarId, -1);
                }
                else {
                    if (DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateCount == 2)
                    {//2回目にハイスコアを出した

                        int scriptId = GetRandomHighScoreScirpt();
                        result = new AvatarBehaviourPlayData(scriptId, DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateAvatarId, -1);
                    }
                    else if (DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateCount >= 3)
                    {//3回目以降にハイスコアを出した

                        // The int overload of Range excludes its upper bound, so rnd is 1 to 99,
                        // and 75 of those 99 values (about 76%) take the words branch.
                        int rnd = UnityEngine.Random.Range(1, 100);
                        if (rnd <= 75)
                        {//言葉を発するぞ・・・みんな聞いといて！

                            // The words branch speaks for the standard-or-other avatar, not the
                            // avatar stored with the high score, and its line is chosen by that
                            // avatar's level.
                            int id = Singleton<AvatarBehaviourManager>.Instance.GetAvatarIdStandardOrOther();
                            int scriptId = GetRandomWordsScript(id);
                            result = new AvatarBehaviourPlayData(scriptId, id, -1);
                        }
                        else
                        {
                            int scriptId = GetRandomHighScoreScirpt();
                            result = new AvatarBehaviourPlayData(scriptId, DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateAvatarId, -1);
                        }
                    }
                }
            }

            //確保したスコアを捨てる
            ConditionHighScore.Instance.SetHighScoreFlagDown();

            return result;
        }

        public override AvatarBehaviourPlayData Execute()
        {
            // Always runs the during-play branch, so a caller that needs the after-play branch
            // must call ExecuteJudge(false) itself.
            Valdezo.Debug.Log.Error("Execute is not use, Please use Overload method.");
            return ExecuteJudge(true);
        }

        public override void ResetConditionExecute()
        {
        }

        /// <summary>
        /// Finds the avatar by id in PlayerData.AvatarList; if none matches, it logs and falls back
        /// to level 0, the lowest tier. Tiers are up to 20, 21-40, 41-60, 61-80 and above 80; level
        /// 45, for example, yields Script_46, 47 or 48 with equal chance.
        /// </summary>
        private int GetRandomWordsScript(int avatarId) {
            PlayerAvatarInfo playerAvatar = DataManager.PlayerData.AvatarList.Find(obj => obj.AvatarInfo.AvatarId == avatarId);

            int level = 0;
            if (playerAvatar != null)
            {
                level = playerAvatar.AvatarInfo.Level;
            }
            else {
                Valdezo.Debug.Log.Error("PlayerAvatarInfo is not find!?");
            }

            if (level <= 20)
            {
                int[] script = { AvatarBehaviourConst.Script_38, AvatarBehaviourConst.Script_39, AvatarBehaviourConst.Script_40 };
                return script[UnityEngine.Random.Range(0, script.Length)];
            }
            else if (level <= 40)
            {
                int[] script = { AvatarBehaviourConst.Script_42, AvatarBehaviourConst.Script_43, AvatarBehaviourConst.Script_44 };
                return script[UnityEngine.Random.Range(0, script.Length)];
            }
            else if (level <= 60)
            {
                int[] script = { AvatarBehaviourConst.Script_46, AvatarBehaviourConst.Script_47 ,AvatarBehaviourConst.Script_48 };
                return script[UnityEngine.Random.Range(0, script.Length)];
            }
            else if (level <= 80)
            {
                int[] script = { AvatarBehaviourConst.Script_50, AvatarBehaviourConst.Script_51 ,AvatarBehaviourConst.Script_52 };
                return script[UnityEngine.Random.Range(0, script.Length)];
            }
            else
            {
                int[] script = { AvatarBehaviourConst.Script_54, AvatarBehaviourConst.Script_55,AvatarBehaviourConst.Script_56 };
                return script[UnityEngine.Random.Range(0, script.Length)];
            }
        }

        /// <summary>
        /// Range(0, 2) returns 0 or 1, so Script_64 and Script_65 are equally likely.
        /// </summary>
        private int GetRandomHighScoreScirpt() {
            int[] script = { AvatarBehaviourConst.Script_64, AvatarBehaviourConst.Script_65 };
            return script[UnityEngine.Random.Range(0, script.Length)];
        }
    }
}
