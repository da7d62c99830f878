/*
 * IntroduceJudgement decides whether any intro should play. IntroduceAnimationDisplayTop acts as a
 * selector. Once activation completes, it waits half a second and reads the first pending notice.
 * It stores that notice's type in noticeType_, where the card animation components later read it
 * through the object named "AnimationSelectorDisplay". It then sends a receipt request to the
 * server, and the callback fades to the card or costume display. Unknown notice types are dropped
 * from the list and the count, and the display returns to my page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.IntroduceAnimation
{
    public class IntroduceJudgement : MonoBehaviour
    {
        /// <summary>
        /// Returns 0 until the tutorial state reaches TutorialMyPageTop, so no intro plays during the
        /// tutorial; after that it returns the server's count of unseen notices.
        /// </summary>
        public static int NewIntroduceJudgement()
        {
            if(Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialMyPageTop)
                return 0;

            return Data.DataManager.ResponseHomeLogin.NoticeNewItemCount;
        }
    }

    public class IntroduceAnimationDisplayTop : DisplayBase
    {
        /// <summary>
        /// Set just before the receipt request and read by callback_from_api. It stays MyPageTop
        /// until a known type is chosen.
        /// </summary>
        GameManager.Displays NextDisplay = GameManager.Displays.MyPageTop;

        /// <summary>
        /// A value of 1 selects the limited-item badges and animation branch in the card display
        /// and its animation sequencer.
        /// </summary>
        public int noticeType_{get; set;}

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.IntroduceAnimationTop; }
        }

        public enum IntroduceAnimation_
        {
            IntroduceAnimation_Sequence1_Limited_Costume = 1,
            IntroduceAnimation_Sequence2_Limited_Card,
            IntroduceAnimation_Sequence3_New_Costume,
            IntroduceAnimation_Sequence4_New_Card,
            IntroduceAnimation_Sequence5_VocalCostume,
        }

        public override System.Collections.IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override System.Collections.IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override System.Collections.IEnumerator OnActivateStart()
        {
            yield break;
        }

        public override System.Collections.IEnumerator OnActivateComplete()
        {
            // The selector runs as its own coroutine, so activation completes without waiting for
            // it.
            StartCoroutine(AnimationSelector());
            yield break;
        }

        void OnBackButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
        }

        System.Collections.IEnumerator AnimationSelector()
        {
            yield return new WaitForSeconds(0.5f);
            RequestNoticeReceipt param = new RequestNoticeReceipt();
            // The list must hold at least one entry here. For types 1, 2 and 3 the entry stays in
            // the list, and the card display removes it later.
            var item = Data.DataManager.ResponseHomeLogin.NoticeNewItemList[0];
            noticeType_ = item.NoticeType;
            // Types 1 and 3 both lead to the card display, and type 2 leads to the costume
            // display. Each known type sends receipt Type 1 with the item id.
            switch (item.NoticeType)
            {
                case 1:
                    param.Type = 1;
                    param.ParamList = new int[]{ item.NoticeNewItemId };
                    NextDisplay = GameManager.Displays.IntroduceAnimationCard;
                    Singleton<ApiManager>.Instance.NoticeReceipt(param, callback_from_api);
                    yield break;

                case 2:
                    param.Type = 1;
                    param.ParamList = new int[]{ item.NoticeNewItemId };
                    NextDisplay = GameManager.Displays.IntroduceAnimationCostume;
                    Singleton<ApiManager>.Instance.NoticeReceipt(param, callback_from_api);
                    yield break;

                case 3:
                    param.Type = 1;
                    param.ParamList = new int[]{ item.NoticeNewItemId };
                    NextDisplay = GameManager.Displays.IntroduceAnimationCard;
                    Singleton<ApiManager>.Instance.NoticeReceipt(param, callback_from_api);
                    yield break;

                default:
                    Debug.Log.Debug("<color=red>Not sure item type. type number : </color>" + item.NoticeType);
                    Data.DataManager.ResponseHomeLogin.NoticeNewItemList.RemoveAt(0);
                    Data.DataManager.ResponseHomeLogin.NoticeNewItemCount--;
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
                    yield break;
            }
        }

        public void callback_from_api()
        {
            Debug.Log.Debug("------------------------ callback_from_api ------------------------");
            // The fade waits for the server reply, so the receipt is sent before the next display
            // appears.
            GameManager.Instance_.FadeTransitionDisplay(NextDisplay, Color.black);
        }
    }
}
