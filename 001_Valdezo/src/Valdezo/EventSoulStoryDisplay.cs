/*
 * Shows the story screen for the player's current event. When activation starts, it sets a blurred
 * background chosen from the current EventId and loads the reward girl texture from that event's
 * master record. Once activation completes, SetUp activates the story scroll panel and starts the
 * girl's blink, so both run after the texture has been requested. The two deactivation hooks do
 * nothing.
 */
using System.Collections;
using UnityEngine;

namespace Valdezo
{
    namespace Scene
    {
        namespace EventScene
        {
            namespace Soul
            {
                public class EventSoulStoryDisplay : DisplayBase
                {
                    [SerializeField]
                    private ScrollViewEventStory scrollViewEventStory_;

                    [SerializeField]
                    private Valdezo.Scene.Home.Girls.Top.GirlsBlinkTexture rewardGirlTexture_;

                    protected override GameManager.Displays Displays_
                    {
                        get
                        {
                            return GameManager.Displays.EventSoulStory;
                        }
                    }

                    public override IEnumerator OnActivateStart()
                    {
                        SetBackGround (true);

                        MasterEvent masterEvent = Valdezo.Utility.FindData.GetMasterEvent(Valdezo.Data.DataManager.PlayerData.EventInfo.EventId);
                        // If no master record is found for the event, or no texture is assigned in
                        // the inspector, the girl texture is left as it was.
                        if (masterEvent != null && rewardGirlTexture_ != null) {
                            rewardGirlTexture_.SetTexture(masterEvent.Reward_girl_id.ToString ());
                        }

                        yield break;
                    }

                    public override IEnumerator OnActivateComplete()
                    {
                        // SetUp runs here rather than in OnActivateStart, so the panel activation
                        // and the blinking begin only after activation has completed.
                        this.SetUp();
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
                        // scrollViewEventStory_ is used without a null check, so it must be
                        // assigned in the inspector, unlike rewardGirlTexture_.
                        scrollViewEventStory_.PanelActivate();

                        if (rewardGirlTexture_ != null) {
                            rewardGirlTexture_.StartBlink ();
                        }
                    }

                    private void SetBackGround(bool isBlur)
                    {
                        var eventUtl = new EventUtility();
                        // The background id comes from the same EventId that OnActivateStart uses
                        // to look up the reward girl.
                        var topBackGroundId = eventUtl.GetTopBackGroundIdFromEventId(Valdezo.Data.DataManager.PlayerData.EventInfo.EventId);
                        this.Background_.SetById (topBackGroundId, false);
                        // Blur is applied after the background has been set by id. OnActivateStart
                        // always passes true.
                        this.Background_.ChangeBlur (isBlur);
                    }
                }
            }
        }
    }
}
