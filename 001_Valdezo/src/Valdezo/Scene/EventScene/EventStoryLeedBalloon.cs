/*
 * Fills the lead balloon with the next story's title and the badge count of released stories.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.EventScene
{
    public class EventStoryLeedBalloon : MonoBehaviour
    {


        [SerializeField]
        UILabel nextStoryLabel_;
        [SerializeField]
        UILabel badgeCountLabel_;

        public void SetUp(int nextStoryNo, int releaseStoryCount)
        {

            // Story number 0 shows the prologue text; any other number is passed as the format
            // argument of the localized next-story string.
            if(nextStoryNo == 0)
            {
                nextStoryLabel_.text = string.Format(Localization.Get("Event_Prologue")); //プロローグ
            }
            else
            {
                nextStoryLabel_.text = string.Format(Localization.Get("Event_NextStory"), nextStoryNo); // 第三話
            }

            badgeCountLabel_.text = releaseStoryCount.ToString();
        }

    }
    }
