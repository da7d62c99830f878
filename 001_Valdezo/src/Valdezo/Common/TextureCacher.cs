/*
 * Loads images into NGUI UITextures and MeshRenderers, grouping the work into per-key
 * TextureCacherContainer objects that the singleton hands out through GetContainer. A container's
 * LoadTexture overloads send the Background and GirlsCutin formats through GetAssetBundle and
 * LoadObject, which run as coroutines on the singleton. Other formats go through
 * AssetDownloadManager.GetImageFile. Each load returns a generated id, which is stored with its
 * Coroutine in the container's loadQueDic until the load finishes, so StopLoad can cancel it by
 * that id. AssetBundle loaders are pooled in two static collections shared by all keys: a free
 * list filled in OnInitialize and an active dictionary keyed by image path; the clear methods
 * unload loaders and move them back to the free list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.NGUIExtendTools;

namespace Valdezo.Common
{
	/// <summary>
	/// NGUIに表示するテクスチャをキャッシュしておくクラス
	/// テクスチャは大量にあるためプレイヤーが実際に触ったものだけキャッシュして保持しておく
	/// </summary>
	public class TextureCacher : Singleton<TextureCacher>
	{
		// 未使用の AssetBundleLoaderリスト
		private static List<ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader> freeBaseAssetBundleLoaderList_;

		/// <summary>
		/// The pooled loaders' handlers read this field when an error occurs, so assigning it after
		/// OnInitialize still reaches them; a loader created later in LoadObject receives the
		/// field's value at the moment it is created.
		/// </summary>
		public Action<string, AssetBundleLoadError> errorAction_;

		// キーごとに生成される TextureCachetContainerクラスを持っておく辞書
		private Dictionary<string, TextureCacherContainer> containerDic = new Dictionary<string, TextureCacherContainer>();

		//------------------------------------------------------------
		// public override

		public override void OnInitialize()
		{
			// FreeBaseAssetBundleListの初期化
			freeBaseAssetBundleLoaderList_ = new List<ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader>(10);
			// Fills the static pool with ten loaders. The list is created only here, so LoadObject
			// depends on OnInitialize having run before its first AssetBundle request, and each
			// call replaces the list, so loaders it held are no longer pooled.
			for (int i = 0; i < 10; i++)
			{
				// The handler passed in calls whatever errorAction_ holds when an error occurs.
				ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader newBaseAssetBundleLoader = new ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader((path, error) => { if (errorAction_ != null) errorAction_(path, error); });
				// Each pooled loader is initialized before it enters the list, matching the
				// Initialize call that ClearAssetBundle and AseetBundleAllClear make before they
				// return a loader to it.
				newBaseAssetBundleLoader.Initialize();
				freeBaseAssetBundleLoaderList_.Add(newBaseAssetBundleLoader);
			}
		}

		public override void OnFinalize()
		{
			// Finalizing drops every container but leaves the static loader pool and the active
			// AssetBundle dictionary untouched; AseetBundleAllClear handles those.
			AllClear();
		}

		//------------------------------------------------------------

		/// <summary>
		/// すべてクリアする
		/// </summary>
		public static void AllClear()
		{
			// The static entry points check ExistInstance first, so they do nothing when no
			// singleton exists.
			if (ExistInstance)
			{
				Instance.ClearAll();
			}
		}

		/// <summary>
		/// キャッシュをすべてクリアする
		/// </summary>
		private void ClearAll()
		{
			// Containers are cleared inside the loop and the dictionary is emptied only
			// afterwards, because removing entries from a Dictionary while enumerating it throws
			// InvalidOperationException.
			foreach (KeyValuePair<string, TextureCacherContainer> kv in containerDic)
			{
				kv.Value.Clear();
			}
			containerDic.Clear();
		}

		//------------------------------------------------------------
		// static

		/// <summary>
		/// キーを指定してキャッシュをクリアする
		/// </summary>
		public static void ClearByKey(string nameKey)
		{
			// The container for nameKey is cleared, and then the AssetBundle loader with that key
			// is cleared separately; that second step runs even without a singleton, since the
			// loader collections are static. The loader lookup uses the image path key that
			// LoadObject stores, so nameKey releases a bundle only when it equals such a path.
			if (ExistInstance)
			{
				Instance.Clear(nameKey);
			}

			ClearAssetBundle(nameKey);
		}

		/// <summary>
		/// キーを指定してロードを中止する
		/// </summary>
		public static void StopLoad(string nameKey, string loadQue)
		{
			if (ExistInstance)
			{
				// GetContainer creates a container when the key is unknown, so stopping under an
				// unused key stops nothing and leaves a new empty container behind.
				Instance.GetContainer(nameKey).StopLoad(loadQue);
			}
		}

		//------------------------------------------------------------

		// 指定のキーを持つキャッシュを削除する
		private void Clear(string nameKey)
		{
			// UnloadUnusedAssets is requested only when a container exists for the key. The
			// container is then removed, so the next GetContainer for that key starts with fresh
			// empty dictionaries.
			if (IsExistContainer(nameKey))
			{
				TextureCacherContainer container = GetContainer(nameKey);
				container.Clear();

				Resources.UnloadUnusedAssets();
			}

			if (IsExistContainer(nameKey))
			{
				containerDic.Remove(nameKey);
			}
		}

		// 指定のキーを持つAssetBundleをアンロードしてローダーをリストに戻す
		private static void ClearAssetBundle(string nameKey)
		{
			// Keys missing from the active dictionary are ignored, so a repeated call for the same
			// key has no further effect.
			if (!activeBaseAssetBundleLoaderDic_.ContainsKey(nameKey))
			{
				return;
			}

			ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader loader = activeBaseAssetBundleLoaderDic_[nameKey];
			// The bundle is unloaded and the loader reset before it goes back to the free list, so
			// LoadObject can hand it out for a different path.
			loader.UnloadAssetBundleContiner();
			loader.Initialize();

			// リストに移動
			activeBaseAssetBundleLoaderDic_.Remove(nameKey);
			freeBaseAssetBundleLoaderList_.Add(loader);
		}

		/// <summary>
		/// すべてのキャッシュをクリアする
		/// </summary>
		public static void AseetBundleAllClear()
		{
			// Loaders are unloaded and reset inside the loop. Moving them to the free list and
			// clearing the dictionary wait until after the loop, because the dictionary can't be
			// changed while it is enumerated.
			foreach (KeyValuePair<string, ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader> kv in activeBaseAssetBundleLoaderDic_)
			{
				// TextureCacherのキャッシュは削除していないが気にしない
				// AssetBundleだけ消してもTextureがいる場合はまたキャッシュに載る
				kv.Value.UnloadAssetBundleContiner();
				kv.Value.Initialize();
			}

			// リストに移動
			freeBaseAssetBundleLoaderList_.AddRange(activeBaseAssetBundleLoaderDic_.Values);
			activeBaseAssetBundleLoaderDic_.Clear();
		}

		//------------------------------------------------------------

		/// <summary>
		/// キャッシュがあるかどうかを判定する
		/// </summary>
		private bool IsExistContainer(string nameKey)
		{
			return (containerDic.ContainsKey(nameKey));
		}

		/// <summary>
		/// キャッシュを返す
		/// 無い場合は新規で生成する
		/// </summary>
		public TextureCacherContainer GetContainer(string nameKey)
		{
			// A container is created only on the first request for a key, so each key maps to one
			// container until Clear or ClearAll removes it; the container holds this instance so
			// it can stop coroutines through it.
			if (!IsExistContainer(nameKey))
			{
				containerDic.Add(nameKey, new TextureCacherContainer(this));
			}

			return (containerDic[nameKey]);
		}

		//-------------------------------------- TextureCacherContainer --------------------------------------
		public class TextureCacherContainer
		{
			// StopCoroutine()させるため TextureCacherクラスを持っておく
			private TextureCacher textureCacher;

			// オブジェクトに対応した Coroutine を保持しておく辞書
			private Dictionary<string, Coroutine> loadQueDic = new Dictionary<string, Coroutine>();

			/// <summary>
			/// Raw image bytes keyed by the joined id string. Only LoadTextureCache fills it, so
			/// later calls with the same ids decode from memory instead of downloading.
			/// </summary>
			private Dictionary<string, byte[]> loadDataDictinary = new Dictionary<string, byte[]>();

			/// <summary>
			/// Decoded textures keyed by id, used by LoadCache; a null value marks a download still
			/// in progress.
			/// </summary>
			private Dictionary<string, Texture2D> loadTextureDictinary = new Dictionary<string, Texture2D>();

			// テクスチャごとに非同期通信を実際に行っているのは Coroutineが対象

			public TextureCacherContainer(TextureCacher textureCacher)
			{
				this.textureCacher = textureCacher;
			}

			//------------------------------------------------------------

			/// <summary>
			/// キャッシュをクリアする
			/// </summary>
			[Obsolete("hide Api.")]
			protected internal void Clear()
			{
			}

			//------------------------------------------------------------

			/// <summary>
			/// ロードを中止する
			/// </summary>
			public void StopLoad(string loadQue)
			{
				// Null or empty ids are ignored; the load methods return these on invalid input or
				// on a cache hit. A stored null Coroutine is skipped, but its entry is still
				// removed.
				if (loadQue != null && !loadQue.Equals(string.Empty))
				{
					if (loadQueDic.ContainsKey(loadQue))
					{
						Coroutine coroutine = loadQueDic[loadQue];
						if (coroutine != null)
						{
							textureCacher.StopCoroutine(coroutine);
						}

						loadQueDic.Remove(loadQue);
					}
				}
			}

			//------------------------------------------------------------

			/// <summary>
			/// テクスチャをロードしてセットする
			/// </summary>
			public string LoadTexture(UITexture textureObj, Point size, Action<string> loadEndCallback, Action loadFailedCallback, Valdezo.Utility.Format format, params string[] idString)
			{
				// Forwards with a null option, which LoadTextureFromCPK replaces with
				// LOAD_OPTION_DEFAULT.
				return LoadTexture(textureObj, size, loadEndCallback, loadFailedCallback, format, null, idString);
			}

			/// <summary>
			/// テクスチャをロードしてセットする（オプション付きverの関数が本体☆）
			/// </summary>
			public string LoadTexture(UITexture textureObj, Point size, Action<string> loadEndCallback, Action loadFailedCallback, Valdezo.Utility.Format format, TextureCacherLoadOption loadOption, params string[] idString)
			{
				// Invalid input returns an empty string instead of an id, and StopLoad ignores
				// that.
				if (textureObj == null)
				{
					Valdezo.Debug.Log.Error("textureObj is null!");
					return string.Empty;
				}
				if (idString == null || idString.Length <= 0)
				{
					Valdezo.Debug.Log.Debug("idString is empty!");
					return string.Empty;
				}

				string loadQue = null;
				// Background and GirlsCutin take the AssetBundle path, which accepts neither
				// loadFailedCallback nor loadOption; other formats are downloaded by
				// LoadTextureFromCPK. The returned id is the key under which the pending Coroutine
				// sits in loadQueDic.
				if (IsTestCompressedTexture(format))
				{
					float startTime = Time.realtimeSinceStartup;
					loadQue = LoadTextureFromCPK(textureObj, size, loadEndCallback, loadFailedCallback, format, loadOption, idString);
					float endTime = Time.realtimeSinceStartup - startTime;
					Valdezo.Debug.Log.Debug("TextureCacher.LoadTexture : " + endTime.ToString("0.00000"));
				}
				else if (IsUseCompressedTexture(format))
				{
					loadQue = LoadTextureFromAssetBundle(textureObj, size, loadEndCallback, format, idString);
				}
				else
				{
					loadQue = LoadTextureFromCPK(textureObj, size, loadEndCallback, loadFailedCallback, format, loadOption, idString);
				}

				return loadQue;
			}
			
			/// <summary>
			/// Only the AssetBundle formats are loaded here; for any other format nothing is
			/// started and null is returned instead of an id. The callback also receives the width
			/// and height read from the bundle.
			/// </summary>
			public string LoadTexture(UITexture textureObj, Point size, Action<string, int, int> loadEndCallback, Action loadFailedCallback, Valdezo.Utility.Format format, TextureCacherLoadOption loadOption, params string[] idString)
			{
				if (textureObj == null)
				{
					Valdezo.Debug.Log.Error("textureObj is null!");
					return string.Empty;
				}
				if (idString == null || idString.Length <= 0)
				{
					Valdezo.Debug.Log.Debug("idString is empty!");
					return string.Empty;
				}

				string loadQue = null;
				if (IsUseCompressedTexture(format))
				{
					loadQue = LoadTextureFromAssetBundle(textureObj, size, loadEndCallback, format, idString);
				}

				return loadQue;
			}
			
			public string LoadTexture(MeshRenderer renderer, Point size, Action<string> loadEndCallback, Action loadFailedCallback, Valdezo.Utility.Format format, params string[] idString) {
				return LoadTexture(renderer, size, loadEndCallback, loadFailedCallback, format, null, idString);
			}
			
			public string LoadTexture(MeshRenderer renderer, Point size, Action<string> loadEndCallback, Action loadFailedCallback, Valdezo.Utility.Format format, TextureCacherLoadOption loadOption, params string[] idString) {
				if (renderer == null) {
					Valdezo.Debug.Log.Error("textureObj is null!");
					return string.Empty;
				}
				if (idString == null || idString.Length <= 0) {
					Valdezo.Debug.Log.Debug("idString is empty!");
					return string.Empty;
				}
				
				// As in the UITexture variant, only Background and GirlsCutin load; any other
				// format returns null.
				string loadQue = null;
				if (IsUseCompressedTexture(format))
				{
					loadQue = LoadTextureFromAssetBundle(renderer, size, loadEndCallback, format, idString);
				}
				
				return loadQue;
			}


			/// <summary>
			/// アセットバンドル化されているかどうかを判定する
			/// </summary>
			public bool IsTestCompressedTexture(Valdezo.Utility.Format format)
			{
				return false;
			}
			
			/// <summary>
			/// アセットバンドル使うかどうかを判定する
			/// </summary>
			public bool IsUseCompressedTexture(Valdezo.Utility.Format format)
			{
				// These two formats alone are served from AssetBundles, and this check decides the
				// routing in the LoadTexture overloads.
				if (format == Valdezo.Utility.Format.Background) return true;
				if (format == Valdezo.Utility.Format.GirlsCutin) return true;
				return false;
			}

			/// <summary>
			/// テクスチャをロードしてセットする（本番時）
			/// </summary>
			public string LoadTextureFromCPK(UITexture textureObj, Point size, Action<string> loadEndCallback, Action loadFailedCallback, Valdezo.Utility.Format format, TextureCacherLoadOption loadOption, params string[] idString)
			{
				// A null option falls back to the shared default instance, whose filterMode is
				// then applied to the texture.
				if (loadOption == null)
				{
					loadOption = TextureCacher.LOAD_OPTION_DEFAULT;
				}

				// The id is created before the request so the callbacks can remove it from
				// loadQueDic and pass it to loadEndCallback.
				string uniqueString = UniqueId.GenerateUniqueString();
				bool isLoadComplete = false;
				Coroutine co = AssetDownloadManager.Instance.GetImageFile((data) =>
				{
					// 初期生成の場合の処理
					if (textureObj.mainTexture == null)
					{
						// The widget's existing Texture2D is reused when there is one, so repeated
						// loads into the same widget overwrite one texture instead of creating a
						// new one each time.
						textureObj.mainTexture = new Texture2D(0, 0, TextureFormat.ARGB32, false);
					}
					Texture2D tex = textureObj.mainTexture as Texture2D;
					
					tex.filterMode = loadOption.filterMode;
					tex.wrapMode = TextureWrapMode.Clamp;
					
					// デフォルトシェーダーでないものはNGUIで確実に壊れます。必ずNGUIのシェーダーを指定してください。
					textureObj.shader = Shader.Find("Unlit/NGUI Default Transparent Colored");

					// 解像度指定時はスケーリング
					if (size != Point.zero)
					{
						// A requested size is applied only when it differs from the texture's
						// current dimensions; Point.zero, which the short overloads pass, skips
						// this step.
						if (tex.width != size.x || tex.height != size.y)
						{
							// サイズが違う場合はスケーリング
							tex.Resize(size.x, size.y, TextureFormat.ARGB32, false);
						}
					}

					// The pending entry is removed before loadEndCallback runs, so a StopLoad with
					// this id afterwards finds nothing.
					tex.LoadImage(data);
					loadQueDic.Remove(uniqueString);
					isLoadComplete = true;

					if (loadEndCallback != null)
					{
						loadEndCallback(uniqueString);
					}

				}, () =>
				{
					// The failure callback neither removes the pending entry nor sets
					// isLoadComplete, so the id stays in loadQueDic until StopLoad removes it.
					if (loadFailedCallback != null)
					{
						loadFailedCallback();
					}
				}, format, idString);

				// If GetImageFile ran the success callback before returning, the flag is already
				// set and no entry is added. Otherwise the Coroutine is stored so StopLoad can
				// stop it.
				if (!isLoadComplete)
				{
					loadQueDic.Add(uniqueString, co);
				}
				return uniqueString;
			}

			//ここから----------------------------------------------------------

			/// <summary>
			///  テクスチャをロードしてセットする（AssetBundle使用）
			/// </summary>
			public string LoadTextureFromAssetBundle(UITexture textureObj,Point size,Action<string> loadEndCallback, Valdezo.Utility.Format format,params string[] idString)
			{
				string uniqueString = UniqueId.GenerateUniqueString();
				bool isLoadComplete = false;

				// On a load error LoadObject stops without calling this lambda, so loadEndCallback
				// is not called and the id stays in loadQueDic.
				Coroutine co = Singleton<TextureCacher>.Instance.GetAssetBundle( (RGTexture, ATexture, width, height) => {//取得主処理

					//シェーダー関連
					textureObj.material = null;

					// A second texture in the bundle is treated as an alpha mask: the split shader
					// takes colour from _MainTex and alpha from _AlphaTex. Without it, the RGB
					// texture alone goes on the NGUI default shader.
					if( ATexture != null ){
						textureObj.material = new Material( Shader.Find("Unlit/Transparent Colored") );
						textureObj.material.SetTexture("_MainTex",RGTexture);
						textureObj.material.SetTexture("_AlphaTex",ATexture);
					}
					else{
						textureObj.material = new Material(Shader.Find("Unlit/NGUI Default Transparent Colored"));
						textureObj.material.mainTexture = RGTexture;
					}

					//サイズ指定

					if(format == Valdezo.Utility.Format.Background){//背景の場合

						// NGUIで使用するTextureのサイズを画面の解像度とあわせて調整する。
						int girlResolutionX = (int)(width / 0.54f);
						int girlResolutionY = (int)(height / 0.54f);
						int defaultManualWidth = ManualHeightUtility.ValdezoDefaultManualWidth;
						int defaultManualHeight = ManualHeightUtility.ValdezoDefaultManualHeight;

						// Each CSV dimension is divided by 0.54, raised by 100, then rounded down
						// to a whole multiple of the default manual size by integer division. For
						// example, a scaled width of 1500 with a multiple of 640 gives (1600 /
						// 640) * 640 = 1280. A scaled value that is still below the multiple after
						// adding 100 gives 0.
						width = ( (girlResolutionX+100) / defaultManualWidth ) * defaultManualWidth;
						height = ( (girlResolutionY+100) / defaultManualHeight ) * defaultManualHeight;

					}
					// Sizes are set on both the UIWidget component and the texture widget; for
					// formats other than Background they are the CSV values unchanged.
					textureObj.GetComponent<UIWidget>().width = width;
					textureObj.GetComponent<UIWidget>().height = height;
					textureObj.width = width;
					textureObj.height = height;

					// Removal comes before the flag and the callback, so a load that completes
					// synchronously leaves no entry behind.
					loadQueDic.Remove(uniqueString);
					isLoadComplete = true;

					if (loadEndCallback != null)
						//アクションを実行
					{//アクションに渡す処理。
						loadEndCallback(uniqueString);
					}
				}, format, idString);//取得主処理

				if (!isLoadComplete)
				{
					loadQueDic.Add(uniqueString, co);
				}
				return uniqueString;
			}

			/// <summary>
			///  テクスチャをロードしてセットする（AssetBundle使用）
			/// </summary>
			public string LoadTextureFromAssetBundle(UITexture textureObj,Point size,Action<string,int,int> loadEndCallback,Valdezo.Utility.Format format, params string[] idString)
			{
				string uniqueString = UniqueId.GenerateUniqueString();
				bool isLoadComplete = false;

				// This variant sets the CSV size before the material and applies no Background
				// adjustment, then hands the same width and height to loadEndCallback.
				Coroutine co = Singleton<TextureCacher>.Instance.GetAssetBundle( (RGTexture, ATexture, width, height) => {//取得主処理

					textureObj.GetComponent<UIWidget>().width = width;
					textureObj.GetComponent<UIWidget>().height = height;
					textureObj.width = width;
					textureObj.height = height;

					//シェーダー関連

					if( ATexture != null ){
						textureObj.material = new Material( Shader.Find("Unlit/Transparent Colored") );
						textureObj.material.SetTexture("_MainTex",RGTexture);
						textureObj.material.SetTexture("_AlphaTex",ATexture);
					}
					else{
						textureObj.material = new Material(Shader.Find("Unlit/NGUI Default Transparent Colored"));
						textureObj.material.mainTexture = RGTexture;
					}

					loadQueDic.Remove(uniqueString);
					isLoadComplete = true;

					if (loadEndCallback != null)
						//アクションを実行
					{//アクションに渡す処理。
						loadEndCallback(uniqueString,width,height);
					}
				}, format, idString);//取得主処理

				if (!isLoadComplete)
				{
					loadQueDic.Add(uniqueString, co);
				}
				return uniqueString;
			}
			
			
			public string LoadTextureFromAssetBundle(MeshRenderer renderer, Point size, Action<string> loadEndCallback, Valdezo.Utility.Format format, params string[] idString) {
				string uniqueString = UniqueId.GenerateUniqueString ();
				bool isLoadComplete = false;
				
				// Only the material changes on a MeshRenderer; the CSV width and height are
				// ignored, and each load assigns a newly created material.
				Coroutine co = Singleton<TextureCacher>.Instance.GetAssetBundle( (RGTexture, ATexture, width, height) => {//取得主処理
					
					//シェーダー関連
					
					if( ATexture != null ) {
						renderer.material = new Material( Shader.Find("Unlit/Transparent Colored") );
						renderer.material.SetTexture("_MainTex",RGTexture);
						renderer.material.SetTexture("_AlphaTex",ATexture);
					} else {
						//オブジェクトのシェーダーがデフォルトのシェーダー以外は、NGUIで確実に壊れます。必ずNGUIのシェーダーに変更してください。
						renderer.material = new Material(Shader.Find("Unlit/NGUI Default Transparent Colored"));
						renderer.material.mainTexture = RGTexture;
					}
					
					loadQueDic.Remove(uniqueString);
					isLoadComplete = true;
					
					if (loadEndCallback != null)
						//アクションを実行
					{//アクションに渡す処理。
						loadEndCallback(uniqueString);
					}
				}, format, idString);//取得主処理
				
				if (!isLoadComplete) {
					loadQueDic.Add(uniqueString, co);
				}
				return uniqueString;
			}

			//ここから----------------------------------------------------------

			public string LoadTexture(UITexture textureObj, Valdezo.Utility.Format format, string idString, Action<string> loadEndCallback = null, Action loadFailedCallback = null)
			{
				// The short overloads wrap the single id in an array and pass Point.zero, so no
				// resize is requested.
				return LoadTexture(textureObj, Point.zero, loadEndCallback, loadFailedCallback, format, null, new string[] { idString });
			}

			public string LoadTexture(UITexture textureObj, Valdezo.Utility.Format format, string idString, TextureCacherLoadOption loadOption, Action<string> loadEndCallback = null, Action loadFailedCallback = null)
			{
				return LoadTexture(textureObj, Point.zero, loadEndCallback, loadFailedCallback, format, loadOption, new string[] { idString });
			}
			
			public string LoadTexture(UITexture textureObj, Valdezo.Utility.Format format, string id1String, string id2String, Action<string> loadEndCallback = null, Action loadFailedCallback = null)
			{
				// Forwards to the option overload below with a null option, which becomes
				// LOAD_OPTION_DEFAULT only on the download path.
				return LoadTexture(textureObj, format, id1String, id2String, null, loadEndCallback, loadFailedCallback);
			}

			public string LoadTexture(UITexture textureObj, Valdezo.Utility.Format format, string id1String, string id2String, TextureCacherLoadOption loadOption, Action<string> loadEndCallback = null, Action loadFailedCallback = null)
			{
				return LoadTexture(textureObj, Point.zero, loadEndCallback, loadFailedCallback, format, loadOption, new string[] { id1String, id2String });
			}

			//ここから----------------------------------------------------------

			public string LoadTextureExt( UITexture textureObj,Valdezo.Utility.Format format,string idString,Action<string,int,int> loadEndCallback = null, Action loadFailedCallback = null )
			{
				// Resolves to the Action<string, int, int> overload, so only Background and
				// GirlsCutin load and any other format returns null.
				return LoadTexture(textureObj, Point.zero, loadEndCallback, loadFailedCallback, format, null, new string[] { idString });
			}

			public string LoadTextureExt(UITexture textureObj, Valdezo.Utility.Format format, string idString, TextureCacherLoadOption loadOption, Action<string,int,int> loadEndCallback = null, Action loadFailedCallback = null)
			{
				return LoadTexture(textureObj, Point.zero, loadEndCallback, loadFailedCallback, format, loadOption, new string[] { idString });
			}
			//ここまで----------------------------------------------------------

			[Obsolete("Untested.")]
			public string LoadTextureCache(UITexture textureObj, Action<string> loadEndCallback, Action loadFailedCallback, Valdezo.Utility.Format format, params string[] idString)
			{
				if (textureObj == null)
				{
					Valdezo.Debug.Log.Error("textureObj is null!");
					return string.Empty;
				}
				if (idString == null || idString.Length <= 0)
				{
					Valdezo.Debug.Log.Debug("idString is empty!");
					return string.Empty;
				}

				// キーはidString群の結合
				string consolidatedOfIdStringArray = string.Empty;
				// Each id is prefixed with an underscore and appended, e.g. { "12", "3" } becomes
				// "_12_3".
				foreach (string param in idString)
				{
					// 1ストリングにする
					consolidatedOfIdStringArray = consolidatedOfIdStringArray + "_" + param;
				}

				// もし存在しない場合は通信を行いキャッシュに格納する
				// そうでない場合はキャッシュの値を return する（もちろん通信を行わない）
				if (!loadDataDictinary.ContainsKey(consolidatedOfIdStringArray))
				{
					// Bytes are stored only after a successful download, so requests made while
					// one is still in flight start downloads of their own.
					string uniqueString = UniqueId.GenerateUniqueString();
					bool isLoadComplete = false;
					Coroutine co = AssetDownloadManager.Instance.GetImageFile((data) =>
					{
						// Stored before decoding, so a later call with the same ids takes the
						// cached branch.
						loadDataDictinary[consolidatedOfIdStringArray] = data;

						// 初期生成の場合の処理
						if (textureObj.mainTexture == null)
						{
							textureObj.mainTexture = new Texture2D(0, 0, TextureFormat.ARGB32, false);
						}
						Texture2D tex = textureObj.mainTexture as Texture2D;

						tex.LoadImage(data);
						loadQueDic.Remove(uniqueString);
						isLoadComplete = true;

						if (loadEndCallback != null)
						{
							loadEndCallback(uniqueString);
						}

					}, () =>
					{
						if (loadFailedCallback != null)
						{
							loadFailedCallback();
						}
					}, format, idString);

					if (!isLoadComplete)
					{
						loadQueDic.Add(uniqueString, co);
					}
					return uniqueString;
				}
				else
				{
					// 読み込み済みの場合

					if (textureObj.mainTexture == null)
					{
						// 初期生成の場合の処理
						textureObj.mainTexture = new Texture2D(0, 0, TextureFormat.ARGB32, false);
					}

					// 格納データをロードしておく
					Texture2D tex = textureObj.mainTexture as Texture2D;
					// The cached branch decodes synchronously, registers nothing in loadQueDic and
					// passes an empty id to loadEndCallback, so StopLoad has nothing to cancel.
					tex.LoadImage(loadDataDictinary[consolidatedOfIdStringArray]);

					if (loadEndCallback != null)
					{
						// 終了コールバックを適切に一回だけ叩く
						loadEndCallback(string.Empty);
					}

					// コールバックを呼べない問題を解決するためにnullを返さないでおく
					return string.Empty;
				} // ifelse の終わり
			}

			[Obsolete("will be delete.")]
			public void Load(Valdezo.Utility.Format format, string idString, Action<string, Texture2D> loadedAction)
			{
				// The id itself serves as the loadQueDic key rather than a generated id; only null
				// or empty ids are rejected.
				if (idString == null || idString.Equals(string.Empty))
				{
					Valdezo.Debug.Log.Debug("idString is empty!");
					return;
				}

				// idがディクショナリ内のキーとして存在しない場合のみ通信を行う
				if (!loadQueDic.ContainsKey(idString))
				{
					// A repeat request while the first is pending does nothing, so only the first
					// caller's loadedAction receives the texture.
					bool isLoadComplete = false;
					// Coroutin で通信を行い ディクショナリに値をセットする
					Coroutine co = AssetDownloadManager.Instance.GetImageFile((data) =>
					{
						// Each success creates a new Texture2D and hands it to loadedAction
						// without storing it, then asks Unity to unload unused assets.
						Texture2D tex = new Texture2D(0, 0);
						tex.LoadImage(data);
						if (loadedAction != null)
						{
							loadedAction(idString, tex);
						}

						//Remove Que
						loadQueDic.Remove(idString);
						isLoadComplete = true;

						Resources.UnloadUnusedAssets();

					}, () =>
					{
						// On failure the key is removed so a later call can request the image
						// again; loadedAction is not called.
						loadQueDic.Remove(idString);
						isLoadComplete = true;
					}, format, idString);

					if (!isLoadComplete)
					{
						// 同じ通信をしないためにキーと対応した Coroutine をディクショナリで持っておく
						loadQueDic.Add(idString, co);
					}
				}
			}

			[Obsolete("Cache System is Deprecated")]
			// LoadedTextureDictinary にテクスチャをキャッシュするバージョン
			// Clear() は実質本処理のキャッシュをクリアする目的しか持っていない
			public void LoadCache(Valdezo.Utility.Format format, string idString, Action<string, Texture2D> loadedAction)
			{
				// A null placeholder is stored before the request, so a repeat call during the
				// load takes the else branch and receives a null texture. On failure the
				// placeholder is removed, so the next call downloads again.
				if (!loadTextureDictinary.ContainsKey(idString))
				{
					// ディクショナリにセット
					loadTextureDictinary.Add(idString, null);

					bool isLoadComplete = false;
					Coroutine co = AssetDownloadManager.Instance.GetImageFile((data) =>
					{
						Texture2D tex = new Texture2D(0, 0);
						tex.LoadImage(data);
						// Replaces the placeholder with the decoded texture; nothing in this class
						// removes a successful entry afterwards.
						loadTextureDictinary[idString] = tex;
						if (loadedAction != null)
						{
							loadedAction(idString, tex);
						}

						//Remove Que
						loadQueDic.Remove(idString);
						isLoadComplete = true;
					}, () =>
					{
						loadTextureDictinary.Remove(idString);
						loadQueDic.Remove(idString);
						isLoadComplete = true;
					}, format, idString);

					if (!isLoadComplete)
					{
						loadQueDic.Add(idString, co);
					}
				}
				else
				{
					// 読み込み済みの場合
					if (loadedAction != null)
					{
						// リトライの判定は loadedTextureDictinaryの値でいける。
						loadedAction(idString, loadTextureDictinary[idString]);
					}
				}
			}
		}

		/// <summary>
		/// A single shared instance serves every download that passes no option.
		/// </summary>
		private static readonly TextureCacherLoadOption LOAD_OPTION_DEFAULT = new TextureCacherLoadOption();

		// キーStringの辞書
		private static Dictionary<string, ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader> activeBaseAssetBundleLoaderDic_ = new Dictionary<string, ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader>();

		/// <summary>
		/// Starts LoadObject on this MonoBehaviour and returns its Coroutine, which the containers
		/// store so they can stop it later through StopCoroutine on the singleton.
		/// </summary>
		public Coroutine GetAssetBundle(Action<Texture2D, Texture2D, int, int> success, Valdezo.Utility.Format type, params string[] ids)
		{
			return StartCoroutine(LoadObject(success, type, ids));
		}

		// テクスチャのパスをキーにして AssetBundleローダーを辞書で保持する
		public IEnumerator LoadObject(Action<Texture2D, Texture2D, int, int> success, Valdezo.Utility.Format type, params string[] ids)
		{
			// The path from FileUtility.GetImage, extension included, is the key in the active
			// loader dictionary. The bundle URL part removes every ".jpg" and ".png" and adds the
			// NewImage/ prefix, e.g. bg/001.png is keyed as bg/001.png and loaded as
			// NewImage/bg/001.
			string file = FileUtility.GetImage(type, ids);
			string pathPart = file;

			// AssetBundleのロード
			file = file.Replace(".jpg", string.Empty);
			file = file.Replace(".png", string.Empty);
			file = "NewImage/" + file;

			ModelAssetBundleLoader.BaseAssetBundleStruct tempAssetBundleStruct = new ModelAssetBundleLoader.BaseAssetBundleStruct();
			tempAssetBundleStruct.urlPart_ = file;

			//assetBundleLoaderを取得
			Dictionary<string, ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader> baseAssetBundleLoaderDic = activeBaseAssetBundleLoaderDic_;

			ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader tempLoader = null;

			// 既存にキーがない場合ロードを行う
			if (!baseAssetBundleLoaderDic.ContainsKey(pathPart))
			{
				// フリーのローダーがあればそれを使う
				if (freeBaseAssetBundleLoaderList_.Count > 0)
				{
					// The last free loader is taken, so removing it from the list doesn't shift
					// the other elements. When the pool is empty a new loader is made and given
					// errorAction_'s current value instead of a handler that reads the field
					// later.
					int lastIndex = freeBaseAssetBundleLoaderList_.Count - 1;
					tempLoader = freeBaseAssetBundleLoaderList_[lastIndex];
					freeBaseAssetBundleLoaderList_.RemoveAt(lastIndex);
				}
				else
				{
					tempLoader = new ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader(errorAction_);
				}

				// The loader is added to the dictionary before loading starts, so a request for
				// the same path finds it and waits for it.
				//辞書に追加
				baseAssetBundleLoaderDic.Add(pathPart, tempLoader);

				// Only the request that registered the loader starts its load; later requests for
				// the same path take the else branch and reach the wait loop below.
				yield return StartCoroutine(tempLoader.LoadAssetBundle(tempAssetBundleStruct, false));
			}
			else
			{
				tempLoader = baseAssetBundleLoaderDic[pathPart];
			}

			//ベースアセットバンドルのロード終了待ち
			while (!tempLoader.isBaseReady_)
			{
				// Polls once per frame, which lets a request that reused an existing loader wait
				// until that loader's base bundle is ready.
				yield return null;
			}

			//エラーが発生した場合、読み込みを途中で辞める
			if (tempLoader.loadError_ != AssetBundleLoadError.NONE)
			{
				// The failed loader is dropped, not reset for reuse, so a request still waiting on it
				// sees the error too.
				if (baseAssetBundleLoaderDic.ContainsKey(pathPart) && baseAssetBundleLoaderDic[pathPart] == tempLoader)
				{
					tempLoader.UnloadAssetBundleContiner();
					baseAssetBundleLoaderDic.Remove(pathPart);
				}
				yield break;
			}

			//以下、含まれているアセットを振り分ける
			{
				Texture2D textureRGB = null;
				Texture2D textureA = null;
				List<string[]> csv = null;
				// Assets are sorted in the order LoadAllAssets returns them: the first Texture2D
				// is the colour texture, the second is the alpha texture, and any further textures
				// are ignored.
				UnityEngine.Object[] objects = tempLoader.assetBundleContainer_.AssetBundle.LoadAllAssets();

				foreach (UnityEngine.Object obj in objects)
				{
					// 該当 Assetが Texture1枚目
					if (textureRGB == null)
					{
						textureRGB = obj as Texture2D;
						if (textureRGB != null)
						{
							continue;
						}
					}
					// 該当 Assetが Texture2枚目
					if (textureA == null)
					{
						textureA = obj as Texture2D;
						if (textureA != null)
						{
							continue;
						}
					}
					// 該当 Assetが TextAsset
					TextAsset text = obj as TextAsset;
					if (text != null && text.text.Length > 0)
					{
						// If several non-empty TextAssets are present, the last one wins. Row 0
						// must hold width then height as integers, because int.Parse in the
						// success call throws otherwise.
						csv = CsvUtility.CsvToList(text.text);
					}
				}

				// コールバック呼び出し（幅・高さはcsvから取得）
				success(textureRGB , textureA ,int.Parse(csv[0][0]),int.Parse(csv[0][1]));
			}
		}
	}
}
