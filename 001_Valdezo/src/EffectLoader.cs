/*
 * Loads an avatar effect from an asset bundle under the AvatarEffect/ path and keeps one instance
 * of it, with its particles stopped, ready for later playback. Both LoadObject coroutines start
 * the inherited loader and poll until it reports ready or a nonzero load error. They then
 * instantiate a prefab from the bundle into resultGameObject_, move it onto this object's layer,
 * stop and clear every ParticleSystem under it, warm up all shaders and only then set isReady_. On
 * a load error the coroutine ends with isReady_ still false. PlayEffect and StopEffect need a
 * finished load first.
 */
using UnityEngine;
using System.Collections;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

public class EffectLoader : AbstructAssetBundleLoaderBehavior
{
    public GameObject resultGameObject_;
    private string assetName_;
    
    public void Awake()
    {
    }

    public IEnumerator LoadObject()
    {
        // Cleared first so anyone polling isReady_ waits until the whole load, including
        // instantiation, is done.
        isReady_ = false;

        assetName_ = "AvatarEffect/avatar_effect";

        var tempAssetBundleStruct = new Valdezo.ModelAssetBundleLoader.BaseAssetBundleStruct()
        {
            urlPart_ = assetName_,
        };

        //assetBundle読み込みを指示
        yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));

        //assetBundleが読み終わるのを待つ。
        while (!baseAssetBundleLoader_.isBaseReady_)
        {
            // Any nonzero error ends the coroutine early, leaving isReady_ false and
            // resultGameObject_ as it was.
            if ((int)baseAssetBundleLoader_.loadError_ != 0)
            {
                yield break;
            }

            yield return null;
        }

        // バンドル内の全アセットを読み込む
        Object[] objects = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();

        // GameObjectのインスタンスを生成する
        foreach (Object obj in objects)
        {
            // Only the first asset that is a GameObject is instantiated; the break below skips the
            // rest.
            GameObject go = obj as GameObject;

            if (go != null)
            {
                resultGameObject_ = Instantiate(go) as GameObject;
                resultGameObject_.name = "avatar_effect" ;
                NGUITools.SetLayer(resultGameObject_, gameObject.layer);
                 var tenmp = resultGameObject_.GetComponentsInChildren<ParticleSystem>();
                                foreach (var child in tenmp)
                                {
                                    // Stopping and clearing leaves the instance silent until
                                    // PlayEffect is called.
                                    child.Stop();
                                    child.Clear();
                                }
                
                break;
            }
        }
        
        Shader.WarmupAllShaders();

        isReady_ = true;
    
    }


    public IEnumerator LoadObject(string effectName)
    {
        isReady_ = false;

        assetName_ = "AvatarEffect/" + effectName;

        var tempAssetBundleStruct = new Valdezo.ModelAssetBundleLoader.BaseAssetBundleStruct()
        {
            urlPart_ = assetName_,
        };

        //assetBundle読み込みを指示
        yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));

        //assetBundleが読み終わるのを待つ。
        while (!baseAssetBundleLoader_.isBaseReady_)
        {
            if ((int)baseAssetBundleLoader_.loadError_ != 0)
            {
                yield break;
            }

            yield return null;
        }

        string loadAssetName = string.Empty;
        string suffix = ".prefab";

        //GetAllAssetNamesでバンドル内のAsset名全てが取得できるので、
        //.prefabで終わる名前（サフィックスが.prefab）を調べて、読み込みたいAssetを特定する
        var AssetAllNames = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.GetAllAssetNames();
        // Takes the first name ending in .prefab; if no name does, loadAssetName is left holding
        // the last name in the list.
        for (int i = 0; i < AssetAllNames.Length; i++)
        {
            loadAssetName = AssetAllNames[i];
            if (AssetAllNames[i].Substring(
                AssetAllNames[i].Length - suffix.Length,
                suffix.Length) == suffix)
                break;
        }

        //AssetBundleのバンドル内からassetを読み込み、resultGameObject_にインスタンスを保持しておく。
        resultGameObject_ = Instantiate(baseAssetBundleLoader_.
            assetBundleContainer_.AssetBundle.LoadAsset(loadAssetName)) as GameObject;

        resultGameObject_.name = effectName;
        NGUITools.SetLayer(resultGameObject_, gameObject.layer);
        // パーティクルを停止しておく
        {
            var tenmp = resultGameObject_.GetComponentsInChildren<ParticleSystem>();
            foreach (var child in tenmp)
            {
                child.Stop();
                child.Clear();
            }
        }

        Shader.WarmupAllShaders();

        isReady_ = true;
    }

    public void PlayEffect()
    {
        // Only the ParticleSystem on the first child of the instance is played; StopEffect uses
        // the same child.
        var particle = resultGameObject_.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();
        particle.Play();
    }

    public void StopEffect()
    {
        var particle = resultGameObject_.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();
        particle.Stop();
    }
}
