/*
 * Plays facial expressions on an animator from timed layers. facialLayerList_ holds one list of
 * layers per FacialLayerListEnum value. Each frame, the list selected by currentPlayListEnum_ is
 * sampled at the running time, and any animator layer whose element changed is cross-faded.
 * preInGameFacialElement remembers the last element per layer, so an unchanged element is not
 * restarted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.DanceScene;

namespace Valdezo.Scene.DanceScene.StageObject
{
    public class InGameFacialLayerSetterStageObject : BaseStageObject
    {
        private InGameFacialLayerBuilder builder_ = new InGameFacialLayerBuilder();
        /// <summary>
        /// One slot per animator layer, three in all, filled in Awake; layer lists index into it by
        /// position, so a list can hold at most three layers.
        /// </summary>
        private List<InGameFacialElement> preInGameFacialElement = new List<InGameFacialElement>(3);

        public FacialLayerListEnum currentPlayListEnum_ { get; set; }
        public List<List<InGameFacialLayer>> facialLayerList_ { get; set; }

        #region enum

        /// <summary>
        /// The numeric values index facialLayerList_, so the outer list must be filled in this
        /// order.
        /// </summary>
        public enum FacialLayerListEnum
        {
            DanceLayerList,
            ClearLayerList,
            FullClearLayerList,
            RightSkillLayerList,
            LeftSkillLayerList
        }

        #endregion


        void Awake()
        {
            for (int i = 0; i < 3; i++)
            {
                preInGameFacialElement.Add(new InGameFacialElement());
            }
            facialLayerList_ = new List<List<InGameFacialLayer>>();
        }

        public override void OnStart()
        {
            base.OnStart();
            timeProgress_ = 0f;
        }

        public override void ExecuteResumeAnimation(float resumeTime)
        {
            animator_.speed = 1f;
            timeProgress_ = resumeTime;
            // Resume always returns to the dance list and jumps each layer straight to the element
            // active at resumeTime with Play, without a cross-fade.
            currentPlayListEnum_ = FacialLayerListEnum.DanceLayerList;
            List<InGameFacialLayer> layerList = facialLayerList_[(int)currentPlayListEnum_];
            for (int i = 0,count = layerList.Count; i < count; i++)
            {
                // resumeTimeに適切なフェイシャルを設定後、Playで再生しているフェイシャルを再取得
                InGameFacialElement element = layerList[i].GetFacialElement(timeProgress_);
                preInGameFacialElement[i] = element;
                string name = builder_.GetFacialStateName(element.facialEnum_);
                animator_.Play(name, i);
            }
        }

        public override void ExecuteAnimatorParameterUpdate(float elapsedTime)
        {
            if (isStopUpdate_)
            {
                return;
            }
            // Time advances by Time.deltaTime on each call; an outer list that is null or too
            // short leaves the animator untouched.
            timeProgress_ += Time.deltaTime;
            if (facialLayerList_ == null || facialLayerList_.Count <= (int)currentPlayListEnum_)
            {
                return;
            }
            List<InGameFacialLayer> layerList = facialLayerList_[(int)currentPlayListEnum_];
            for (int i = 0, count = layerList.Count; i < count; i++)
            {
                InGameFacialElement element = layerList[i].GetFacialElement(timeProgress_);
                if (preInGameFacialElement != null
                    && preInGameFacialElement.Count > 0)
                {
                    // A default previous element always triggers a cross-fade, even when the new
                    // element equals it.
                    if (!preInGameFacialElement[i].Equals(default(InGameFacialElement)))
                    {
                        // 違うIDに変更する時のみ変更
                        if (preInGameFacialElement[i].Equals(element))
                        {
                            continue;
                        }
                    }
                }

                // フェードタイムはFPSにあうようにして変更する
                InGameFacialElement preElement = preInGameFacialElement[i];
                float startTime = element.startTime_;
                float outDuration = preElement.outDuration_;
                float elapsedtime = timeProgress_ - startTime;
                string currentState = builder_.GetFacialStateName(element.facialEnum_);
                string oldState = builder_.GetFacialStateName(preElement.facialEnum_);
                // The previous element's out duration and the time since the new element started
                // are scaled by 30.003: from a non-NULL state, 0.5 s and 1 s become 15.0015 and
                // 30.003, and from the NULL state they become about 0.0167 and 0.0333.
                if (!oldState.Contains("NULL"))
                {
                    outDuration *= 30.003f;
                    elapsedtime *= 30.003f;
                }

                else
                {
                    outDuration /= 30.003f;
                    elapsedtime /= 30.003f;
                }
                animator_.CrossFade(currentState, outDuration, i, elapsedtime);
                preInGameFacialElement[i] = element;
            }
        }
    }
}
