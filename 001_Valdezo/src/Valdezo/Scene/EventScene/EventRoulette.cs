using Valdezo.Utility;
using Valdezo.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// Roulette screen. The first tap skips the animation, and a tap after it finishes moves on to
    /// guest selection.
    /// </summary>
    public class EventRoulette : DisplayBase
    {
        public RouletteManager rouletteManager_;
        [SerializeField]
        UISprite touchIcon_;

        //スキップできているか
        bool isSkip_ = false;
        //オープニング後移動できるか
        bool isMovable_ = false;
        /// <summary>
        /// Seconds to wait after a skip before a tap is allowed to leave the screen.
        /// </summary>
        float animationTime_ = (float)(4.50f);

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.EventRoulette; }
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            SetBackGround(true);
            yield break;
        }

        /// <summary>
        /// If several master rows match, the last match wins. If none match, background id 0 is
        /// used. int.Parse throws when the file name is not numeric.
        /// </summary>
        private void SetBackGround(bool isBlur)
        {
            int backImage = 0;
            for (int i = 0; i < DataManager.MasterData.MasterEvent.Count; i++)
            {
                if (DataManager.PlayerData.EventInfo.AlterEventId == DataManager.MasterData.MasterEvent[i].Id)
                {
                    backImage = int.Parse(DataManager.MasterData.MasterEvent[i].Top_file_name);
                }
                else
                    Valdezo.Debug.Log.Debug("Bg not found!!");
            }

            Background_.SetById(backImage);
            Background_.ChangeBlur(isBlur);
        }

        public override IEnumerator OnActivateComplete()
        {
            rouletteManager_.RouletteStart();
            yield break;
        }

        void OnBackButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventTop);
        }

        /// <summary>
        /// After a skip, isMovable_ blocks leaving until MoveScene clears it. Without a skip,
        /// leaving waits for the finish callback flag.
        /// </summary>
        public void TouchRouletteDisplay()
        {
            if(rouletteManager_.isFinishCallBackCalled_ && !isMovable_)
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PrepareInGameSelectGuest);
            }
            else
            {
                if (!isSkip_)
                {
                    rouletteManager_.OnSkipButton();

                    StartCoroutine(MoveScene());
                    isSkip_ = true;
                    isMovable_ = true;
                }
            }
        }
        private IEnumerator MoveScene()
        {
            yield return new WaitForSeconds(animationTime_);
            
            isMovable_ = false;
        }
    }
}
