/*
 * Script command that plays an avatar motion and queues up to four follow-up motions from its
 * parameters. The static motions_ list can override any of the five ids by position. Exec waits
 * until the character is ready and loads the main motion. For ids 167 through 171 it also sets
 * that motion as the wait motion. It then hooks ScriptEnd.EndScript onto the avatar's parent
 * utility and hands the follow-ups to ScriptCharacter.
 */
using System.Collections.Generic;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
    // アバターモーションを命令するコマンド
    public class AvatarMotion : ScriptCommand
    {
        /// <summary>
        /// A static override list shared by every instance. Entry i replaces the id from parameter
        /// i.
        /// </summary>
        public static List<int> motions_ = null;

        // 実行前の初期化
        public override void Setup()
        {
        }

        // 終了することを確定させてReleaseものを解放する
        public override void Cleanup()
        {
            
        }
        
        public AvatarMotion(string cmd, List<string> parameter)
            : base(cmd, parameter)
        {
            isRenewal = true;
        }

        // コマンド終了までExecuteを呼ぶ
        public override void Exec()
        {
            if (Singleton<ScriptCharacter>.Instance.IsReady() == true)
            {
                // Needs at least five parameters, the main motion followed by four follow-ups.
                int id = ScriptCommandBase.getIntParameter(parameter_[0]);

                id = GetRequestMotion(0, id);

                Valdezo.Debug.Log.DebugIM("cmd_AvatarMotion:" + id.ToString());
                bool ret = Singleton<ScriptCharacter>.Instance.LoadMotion(id, true, true);

                // When the load fails, isEnd stays false, so Exec retries on its next call.
                if (ret == false)
                {
                    return;
                }

                SetWaitMotion(id);

                int avatarIndex = Singleton<ScriptCharacter>.Instance.GetAvatarId();
                AvatarRenderTexture.AvatarParent avatarParent = AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarIndex);
                avatarParent.avatarParentUtility_.EndMotionOfApp = ScriptEnd.EndScript;
                ScriptEnd.IsEndWaitMotionEnd = false;

                List<int> motions = new List<int>();

                for(int i = 1; i < 5; i++)
                {
                    int nextId = ScriptCommandBase.getIntParameter(parameter_[i]);
                    
                    nextId = GetRequestMotion(i, nextId);

                    // Follow-up ids equal to 1 are skipped. The rest keep parameter order.
                    if (nextId != 1)
                    {
                        motions.Add(nextId);
                    }
                }
                Singleton<ScriptCharacter>.Instance.SetNextMotion(motions);
                isEnd = true;
            }
        }
        
        private void SetWaitMotion(int index)
        {
            if (IsWaitMotion(index) == false)
            {
                return;
            }

            Singleton<ScriptCharacter>.Instance.SetWaitMotion(index);
        }

        /// <summary>
        /// True only for ids 167 through 171 inclusive.
        /// </summary>
        public static bool IsWaitMotion(int index)
        {
            if (index == 167)
            {
                return true;
            }
            if (index == 168)
            {
                return true;
            }
            if (index == 169)
            {
                return true;
            }
            if (index == 170)
            {
                return true;
            }
            if (index == 171)
            {
                return true;
            }
            return false;
        }

        public static void SetMotionRequest(List<int> motions)
        {
            motions_ = motions;
        }

        public static List<int> GetMotionRequest()
        {
            return motions_;
        }

        /// <summary>
        /// Returns motions_[index] when the list has that position, otherwise the given id.
        /// Example: with motions_ {10, 20}, index 1 gives 20 and index 3 returns the id passed in.
        /// </summary>
        public static int GetRequestMotion(int index, int id)
        {
            if (motions_ == null)
            {
                return id;
            }

            for(int i = 0; i < motions_.Count; i++)
            {
                if (i == index)
                {
                    return motions_[i];
                }
            }

            return id; 
        }
    }
}
