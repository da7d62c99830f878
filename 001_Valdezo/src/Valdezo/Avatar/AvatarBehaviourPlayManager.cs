/*
 * Plays a list of avatar behaviour scripts one at a time through EventManager2, moving to the next
 * entry each time a script reports its end. SetPlayData stores the list, marks list playback as
 * active and picks the target avatar from the list. PlayStart then runs entry 0. OnScriptEnded
 * runs the finished entry's callback and calls PlayNext, and when the list runs out, OnPlayEnded
 * puts the avatar into wait mode and clears the playing flag. PlayScript runs a single script, but
 * only outside list playback and only for the target avatar.
 */
namespace Valdezo.Avatar
{
    using Valdezo.Debug;
    using Valdezo.EventScript;
    using Valdezo.Scene;
    using Valdezo.Scene.CommonUI;
    using System;
    using System.Collections.Generic;

    public class AvatarBehaviourPlayManager
    {
        /// <summary>
        /// Zero means no target yet, and PlayScript then falls back to EventManager2's
        /// ShowAvatarIndex.
        /// </summary>
        private int targetAvatarId = 0;
        public bool IsAvatarBehaviourDataPlaying = false;
        private int playIndex = 0;
        private List<AvatarBehaviourPlayData> playDataList = new List<AvatarBehaviourPlayData>();
        /// <summary>
        /// Entry whose script is currently running, kept so OnScriptEnded can call its
        /// playEndCallBack.
        /// </summary>
        private AvatarBehaviourPlayData previousPlayData = null;

        public void Initialize()
        {
            this.previousPlayData = null;
            this.targetAvatarId = 0;
            this.playIndex = 0;
            this.ResetPlayDataList();
        }

        /// <summary>
        /// Clear empties the list object handed to SetPlayData, which is the caller's own list
        /// because SetPlayData stores the reference and does not copy it.
        /// </summary>
        private void ResetPlayDataList()
        {
            this.IsAvatarBehaviourDataPlaying = false;
            if (this.playDataList != null)
            {
                this.playDataList.Clear();
            }
        }

        public void SetPlayData(List<AvatarBehaviourPlayData> playDataList)
        {
            this.playDataList = playDataList;
            this.playIndex = 0;
            this.IsAvatarBehaviourDataPlaying = true;
            this.AnalyzeTargetAvatarId();
        }

        public void PlayScript(AvatarBehaviourPlayData playData)
        {
            // A target of 0, set by Initialize or by a list with no positive AvatarId, is replaced
            // here with the avatar currently shown.
            if (this.targetAvatarId == 0)
            {
                this.targetAvatarId = Singleton<EventManager2>.Instance.ShowAvatarIndex;
            }
            if (this.targetAvatarId != playData.AvatarId)
            {
                Log.Error("targetAvatarId is difference, Invalid!");
            }
            else if (this.IsAvatarBehaviourDataPlaying)
            {
                Log.Error("アバター振る舞いモジュールのScript再生中に新たにスクリプトを再生する事は出来ない。");
            }
            else
            {
                this.CallScriptEngine(playData);
            }
        }

        public void PlayStop()
        {
            // OnPlayEnded must run before the reset, because it only starts wait mode while
            // IsAvatarBehaviourDataPlaying is still true.
            this.OnPlayEnded();
            this.ResetPlayDataList();
        }

        public void PlayStart()
        {
            this.playIndex = 0;
            // A null or empty list ends playback at once, so IsScriptEnable reports no running
            // script.
            if ((this.playDataList == null) || (this.playIndex >= this.playDataList.Count))
            {
                this.OnPlayEnded();
                this.IsScriptEnable = false;
            }
            else
            {
                this.CallScriptEngine(this.playDataList[this.playIndex]);
            }
        }

        private bool PlayNext()
        {
            // The index is advanced before the bounds check: with 3 entries and index 2, it
            // becomes 3, and 3 >= 3 ends playback and returns false.
            this.playIndex++;
            if ((this.playDataList == null) || (this.playIndex >= this.playDataList.Count))
            {
                this.OnPlayEnded();
                return false;
            }
            this.CallScriptEngine(this.playDataList[this.playIndex]);
            return true;
        }

        private void CallScriptEngine(AvatarBehaviourPlayData playData)
        {
            this.IsScriptEnable = true;
            this.previousPlayData = playData;
            // The flag is saved before the script starts, for every entry played, whether from the
            // list or from PlayScript.
            Singleton<AvatarBehaviourManager>.Instance.SaveFlag(playData.ScriptId, playData.AvatarId);
            Singleton<EventManager2>.Instance.StartScript(Valdezo.EventScript.EventManager2.EventType.Avatar, playData.AvatarId, playData.ScriptId, new Action(this.OnScriptEnded), GameManager.Displays.None);
        }

        /// <summary>
        /// Dropping previousPlayData means a later end callback will not fire the old entry's
        /// playEndCallBack.
        /// </summary>
        public void StopScriptHandle()
        {
            this.previousPlayData = null;
            this.IsScriptEnable = false;
        }

        public void StartScriptHandle()
        {
            this.previousPlayData = null;
            this.IsScriptEnable = true;
        }

        /// <summary>
        /// Takes the first entry whose AvatarId is positive, and leaves 0 when no entry has one.
        /// </summary>
        private void AnalyzeTargetAvatarId()
        {
            this.targetAvatarId = 0;
            if (this.playDataList != null)
            {
                foreach (AvatarBehaviourPlayData data in this.playDataList)
                {
                    if (data.AvatarId > 0)
                    {
                        this.targetAvatarId = data.AvatarId;
                        break;
                    }
                }
            }
        }

        public int GetAvatarBehaviourTargetAvatarId()
        {
            return this.targetAvatarId;
        }

        private void OnScriptEnded()
        {
            if ((this.previousPlayData != null) && (this.previousPlayData.playEndCallBack != null))
            {
                this.previousPlayData.playEndCallBack();
            }
            // Outside list playback an ended script just clears IsScriptEnable; during it,
            // IsScriptEnable follows whether a next entry was started.
            if (this.IsAvatarBehaviourDataPlaying)
            {
                this.IsScriptEnable = this.PlayNext();
            }
            else
            {
                this.IsScriptEnable = false;
            }
        }

        private void OnPlayEnded()
        {
            // The guard keeps wait mode from being started twice, for example by PlayStop after
            // the list has already finished.
            if (this.IsAvatarBehaviourDataPlaying)
            {
                CommonUIManager.Instance_.AvatarManager_.AvatarWaitModeStart();
                this.IsAvatarBehaviourDataPlaying = false;
            }
        }

        public void ChangeAvatar(int avatarId)
        {
            this.targetAvatarId = avatarId;
        }

        public bool IsScriptEnable { get; private set; }

        public List<AvatarBehaviourPlayData> PlayDataList
        {
            get
            {
                return this.playDataList;
            }
        }
    }
}
