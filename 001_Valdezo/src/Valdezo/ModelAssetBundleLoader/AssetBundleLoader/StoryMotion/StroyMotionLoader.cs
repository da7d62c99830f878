using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion
{
    /// <summary>
    /// ストーリーのモーションの読み込み: StoryMotionContiner のモーション番号ごとのアセットバンドルからアニメーションクリップを集める
    /// </summary>
    public class StroyMotionLoader : AbstructAssetBundleLoaderBehavior
    {
        /// <summary>モーションのアバター (最初に見つかったもの)</summary>
        public static UnityEngine.Avatar motionAvatar_ { get; private set; }

        /// <summary>読み込んだアニメーションクリップ</summary>
        public List<AnimationClip> resutlAnimationClipList = new List<AnimationClip>();

        public IEnumerator LoadStoryMotion(int motionIndex)
        {
            return LoadStoryMotion(new List<int> { motionIndex });
        }

        public IEnumerator LoadStoryMotion(List<int> motionIndexList)
        {
            isReady_ = false;
            resutlAnimationClipList.Clear();

            bool isEndDictionaryLoad = false;
            StoryMotionContiner.Instance.LoadStroyMotionDictionary(() => { isEndDictionaryLoad = true; });
            while (!isEndDictionaryLoad)
            {
                yield return null;
            }

            foreach (int motionIndex in motionIndexList)
            {
                BaseAssetBundleStruct assetBundleStruct = StoryMotionContiner.Instance.GetAssetBundleStruct(motionIndex);
                if (string.IsNullOrEmpty(assetBundleStruct.urlPart_))
                {
                    continue;
                }
                yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(assetBundleStruct));
                if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
                {
                    Debug.Log.Error("LoadStoryMotion is Error: " + assetBundleStruct.urlPart_);
                    continue;
                }
                foreach (Object obj in baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets())
                {
                    AnimationClip clip = obj as AnimationClip;
                    if (clip != null)
                    {
                        resutlAnimationClipList.Add(clip);
                    }
                    UnityEngine.Avatar avatar = obj as UnityEngine.Avatar;
                    if (avatar != null && motionAvatar_ == null)
                    {
                        motionAvatar_ = avatar;
                    }
                }
            }
            isReady_ = true;
        }
    }
}
