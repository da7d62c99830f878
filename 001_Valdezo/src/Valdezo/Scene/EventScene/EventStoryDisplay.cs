/*
 * Event story display. On activation start it sets a blurred background from the player's event
 * master entry and loads the reward girl texture. On activation complete it activates the story
 * scroll view and starts the girl's blink. Deactivation steps do nothing.
 */
using Valdezo.Scene.Home.Girls.Top;
using Valdezo.Data;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Valdezo.Scene.EventScene
{
    public class EventStoryDisplay : DisplayBase
    {
        [SerializeField]
        private ScrollViewEventStory scrollViewEventStory_;
        [SerializeField]
        private GirlsBlinkTexture rewardGirlTexture_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.EventStory ; }
        }

        public override IEnumerator OnActivateStart()
        {
            SetBackGround(true);
            MasterEvent masterEvent = Valdezo.Utility.FindData.GetMasterEvent(DataManager.PlayerData.EventInfo.EventId);
            // With no master entry for the event id, the texture is left as it was.
            if (masterEvent != null)
            {
                rewardGirlTexture_.SetTexture(masterEvent.Reward_girl_id.ToString());
            }

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            SetUp();
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        private void SetUp()
        {
            scrollViewEventStory_.PanelActivate();

            if (rewardGirlTexture_ != null)
            {
                rewardGirlTexture_.StartBlink();
            }
        }

        private void SetBackGround(bool isBlur)
        {
            // Stays 0 if no master event matches; the last matching entry wins, every non-matching
            // entry logs a debug line, and Top_file_name must parse as an integer or int.Parse
            // throws.
            int backImage = 0;
            for (int i = 0; i < DataManager.MasterData.MasterEvent.Count; i++)
            {
                if (DataManager.PlayerData.EventInfo.EventId == DataManager.MasterData.MasterEvent[i].Id)
                {
                    backImage = int.Parse(DataManager.MasterData.MasterEvent[i].Top_file_name);
                }
                else
                    Valdezo.Debug.Log.Debug("Bg not found!!");
            }

            Background_.SetById(backImage);
            Background_.ChangeBlur(isBlur);
        }

    }
}
