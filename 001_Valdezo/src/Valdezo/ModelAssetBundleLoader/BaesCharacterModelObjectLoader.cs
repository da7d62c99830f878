/*
 * Builds a character from separate head, body and shoe bundles plus the accessory bundles each
 * costume part lists, leaving the choice of parent to subclasses through SetParent. The expected
 * order is Initialize, then SetModelLoadPathList to fill the three costume infos and accessory
 * lists, optionally GetPathList to collect the bundle URL parts, then LoadModelObject.
 * LoadModelObject loads each part's accessories before the part itself, loading each part through
 * its own BaseAssetBundleLoader and all accessories through the inherited shared loader, and
 * leaves every instance inactive. isSuccess_ starts true in Initialize and any failure clears it;
 * after the resource-type check, every exit sets isReady_, so callers wait on isReady_ and then
 * read isSuccess_.
 */
using UnityEngine;
using System;
using System.Collections;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.Data.CostumeModelInfomation;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using System.Collections.Generic;
using Valdezo.Debug;

namespace Valdezo.ModelAssetBundleLoader
{

	/// <summary>
	/// character model object loader.
	/// </summary>
	public abstract class BaesCharacterModelObjectLoader : AbstructAssetBundleLoaderBehavior 
	{
    //============================
    // Private variable.
    //============================
    private BaseAssetBundleLoader headObjectLoader_;
    private BaseAssetBundleLoader bodyObjectLoader_;
    private BaseAssetBundleLoader shoeObjectLoader_;

		//============================
		// Public variable.
		//============================
		/// <summary>
    /// true means first load to this object.
    /// false means overlay by anyone.
		/// </summary>
		public bool isFirstTime_ = true;
		/// <summary>
		/// accesory object list
		/// </summary>
		public List<GameObject> acceList_ = new List<GameObject>();
    /// <summary>
    /// accessory bias list
    /// </summary>
    public List<AccessoryBias.AccessoryBiasStruct> accessoryBiasList_ = new List<AccessoryBias.AccessoryBiasStruct>();

    /// <summary>
    /// result head refer ...
    /// </summary>
    public GameObject headObject_ { get; private set; }
    /// <summary>
    /// result body refer
    /// </summary>
    public GameObject bodyObject_ { get; private set; }
    /// <summary>
    /// result shose refer.
    /// </summary>
    public GameObject shoseObject_ { get; private set; }
    /// <summary>
    /// avatar character information.
    /// </summary>
    public AvatarIdCharacterModelInfomation avatarIdModelInfomation_ { get; set; }

    /// <summary>
    /// head model information
    /// </summary>
    public CostumeModelInfomation headModelInfomaiton_{ get; private set; }
    /// <summary>
    /// body costume information
    /// </summary>
    public CostumeModelInfomation bodyModelInfomaiton_{ get; private set; }
    /// <summary>
    /// shoe costume information
    /// </summary>
    public CostumeModelInfomation shoeModelInfomaiton_{get; private set;}
    /// <summary>
    /// loadModelObject is Successd ?
    /// </summary>
    public bool isSuccess_ { get; private set;}
    /// <summary>
    /// head acceInfoList.
    /// </summary>
    public List<CostumeAccesoryImfomation> headAcceInfoList_ = new List<CostumeAccesoryImfomation>();
    /// <summary>
    /// body acceInfoList
    /// </summary>
    public List<CostumeAccesoryImfomation> bodyAcceInfoList_ = new List<CostumeAccesoryImfomation>();
    /// <summary>
    /// shoe acceInfoList
    /// </summary>
    public List<CostumeAccesoryImfomation> shoeAcceInfoList_ = new List<CostumeAccesoryImfomation>();

    /// <summary>
    /// set parent refer .
    /// </summary>
    /// <param name="parent"></param>
    public abstract void SetParent( GameObject parent );
        
    
		/// <summary>
    /// initialize.
    /// call this method when you now start loading
		/// </summary>
		public override void Initialize( Action<string, AssetBundleLoadError> errorAction , List<LoadResourceType> loadResourceTypeList = null)
		{
      // Reset here because the load coroutines only ever clear it; without this, a failure from an
      // earlier load would carry over.
      this.isSuccess_ = true;
      base.Initialize( errorAction, loadResourceTypeList);

      // Each part loader is created once and then reused, and its Initialize unloads the previous
      // bundle. The error callback is captured only at creation, so later Initialize calls keep
      // the first callback.
      if( this.headObjectLoader_ == null)
      {
        this.headObjectLoader_ = new BaseAssetBundleLoader( errorAction);
      }
      this.headObjectLoader_.Initialize();

      if( this.bodyObjectLoader_ == null )
      {
        this.bodyObjectLoader_ = new BaseAssetBundleLoader( errorAction);
      }
      this.bodyObjectLoader_.Initialize();

      if( this.shoeObjectLoader_ == null)
      {
        this.shoeObjectLoader_ =  new BaseAssetBundleLoader( errorAction);
      }
      this.shoeObjectLoader_.Initialize();
		}

    /// <summary>
    /// call when DestoryMonoBehaviour.
    /// </summary>
    public override void OnDestoryMonobehaviour()
    {
      // Only the three part bundles are released here; accessory bundles sit in the inherited
      // loader, not in these three.
      if( this.headObjectLoader_ != null )
      {
        this.headObjectLoader_.UnloadAssetBundleContiner();

      }
      if( this.bodyObjectLoader_ != null )
      {
        this.bodyObjectLoader_.UnloadAssetBundleContiner();
      }
      if( this.shoeObjectLoader_ != null )
      {
        this.shoeObjectLoader_.UnloadAssetBundleContiner();
      }
      base.OnDestoryMonobehaviour();
    }


    /// <summary>
    /// load model object.
    /// </summary>
    /// <param name="idTuple"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public IEnumerator LoadModelObject( LoadModelIdTuple idTuple, GameObject parent = null)
    {
      Dbg.Info( "LoadModelObject: " + idTuple);

      // Returns with isSuccess_ false but leaves isReady_ as it was, unlike every later exit.
      if( isContainLoadReousrce( LoadResourceType.Model) == false)
      {
        Dbg.Info( "LoadModelObject is End. not Contain loadResourceType.Model... ");
        this.isSuccess_ = false;
        yield break;
      }

      this.isReady_ = false;


      // Reading Instance_ creates the shader loader and starts its load on first use. This wait
      // has no timeout and ends only when that loader sets isReady_, and the head shader swap
      // below relies on CH_FaceShader_ being loaded by then.
      CommonShaderLoader commonShaderLoader = CommonShaderLoader.Instance_;
      while( commonShaderLoader.isReady_ == false )
      {
        yield return null;
      }
      Dbg.Info( "commonShaderLoader loadCompleted...");

      // load refer character information.
      this.avatarIdModelInfomation_ = AvatarModelInfomations.Instance.GetCharacterModelInfomation( idTuple.masterAvatarId_);

      // cheack character information...
      if( this.avatarIdModelInfomation_ == null)
      {
        Dbg.Error( "CharacterInfomation is not Found in CharacterModelObjectLoader.cs");
        // The fallback keeps LoadAcceObject working, since it reads avatarAssetName_ from this
        // object; these defaults are used only when the master avatar id has no entry.
        this.avatarIdModelInfomation_ = new AvatarIdCharacterModelInfomation();
        this.avatarIdModelInfomation_.bodyHabitusType_  = BodyHabitusType.Second;
        this.avatarIdModelInfomation_.bodyHeightType_  = BodyHeightType.Second;
        this.avatarIdModelInfomation_.avatarAssetName_  = "kokomi";
      }

      // First
      // accesory object will overlay head , body and shoe. So Load accesory first.
      // load Head accesory...
      foreach (var acceInfo in this.headAcceInfoList_) 
      {
        // Each accessory finishes before the next one starts. LoadAcceObject reports failure only
        // through isSuccess_, so checking after each yield stops the whole model at the first bad
        // accessory.
        yield return StartCoroutine( LoadAcceObject(acceInfo));
        if( this.isSuccess_ == false)
        {
          this.isSuccess_ = false;
          this.isReady_ = true;
          yield break;
        }
      }

      // create bundle.
			BaseAssetBundleStruct headAssetBundleStruct = new BaseAssetBundleStruct();
      // headModelInfomaiton_ is dereferenced without a null check, so SetModelLoadPathList must
      // have run before this coroutine.
      headAssetBundleStruct.urlPart_ = this.headModelInfomaiton_.assetBundleUrl_;
      yield return StartCoroutine( this.headObjectLoader_.LoadAssetBundle( headAssetBundleStruct));
      
      // Only loadError_ is checked here; the loader has already fired the error callback.
      if( this.headObjectLoader_.loadError_ != AssetBundleLoadError.None )
      {
        this.isSuccess_ = false;
        this.isReady_ = true;
        yield break;
      }

      // The asset is found by assetBundleName_, which SetModelLoadPathList resolved separately
      // from the URL part that chose the bundle.
      AssetBundleRequest headArq = this.headObjectLoader_.assetBundleContainer_.AssetBundle.LoadAssetAsync( this.headModelInfomaiton_.assetBundleName_,  typeof(UnityEngine.GameObject) );
			headArq.allowSceneActivation = true;
			while (!headArq.isDone){
        yield return null;
			}
			GameObject goHead = headArq.asset as GameObject;
			if( goHead == null){
        this.isSuccess_ = false;
        this.isReady_ = true;
				yield break;
			}
			this.headObject_ = Instantiate( goHead) as GameObject;

      // replace unsupported shaders with face shader.
      SkinnedMeshRenderer[] corSmrs = this.headObject_.GetComponentsInChildren<SkinnedMeshRenderer>();
      foreach( var corSmr in corSmrs )
      {
        // sharedMaterials are the material assets themselves, so changing a shader here affects
        // every renderer and instance that shares them, not only this copy.
        var corMats = corSmr.sharedMaterials;
        foreach( var corMat in corMats)
        {
          // Only shaders the current device cannot run are replaced; supported ones are left as
          // they are.
          if( corMat.shader.isSupported == false )
          {
            Log.Warning( "notSupported Mat Shader: " + corMat.shader );
            corMat.shader = CommonShaderLoader.Instance_.CH_FaceShader_;
          }
        }
      }
      // All three parts and the accessories are left inactive; this coroutine never activates
      // them.
      this.headObject_.SetActive( false );



      // wear body accesory...
      foreach (var acceInfo in this.bodyModelInfomaiton_.accesoryList_) 
      {
        yield return StartCoroutine( LoadAcceObject(acceInfo));
        if( this.isSuccess_ == false)
        {
          this.isSuccess_ = false;
          this.isReady_ = true;
          yield break;
        }
      }

      // create bundle.
      BaseAssetBundleLoader bodyObjectLoader = (this.bodyObjectLoader_ as BaseAssetBundleLoader );
			BaseAssetBundleStruct bodyAssetBundleStruct = new BaseAssetBundleStruct();
      bodyAssetBundleStruct.urlPart_ = this.bodyModelInfomaiton_.assetBundleUrl_;
      yield return StartCoroutine( bodyObjectLoader.LoadAssetBundle( bodyAssetBundleStruct));
      
      if( bodyObjectLoader.loadError_ != AssetBundleLoadError.None )
      {
        this.isSuccess_ = false;
        this.isReady_ = true;
        yield break;
      }

			AssetBundleRequest bodyArq = bodyObjectLoader.assetBundleContainer_.AssetBundle.LoadAssetAsync(this.bodyModelInfomaiton_.assetBundleName_,  typeof(UnityEngine.GameObject) );
			bodyArq.allowSceneActivation = true;
			while (!bodyArq.isDone){
				yield return null;
			}
			GameObject goBody = bodyArq.asset as GameObject;
			if( goBody == null){
        this.isSuccess_ = false;
        this.isReady_ = true;
				yield break;
			}
			this.bodyObject_ = Instantiate( goBody) as GameObject;
      this.bodyObject_.SetActive( false );


      // wear shose accesory...
      foreach (var acceInfo in this.shoeAcceInfoList_) 
      {
        yield return StartCoroutine( LoadAcceObject(acceInfo));
        if( this.isSuccess_ == false)
        {
          this.isSuccess_ = false;
          this.isReady_ = true;
          yield break;
        }
      }

      // create bundle.
		  BaseAssetBundleStruct ShoesStruct = new BaseAssetBundleStruct();
      ShoesStruct.urlPart_ = this.shoeModelInfomaiton_.assetBundleUrl_;
      yield return StartCoroutine( this.shoeObjectLoader_.LoadAssetBundle( ShoesStruct));
      
      if( this.shoeObjectLoader_.loadError_ != AssetBundleLoadError.None )
      {
        this.isSuccess_ = false;
        this.isReady_ = true;
        yield break;
      }

      AssetBundleRequest shoesArq = this.shoeObjectLoader_.assetBundleContainer_.AssetBundle.LoadAssetAsync( this.shoeModelInfomaiton_.assetBundleName_, typeof(UnityEngine.GameObject) );
			shoesArq.allowSceneActivation = true;
			while (!shoesArq.isDone){
        yield return null;
			}
			GameObject goShose = shoesArq.asset as GameObject;
			if( goShose == null){
        this.isSuccess_ = false;
        this.isReady_ = true;
				yield break;
			}
			this.shoseObject_ = Instantiate( goShose) as GameObject;
      this.shoseObject_.SetActive( false );


      // Reached only when every accessory and part has loaded, and parent may be null because null
      // is its default.
      this.SetParent( parent);

      Dbg.Info( "LoadModelObject is End. normally...");
			this.isReady_ = true;
    }

    /// <summary>
    /// Maps the four habitus values to the BodyType01 to BodyType04 strings; any other value logs
    /// an error and falls back to BodyType02, the same result as Second.
    /// </summary>
    private string GetBodyHabitusString( BodyHabitusType habitusType)
    {
      if( habitusType == BodyHabitusType.First )
      {
        return AssetBundleURLConst.Instatnce.BodyType01;
      }else if( habitusType == BodyHabitusType.Second )
      {
        return AssetBundleURLConst.Instatnce.BodyType02;
      }else if( habitusType == BodyHabitusType.Third )
      {
        return AssetBundleURLConst.Instatnce.BodyType03;
      }else if( habitusType == BodyHabitusType.Fourth )
      {
        return AssetBundleURLConst.Instatnce.BodyType04;
      }else
      {
        Dbg.Error( "undefined bodyHabitusType");
        return AssetBundleURLConst.Instatnce.BodyType02;
      }
    }

    /// <summary>
    /// Load Accessory model.
    /// </summary>
    /// <param name="acceInformation"></param>
    /// <returns></returns>
    private IEnumerator LoadAcceObject( CostumeAccesoryImfomation acceInformation)
    {
			string assetName = string.Empty;
      // Checks the asset name; the bundle loads by the URL part. An empty name fails the whole model load.
      if( string.IsNullOrEmpty( acceInformation.assetBundleName_) == false )
      {
        assetName = acceInformation.assetBundleName_;
      }else
      {
        this.isSuccess_ = false;
        this.isReady_ = true;
        yield break;
      }
      BaseAssetBundleStruct assetBundleStruct = new BaseAssetBundleStruct();
      assetBundleStruct.urlPart_ = acceInformation.assetBundleUrl_;

      // All accessories share the inherited loader, so each call replaces its
      // assetBundleContainer_ with the newest accessory bundle.
      yield return StartCoroutine( this.baseAssetBundleLoader_.LoadAssetBundle( assetBundleStruct));
      
      if( this.baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.None )
      {
        this.isSuccess_ = false;
        this.isReady_ = true;
        yield break;
      }

      AssetBundleRequest arq = this.baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAssetAsync(assetName,  typeof(UnityEngine.GameObject) );
			arq.allowSceneActivation = true;
			while (!arq.isDone){
        yield return null;
			}
			GameObject go = arq.asset as GameObject;

      if( go == null){
        this.isSuccess_ = false;
        this.isReady_ = true;
        yield break;
			}
			GameObject copyObj = Instantiate( go) as GameObject;
			// acceList_ and accessoryBiasList_ each gain one entry per loaded accessory, in load
			// order, so the same index refers to the same accessory in both; nothing in this class
			// clears either list.
			this.acceList_.Add( copyObj );

      // load Accesory Bias.
      AccessoryBias accesoryBias = new AccessoryBias();
      // Bias data is looked up by the accessory asset name together with the avatar asset name,
      // which may be the fallback name set in LoadModelObject.
      accesoryBias.LoadAccessaryBias( assetName, this.avatarIdModelInfomation_.avatarAssetName_);
      // Polled once per frame with no timeout; the result struct is added after the wait ends.
      while( accesoryBias.isLoadCompleted_ == false )
      {
        yield return null;
      }
      this.accessoryBiasList_.Add( accesoryBias.resultStruct_);

			copyObj.SetActive(false);
    }


    /// <summary>
    /// solve URL path. path../
    /// acces model info and load reousrce list.
    /// </summary>
    /// <returns></returns>
    public override List<string> GetPathList()
    {
      // Entries come in the order head, body and shoe parts, then head, body and shoe accessories,
      // and duplicates are kept. Example: with all three parts set and two head accessories, one
      // of which has an empty URL, the list has four entries.
      List<string> pathList = new List<string>();


      // Returns an empty list rather than null when models are not among the load types.
      if( isContainLoadReousrce( LoadResourceType.Model) == false)
      {
        // not contain LoadResourceTypeList.
        return pathList;
      }

      // Part URLs are guarded only by a null check on the info, while accessory URLs below are
      // also skipped when empty.
      if( this.headModelInfomaiton_ != null)
      {
        pathList.Add( this.headModelInfomaiton_.assetBundleUrl_);
      }
      if( this.bodyModelInfomaiton_ != null)
      {
        pathList.Add( this.bodyModelInfomaiton_.assetBundleUrl_);
      }
      if( this.shoeModelInfomaiton_ != null)
      {
        pathList.Add( this.shoeModelInfomaiton_.assetBundleUrl_);
      }
      
      int count = this.headAcceInfoList_.Count;
      for( int i = 0; i < count; i ++)
      {
        if( string.IsNullOrEmpty( this.headAcceInfoList_[i].assetBundleUrl_) == false )
        {
          pathList.Add( this.headAcceInfoList_[i].assetBundleUrl_);
        }
      }
      count = this.bodyAcceInfoList_.Count;
      for( int i = 0; i < count; i ++ )
      {
        if( string.IsNullOrEmpty( this.bodyAcceInfoList_[i].assetBundleUrl_) == false)
        {
          pathList.Add( this.bodyAcceInfoList_[i].assetBundleUrl_);
        }
      }
      count = this.shoeAcceInfoList_.Count;
      for( int i = 0; i < count; i ++)
      {
        if( string.IsNullOrEmpty( this.shoeAcceInfoList_[i].assetBundleUrl_) == false)
        {
          pathList.Add( this.shoeAcceInfoList_[i].assetBundleUrl_);
        }
      }

      return pathList;
    }

    /// <summary>
    /// accesscost model info information set. "AssetBundlePathList"
    /// </summary>
    /// <param name="idTuple"></param>
    /// <param name="avatarIdModelInfomation"></param>
    /// <returns></returns>
    public IEnumerator SetModelLoadPathList(LoadModelIdTuple idTuple, AvatarIdCharacterModelInfomation avatarIdModelInfomation)
    {
      // refer head data.
      headAcceInfoList_.Clear();
      // refer body data
      bodyAcceInfoList_.Clear();
      // refer shoe data
      shoeAcceInfoList_.Clear();

      // load costume infomation.
      CostumeModelInfomationLoader costumeInfoLoader = new CostumeModelInfomationLoader();

      // load refer character information.
      AvatarIdCharacterModelInfomation avatarModelInfomation = AvatarModelInfomations.Instance.GetCharacterModelInfomation( idTuple.masterAvatarId_);
      // One info loader is reused for HEAD, BODY and LEG, so each stage reads CostumeModelInfo
      // right after its own load and before the next load replaces it.
      yield return StartCoroutine(costumeInfoLoader.LoadCotumeModelInfo( idTuple, CostumePosition.HEAD));
      yield return StartCoroutine(AssetBundlePathUtility.GetAccessoryMaodelPathsInCostumeInfomationLoader(costumeInfoLoader));
      this.headModelInfomaiton_ = new  CostumeModelInfomation( costumeInfoLoader.CostumeModelInfo);
      // Solve assetName.
      this.headModelInfomaiton_.assetBundleUrl_ = AssetBundlePathUtility.GetHeadModelPath( avatarIdModelInfomation,  headModelInfomaiton_.assetBundleUrl_);
      this.headModelInfomaiton_.assetBundleName_ = AssetBundlePathUtility.GetHeadModelPath( avatarIdModelInfomation,  headModelInfomaiton_.assetBundleName_);
      // accessory information load. set up for loading.
      int accesoryListCount = costumeInfoLoader.CostumeModelInfo.accesoryList_.Count;
      for(int i = 0 ; i < accesoryListCount ; i++)
      {

        // One entry per costume accessory, in the costume's order; LoadModelObject walks the head
        // and shoe lists, and GetPathList reads all three.
        this.headAcceInfoList_.Add( new CostumeAccesoryImfomation( costumeInfoLoader.CostumeModelInfo.accesoryList_[i]));
      }

      yield return StartCoroutine(costumeInfoLoader.LoadCotumeModelInfo( idTuple,CostumePosition.BODY));
      yield return StartCoroutine(AssetBundlePathUtility.GetAccessoryMaodelPathsInCostumeInfomationLoader(costumeInfoLoader));
      this.bodyModelInfomaiton_ = new  CostumeModelInfomation( costumeInfoLoader.CostumeModelInfo);
      // Filter model Url
      string tempBodyPath  = this.bodyModelInfomaiton_.assetBundleUrl_;
      this.bodyModelInfomaiton_.assetBundleUrl_ = AssetBundlePathUtility.GetBodyModelPath( avatarModelInfomation, tempBodyPath);
      this.bodyModelInfomaiton_.assetBundleName_ = AssetBundlePathUtility.GetBodyModelPath( avatarModelInfomation, tempBodyPath);

      // accessory information load.
      accesoryListCount = costumeInfoLoader.CostumeModelInfo.accesoryList_.Count;
      for(int i = 0 ; i < accesoryListCount ; i++)
      {
        this.bodyAcceInfoList_.Add( new CostumeAccesoryImfomation( costumeInfoLoader.CostumeModelInfo.accesoryList_[i]));
      }

      // LEG is the costume position whose info fills the shoe fields.
      yield return StartCoroutine(costumeInfoLoader.LoadCotumeModelInfo( idTuple, CostumePosition.LEG));
      yield return StartCoroutine(AssetBundlePathUtility.GetAccessoryMaodelPathsInCostumeInfomationLoader(costumeInfoLoader));
      this.shoeModelInfomaiton_  = new CostumeModelInfomation( costumeInfoLoader.CostumeModelInfo);
      // Solve assetName.
      this.shoeModelInfomaiton_.assetBundleUrl_ = AssetBundlePathUtility.GetShoeModelPath( avatarIdModelInfomation,  shoeModelInfomaiton_.assetBundleUrl_);
      this.shoeModelInfomaiton_.assetBundleName_ = AssetBundlePathUtility.GetShoeModelPath( avatarIdModelInfomation,  shoeModelInfomaiton_.assetBundleName_);
      // accessory information load.
      accesoryListCount = costumeInfoLoader.CostumeModelInfo.accesoryList_.Count;
      for(int i = 0 ; i < accesoryListCount ; i++)
      {

        this.shoeAcceInfoList_.Add( new CostumeAccesoryImfomation( costumeInfoLoader.CostumeModelInfo.accesoryList_[i]));
      }
    }
	}
}
