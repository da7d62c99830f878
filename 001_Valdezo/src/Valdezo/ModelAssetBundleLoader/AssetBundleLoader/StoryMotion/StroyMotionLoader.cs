using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion
{
    /// <summary>
    /// Loads the story motion clips of a script, one bundle a motion (found through
    /// StoryMotionContiner), into resutlAnimationClipList in the order of the motion list.
    /// </summary>
    public class StroyMotionLoader : AbstructAssetBundleLoaderBehavior
    {
        /// <summary> The avatar the story motions are made for, from the first bundle carrying one. </summary>
        public static UnityEngine.Avatar motionAvatar_ { get; private set; }

        /// <summary> The clips of the last load to end. </summary>
        public List<AnimationClip> resutlAnimationClipList = new List<AnimationClip>();

        /// <summary> The bundles of the last load to end, held until the next load ends. </summary>
        private List<BaseAssetBundleLoader> motionAssetBundleLoaderList_ = new List<BaseAssetBundleLoader>();

        public override void OnDestoryMonobehaviour()
        {
            UnloadMotions();
            base.OnDestoryMonobehaviour();
        }

        /// <summary>
        /// Loads the clip of each motion index; a motion that fails to load leaves a null in its
        /// place, so the positions still match the list. Each call holds its own bundles and
        /// clips while it loads, so calls that overlap (a script's characters each start one)
        /// leave each other's alone; the one that ends last gives its clips to
        /// resutlAnimationClipList and lets go of the bundles held before.
        /// </summary>
        public IEnumerator LoadStoryMotion(List<int> motions)
        {
            isReady_ = false;

            bool isDictionaryLoaded = false;
            StoryMotionContiner.Instance.LoadStroyMotionDictionary(() => { isDictionaryLoaded = true; });
            while (!isDictionaryLoaded) yield return null;

            var loaderList = new List<BaseAssetBundleLoader>();
            var clipList = new List<AnimationClip>();
            foreach (int motionIndex in motions)
            {
                var loader = new BaseAssetBundleLoader(errorAction_);
                loaderList.Add(loader);
                AnimationClip clip = null;
                yield return StartCoroutine(loader.LoadAssetBundle(StoryMotionContiner.Instance.GetAssetBundleStruct(motionIndex)));
                if (loader.loadError_ != AssetBundleLoadError.Success)
                {
                    Debug.Log.Error("story motion load error: " + motionIndex);
                }
                else
                {
                    foreach (UnityEngine.Object obj in loader.assetBundleContainer_.AssetBundle.LoadAllAssets())
                    {
                        if (clip == null && obj is AnimationClip)
                        {
                            clip = (AnimationClip)obj;
                        }
                        if (motionAvatar_ == null && obj is UnityEngine.Avatar)
                        {
                            motionAvatar_ = (UnityEngine.Avatar)obj;
                        }
                    }
                }
                clipList.Add(clip);
            }
            UnloadMotions();
            motionAssetBundleLoaderList_ = loaderList;
            resutlAnimationClipList = clipList;
            isReady_ = true;
        }

        /// <summary> Loads the clip of one motion. </summary>
        public IEnumerator LoadStoryMotion(int motionIndex)
        {
            yield return StartCoroutine(LoadStoryMotion(new List<int> { motionIndex }));
        }

        private void UnloadMotions()
        {
            foreach (var loader in motionAssetBundleLoaderList_)
            {
                loader.UnloadAssetBundleContiner();
            }
            motionAssetBundleLoaderList_.Clear();
        }
    }
}
