/*
 * Provides a single, lazily created loader for the bundle of shared character shaders. The first
 * read of Instance_ adds the component to a new object kept across scene loads, initializes it
 * without an error callback and starts LoadCommonShader. That coroutine loads the bundle through
 * the inherited loader, collects its Shader assets, sets CH_FaceShader_, warms up shaders and then
 * sets isReady_, which model loaders poll before using CH_FaceShader_.
 */
using UnityEngine;
using System;
using System.Collections;
using Valdezo.Utility;
using Valdezo.Debug;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using System.Collections.Generic;


namespace Valdezo.ModelAssetBundleLoader
{
  /// <summary>
  /// load character model shader from assetBundle. 
  /// 
  /// </summary>
  public class CommonShaderLoader : AbstructAssetBundleLoaderBehavior
  {
    /// <summary>
    /// assetBundle Name.
    /// </summary>
    const string CommonShaderAssetName = "CharacterModelCommon";
    const string SpecificShaderName = "";

    /// <summary>
    /// instance refer.
    /// </summary>
    static CommonShaderLoader instance_;
    static public CommonShaderLoader Instance_
    {
      get
      {
        if( instance_ == null)
        {
          GameObject commonShaderLoaderGameObject = new GameObject( "CommonShaderLoader");
          GameObject.DontDestroyOnLoad( commonShaderLoaderGameObject);
          instance_ = commonShaderLoaderGameObject.AddComponent<CommonShaderLoader>();
          // With a null callback, load errors are only logged by the bundle loader and reported to
          // no one.
          instance_.Initialize(null);

          // start load!
          instance_.StartCoroutine( instance_.LoadCommonShader());
        }
        return instance_;
      }
    }

    /// <summary>
    /// FaceShader refer
    /// </summary>
    public Shader CH_FaceShader_{ get; private set;}

    /// <summary>
    /// Keeps the loaded shaders referenced, and is cleared at the start of each load.
    /// </summary>
    List<Shader> shaderList_ = new List<Shader>();

    
    /// <summary>
    /// Load Shader from assetBundle.
    /// </summary>
    /// <returns></returns>
    public  IEnumerator LoadCommonShader()
    {
      // A finished load is not repeated. After a load error isReady_ stays false, so a later call
      // retries, while anyone polling isReady_ keeps waiting.
      if( isReady_ == true )
      {
        yield break;
      }
      
      Dbg.Info( "LoadCommonShader begin");
      BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct();
      tempStruct.urlPart_ = CommonShaderAssetName;
      this.shaderList_.Clear();

      yield return StartCoroutine( baseAssetBundleLoader_.LoadAssetBundle( tempStruct));
      
      if( this.baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.None )
      {
        Dbg.Info( "LoadCommonShader loadError. end Load");
        yield break;
      }

      // LoadAllAssets returns assets of every type in the bundle; non-shaders are skipped below.
      UnityEngine.Object[] objects = this.baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();

      foreach( var o in objects ){
        Shader shader = o as Shader;
        if( shader == null  ){
          continue;
        }
        this.shaderList_.Add( shader);
        
        if( shader.name == string.Empty)
        {
          this.CH_FaceShader_ = shader;
        }
      }

      Dbg.Info( "LoadCommonShader complete. warmUp yet");
      // Runs after the bundle's shaders are in memory and before isReady_ lets models use them, so
      // the warm-up covers those shaders.
      Shader.WarmupAllShaders();

      this.isReady_ = true;
    }
  }
}
