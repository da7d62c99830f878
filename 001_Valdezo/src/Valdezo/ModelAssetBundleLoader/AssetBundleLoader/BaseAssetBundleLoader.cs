/*
 * Loads one asset bundle per instance, either through the isotope cache-or-download call or from a
 * file under the persistent data path, downloading that file first when it is missing or a check
 * is requested. The LoadAssetBundle coroutine is polled frame by frame and ends with a timeout
 * error once timeOutValue_ seconds of Time.time have passed since the request. Callers run
 * Initialize before each load to release the previous container and clear the error state, then
 * yield on LoadAssetBundle and read loadError_ and assetBundleContainer_. Failures are recorded in
 * errorMessage_ and loadError_ and reported through the callback given to the constructor.
 */
using UnityEngine;
using System;
using System.Collections;
using Valdezo.Utility;
using System.IO;
using Valdezo.Debug;
using Valdezo.Parts;


namespace Valdezo.ModelAssetBundleLoader.AssetBundleLoader
{
	/// <summary>
	/// AssetBundle Load one object
	/// </summary>
	public class BaseAssetBundleLoader 
	{
    /// <summary>
    /// Set true at the end of LoadAssetBundle, even when the file load fails, and left false after
    /// a timeout or a bundle error; the download callback also sets it, so it doubles as the
    /// download-done flag.
    /// </summary>
    public bool isBaseReady_{ get; private set; }


		public isotope.AssetBundleContainer assetBundleContainer_{get;set;}
    public string errorMessage_ { get; private set; }
    public AssetBundleLoadError loadError_ { get; private set; }

    protected Action<string, AssetBundleLoadError> errorAction_;
    protected float requestTime_;
    /// <summary>
    /// Static, so it switches the load source for every loader at once: true reads local files,
    /// false uses the cache-or-download call with the URL, version and CRC.
    /// </summary>
    public static bool isLoadFromFile_ = true;
    /// <summary>
    /// Seconds measured by Time.time; a request made at 10.0 times out on the first frame where
    /// Time.time reaches 310.0.
    /// </summary>
    public float timeOutValue_ = 300.0f;
    public BaseAssetBundleLoader( Action<string, AssetBundleLoadError> errorAction)
    {
      this.errorAction_ = errorAction;
    }
    /// <summary>
    /// initialize.
    /// call this function when you now will loadResource
    /// </summary>
    public void Initialize()
    {
      // An errored container is not passed to UnloadBundle and stays in the field until the next
      // load replaces it.
      if( this.assetBundleContainer_ != null &&
        !this.assetBundleContainer_.IsError)
      {
        isotope.AssetBundleManager.Instance.UnloadBundle( this.assetBundleContainer_ );
        this.assetBundleContainer_ = null;
      }
      this.isBaseReady_ = false;
      this.loadError_ = AssetBundleLoadError.None;
      this.requestTime_ = 0;
    }

    /// <summary>
    ///  Load  AssetBundle from system.
    /// </summary>
    /// <param name="assetBundleStruct"></param>
    /// <returns></returns>
    public  IEnumerator LoadAssetBundle(BaseAssetBundleStruct assetBundleStruct, bool isCheackDLList = false)
    {
      isBaseReady_ = false;
      this.loadError_ = AssetBundleLoadError.None;
      this.requestTime_ = Time.time;

      if( BaseAssetBundleLoader.isLoadFromFile_ == false )
      {
        this.assetBundleContainer_ = isotope.AssetBundleManager.Instance.LoadBundleFromCacheOrDownloadAsync( assetBundleStruct.GetAssetBundleUrl(),  AssetBundleURLConst.Instatnce.AssetBundleVersionVlaue_, assetBundleStruct.crc_ ); 
        while (!this.assetBundleContainer_.IsReady){
          if ( Time.time - this.requestTime_ >= this.timeOutValue_)
          {
            this.SetLoadError( this.assetBundleContainer_ );
            yield break;
          }
          yield return null;
        }
        if (this.assetBundleContainer_.IsError)
        {
          this.SetLoadError( this.assetBundleContainer_ );
          yield break;
        }
      }else
      {
        // Example: urlPart_ "head" gives "asb/<version>/head<extension>", which is both the
        // download request path and the tail of localPath under "<persistent>/ast/<device>/".
        string pathPart = "asb/" + AssetBundleURLConst.Instatnce.AssetBundleVersion + "/" + assetBundleStruct.urlPart_ + AssetBundleURLConst.Instatnce.AssetBundleExtension;
        string localPath  = FileUtility.GetPersistentDataPath() + "/ast/" + AssetBundleURLConst.Instatnce.GetAssetBundleDeviceStr() + "/" + pathPart;

        bool isFileExist = File.Exists( localPath);

        Dbg.Info( "LoadAssetBundle: " + localPath + " isFileExist: " +  isFileExist);

        if( isCheackDLList == true || isFileExist == false )
        {
          this.requestTime_ = Time.time;
          Singleton<AssetDownloadManager>.Instance.Download(
              callBack: () => { isBaseReady_ = true; },
              process:  DownloadShow.Minimal,
              category: DownloadType.Asset,
              isConfirm: false,
              param: null,
              path: new string[]{ pathPart } );
        
          // On timeout SetLoadError gets whatever the container field holds; after Initialize has
          // cleared it, the null falls into the TimeOut branch.
          while( !this.isBaseReady_ )
          {
            if ( Time.time - this.requestTime_ >= this.timeOutValue_)
            {
              this.SetLoadError( this.assetBundleContainer_ );
              yield break;
            }
            yield return null;
          }
        }

        this.assetBundleContainer_ = isotope.AssetBundleManager.Instance.LoadFromFile( localPath);
      
        this.isBaseReady_ = true;
        // A null container or null AssetBundle counts as failure; deleting an existing file makes
        // File.Exists false on the next call, so that call downloads the file again.
        if( this.assetBundleContainer_ == null ||  this.assetBundleContainer_.AssetBundle == null)
        {
          if( isFileExist == true )
          {
            try
            {
              FileUtility.DeleteFile( localPath);
            }catch( Exception e)
            {
              Dbg.iPadLog( localPath + " Delete Failed...: " +  e.Message);
            }
          }

          Dbg.iPadLog( localPath + " loading is Failed...");
          // This failure path sets loadError_ and calls errorAction_, like the timeout and
          // bundle error paths.
          this.errorMessage_ = localPath + " loading is Failed...";
          this.loadError_ = AssetBundleLoadError.Other;
          if( this.errorAction_ != null )
          {
            this.errorAction_( this.errorMessage_, this.loadError_ );
          }
        }
      }

      this.isBaseReady_ = true;
      yield break;
    }

    /// <summary>
    /// unload AssetBundleContiner
    /// </summary>
    public void UnloadAssetBundleContiner()
    {
      // Does nothing before a load has finished or after a timeout, because isBaseReady_ is then
      // false; nulling the field afterwards stops a second call from unloading the same container
      // again.
      if( this.isBaseReady_ == false || this.assetBundleContainer_ == null)
      {
        return;
      }
      isotope.AssetBundleManager.Instance.UnloadBundle( this.assetBundleContainer_ );
      this.assetBundleContainer_ = null;
    }
    /// <summary>
    /// Tells a bundle error from a timeout by the container's IsError flag: an errored container
    /// gives Other with its own message, while a null or non-errored one gives TimeOut.
    /// </summary>
    protected void SetLoadError(  isotope.AssetBundleContainer continer )
    {
      if( continer != null && continer.IsError )
      {
        Log.Error( continer.ErrorMsg + ":" + continer.name);
        this.errorMessage_ = continer.ErrorMsg;
        this.loadError_ = AssetBundleLoadError.Other;
      }else
      {
        Log.Error( "TimeOut" );
        this.errorMessage_ = "TimeOut";
        this.loadError_ = AssetBundleLoadError.TimeOut;
      }
      if( this.errorAction_ != null )
      {
        // The callback gets the container's message on a bundle error, and the timeout message
        // otherwise.
        this.errorAction_( this.errorMessage_, this.loadError_ );
      }

    }
	}
}
