/*
 * Loads gacha camera rigs from asset bundles and prepares them to drive one target camera.
 * LoadGachaCameraObject first loads a shared animator controller and its base clip. It then loads
 * a separate taiki rig set. Last, for each information entry, it loads three variants into slots 0
 * to 2 (a '_low' suffix, no suffix, a '_high' suffix), each through its own loader. Each variant
 * is instantiated, given an override controller that swaps the base clip for its bundle's clip,
 * and bound to targetCamera_ through a MayaCameraConverter, with results kept in parallel lists
 * indexed [entry][slot]. Initialize must run first because it creates the shared loaders, and
 * OnDestoryMonobehaviour destroys the instances and unloads the bundles.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using Valdezo.Utility;
using Valdezo.Debug;

namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader
{
	public class OutGameCameraLoader : AbstructAssetBundleLoaderBehavior
	{
		/// <summary>
		/// Single loader reused for all three taiki variant loads; it is created in Initialize.
		/// </summary>
		private BaseAssetBundleLoader taikiCameraLoader_;

		/// <summary>
		/// Loads the bundle named by commonControllerAssetName_; it is created in Initialize.
		/// </summary>
		private BaseAssetBundleLoader commonControllerLoader_;

		/// <summary>
		/// One three-loader array per information entry, indexed [entry][slot] like the loaded
		/// lists below; it is rebuilt on each LoadGachaCameraObject call.
		/// </summary>
		public List<BaseAssetBundleLoader[]> assetBundleLoaderList_ = new List<BaseAssetBundleLoader[]>();

		/// <summary>
		/// Instantiated camera objects, indexed [entry][slot]; a slot stays null when its bundle or
		/// object failed to load.
		/// </summary>
		public List<GameObject[]> loadedGameObjectArrayList_ = new List<GameObject[]>();

		public List<Animator[]> loadedAnimatorArrayList_ = new List<Animator[]>();

		public List<MayaCameraConverter[]> loadedMayaCameraConverterArrayList_ = new List<MayaCameraConverter[]>();

		public List<AnimatorOverrideController[]> overrideControllerArrayList_ = new List<AnimatorOverrideController[]>();

		public Camera targetCamera_ { get; set; }

		/// <summary>
		/// The taiki lists each hold a single three-slot array at index 0, filled by
		/// LoadTaikiCameraController.
		/// </summary>
		public List<GameObject[]> taikiPartObjectArrayList_ { get; private set; }

		public List<Animator[]> taikiAnimatorArrayList_ { get; private set; }

		public List<MayaCameraConverter[]> taikiMayaCameraConverterArrayList_ { get; private set; }

		public List<RuntimeAnimatorController[]> taikiControllerArrayList_ { get; private set; }

		public RuntimeAnimatorController gachaCommonAnimatorController_ { get; private set; }

		public AnimationClip gachaCommonAnimationClip_ { get; private set; }

		/// <summary>
		/// Used as the URL part of the common bundle; the controller and clip are then looked up
		/// inside it by their own fixed names.
		/// </summary>
		private string commonControllerAssetName_ = "Camera/OutGame/Gacha/Gacha_Camera_Controller";

		public override void Initialize(Action<string, AssetBundleLoadError> errorAction, List<LoadResourceType> loadResourceTypeList = null)
		{
			// Tears down everything from a previous load, including instantiated objects and
			// bundles, before the loaders are recreated.
			OnDestoryMonobehaviour();

			if (commonControllerLoader_ != null)
			{
				commonControllerLoader_.UnloadAssetBundleContiner();
				commonControllerLoader_ = null;
			}

			if (taikiCameraLoader_ != null)
			{
				taikiCameraLoader_.UnloadAssetBundleContiner();
				taikiCameraLoader_ = null;
			}

			base.Initialize(errorAction, loadResourceTypeList);

			taikiCameraLoader_ = new BaseAssetBundleLoader(errorAction);
			commonControllerLoader_ = new BaseAssetBundleLoader(errorAction);

			// Only logs; loading still proceeds and passes this camera to every
			// MayaCameraConverter.Initialize.
			if (targetCamera_ == null)
			{
				Log.Error("targetCamera_ is NULL. you have to Set Camera");
			}

			this.DestoryAssetBundleLoader();
		}


		/// <summary>
		/// Replaces any per-entry loaders with infomationCount arrays of three freshly initialized
		/// loaders; for example, 2 entries give 6 loaders.
		/// </summary>
		private void InitializeAssetBundleLoader(int infomationCount)
		{
			this.DestoryAssetBundleLoader();

			for (int i = 0; i < infomationCount; i++)
			{
				this.assetBundleLoaderList_.Add(new BaseAssetBundleLoader[3]);

				for (int j = 0; j < 3; j++)
				{
					this.assetBundleLoaderList_[i][j] = new BaseAssetBundleLoader(this.errorAction_);
					this.assetBundleLoaderList_[i][j].Initialize();
				}
			}
		}

		/// <summary>
		/// Appends rather than replaces, so the loaded lists must be empty beforehand or indices
		/// 0..count-1 would address the older arrays.
		/// </summary>
		private void InitializeArrayLists(int infomationCount)
		{
			for (int i = 0; i < infomationCount; i++)
			{
				this.loadedGameObjectArrayList_.Add(new GameObject[3]);
				this.loadedAnimatorArrayList_.Add(new Animator[3]);
				this.loadedMayaCameraConverterArrayList_.Add(new MayaCameraConverter[3]);

				this.overrideControllerArrayList_.Add(new AnimatorOverrideController[3]);
			}
		}

		/// <summary>
		/// Unloads every per-entry bundle, nulls each slot and empties the list.
		/// </summary>
		private void DestoryAssetBundleLoader()
		{
			int assetCount = this.assetBundleLoaderList_.Count;
			for (int i = 0; i < assetCount; i++)
			{
				int innerCount = this.assetBundleLoaderList_[i].Length;
				for (int j = 0; j < innerCount; j++)
				{
					this.assetBundleLoaderList_[i][j].UnloadAssetBundleContiner();
					this.assetBundleLoaderList_[i][j] = null;
				}
			}

			this.assetBundleLoaderList_.Clear();
		}

		/// <summary>
		/// The taiki part list is cleared rather than nulled, so its Count drops to 0 and
		/// LoadTaikiCameraController loads again. The common clip is nulled, which does the same
		/// for LoadCommonController.
		/// </summary>
		public override void OnDestoryMonobehaviour()
		{
			base.OnDestoryMonobehaviour();

			{
				this.DestoryAssetBundleLoader();

				if (this.loadedGameObjectArrayList_ != null)
				{
					int length = this.loadedGameObjectArrayList_.Count;
					for (int i = 0; i < length; i++)
					{
						int arrayLength = this.loadedGameObjectArrayList_[i].Length;
						for (int j = 0; j < arrayLength; j++)
						{
							if (this.loadedGameObjectArrayList_[i][j] != null)
							{
								// Destroying a GameObject also removes its Animator,
								// MayaCameraConverter and other components, so the component lists
								// below are only cleared.
								Destroy(this.loadedGameObjectArrayList_[i][j]);
								this.loadedGameObjectArrayList_[i][j] = null;
							}
						}
					}

					this.loadedGameObjectArrayList_.Clear();
				}
			}

			{
				if (this.taikiPartObjectArrayList_ != null)
				{
					int length = this.taikiPartObjectArrayList_.Count;
					for (int i = 0; i < length; i++)
					{
						int arrayLength = this.taikiPartObjectArrayList_[i].Length;
						for (int j = 0; j < arrayLength; j++)
						{
							if (this.taikiPartObjectArrayList_[i][j] != null)
							{
								Destroy(this.taikiPartObjectArrayList_[i][j]);
								this.taikiPartObjectArrayList_[i][j] = null;
							}
						}
					}

					this.taikiPartObjectArrayList_.Clear();
				}
			}

			if (this.loadedAnimatorArrayList_ != null)
			{
				this.loadedAnimatorArrayList_.Clear();
			}

			if (this.loadedMayaCameraConverterArrayList_ != null)
			{
				this.loadedMayaCameraConverterArrayList_.Clear();
			}

			if (this.overrideControllerArrayList_ != null)
			{
				this.overrideControllerArrayList_.Clear();
			}

			this.gachaCommonAnimationClip_ = null;
			this.gachaCommonAnimatorController_ = null;

			// The references stay, so Initialize finds these loaders and unloads them again before
			// replacing them.
			if (this.taikiCameraLoader_ != null)
			{
				taikiCameraLoader_.UnloadAssetBundleContiner();
			}

			if (this.commonControllerLoader_ != null)
			{
				commonControllerLoader_.UnloadAssetBundleContiner();
			}
		}

		/// <summary>
		/// Steps run strictly in sequence: the common controller and clip must exist before any
		/// variant builds its override controller from gachaCommonAnimatorController_ and
		/// gachaCommonAnimationClip_.
		/// </summary>
		public IEnumerator LoadGachaCameraObject(List<OutGameCameraInfomation> loadInfoList, OutGameCameraInfomation taikiInfo)
		{
			yield return this.StartCoroutine(this.LoadCommonController());

			yield return this.StartCoroutine(this.LoadTaikiCameraController(taikiInfo));

			// Per-entry loaders and result arrays are sized from the list here, after the shared
			// loads have finished.
			this.InitializeAssetBundleLoader(loadInfoList.Count);
			this.InitializeArrayLists(loadInfoList.Count);

			int count = loadInfoList.Count;

			for (int i = 0; i < count; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					var outGameCameraInfo = loadInfoList[i];

					// Slot 2 appends '_high' and slot 0 appends '_low' to both the object name and
					// the URL part; slot 1 appends nothing.
					if (j == 2)
					{
						outGameCameraInfo.gameObjectAssetName_ += "_high";
						outGameCameraInfo.urlAssetName_ += "_high";
					}
					else if (j == 0)
					{
						outGameCameraInfo.gameObjectAssetName_ += "_low";
						outGameCameraInfo.urlAssetName_ += "_low";
					}


					// Variants load one after another; a failure in one slot leaves that slot null
					// and the loop moves on to the next.
					yield return this.StartCoroutine(LoadAndSetCameraObject(outGameCameraInfo, i, j));
				}
			}
		}

		/// <summary>
		/// Loads the bundle with this slot's own loader and, on success, passes the found assets to
		/// SetCameraObjectSettings. A load error ends quietly here, while an object that cannot be
		/// found is logged.
		/// </summary>
		private IEnumerator LoadAndSetCameraObject(OutGameCameraInfomation infoObject, int listIndex, int arrayIndex)
		{
			BaseAssetBundleStruct tempBundleStruct = new BaseAssetBundleStruct();
			tempBundleStruct.urlPart_ = infoObject.urlAssetName_;

			yield return this.StartCoroutine(this.assetBundleLoaderList_[listIndex][arrayIndex].LoadAssetBundle(tempBundleStruct, false));

			if (assetBundleLoaderList_[listIndex][arrayIndex].loadError_ != AssetBundleLoadError.None)
			{
				yield break;
			}

			GameObject cameraObj = assetBundleLoaderList_[listIndex][arrayIndex].assetBundleContainer_.GetAsset<GameObject>(infoObject.gameObjectAssetName_);
			// The avatar is looked up as the object name plus 'Avatar'; for example, 'CamA_low'
			// gives 'CamA_lowAvatar'.
			UnityEngine.Avatar gachaCameraObjAvatar = assetBundleLoaderList_[listIndex][arrayIndex].assetBundleContainer_.GetAsset<UnityEngine.Avatar>(infoObject.gameObjectAssetName_ + "Avatar");

			AnimationClip targetAnimationClip = null;

			// The scan fills whatever the direct lookups missed: the first AnimationClip in the
			// bundle (never looked up by name), the first Avatar, and a GameObject whose name
			// matches exactly.
			var loadObjects = assetBundleLoaderList_[listIndex][arrayIndex].assetBundleContainer_.AssetBundle.LoadAllAssets();
			foreach (var loadObject in loadObjects)
			{
				if (targetAnimationClip == null)
				{
					targetAnimationClip = loadObject as AnimationClip;
				}

				if (gachaCameraObjAvatar == null)
				{
					gachaCameraObjAvatar = loadObject as UnityEngine.Avatar;
				}


				if (cameraObj == null)
				{
					GameObject temp = loadObject as GameObject;
					if (temp != null && infoObject.gameObjectAssetName_ == temp.name)
					{
						cameraObj = temp;
					}
				}
			}

			// 読み込んだカメラがNGだった
			if (cameraObj == null)
			{
				Log.Error("CameraObjectNull: " + infoObject.gameObjectAssetName_);
				yield break;
			}

			SetCameraObjectSettings(cameraObj, targetAnimationClip, gachaCameraObjAvatar, listIndex, arrayIndex);
		}


		/// <summary>
		/// カメラオブジェクトにスクリプト等のセットを行う
		/// </summary>
		private void SetCameraObjectSettings(GameObject cameraObj, AnimationClip targetAnimationClip, UnityEngine.Avatar gachaCameraObjAvatar, int listIndex, int arrayIndex)
		{
			// Overrides only the shared base clip, so every variant reuses the common controller's
			// states and differs only in the clip taken from its bundle.
			AnimatorOverrideController tempOverrideController = new AnimatorOverrideController();
			AnimationClipPair[] clips =
			{
				new AnimationClipPair()
			};
			tempOverrideController.runtimeAnimatorController = this.gachaCommonAnimatorController_;
			clips[0].originalClip = this.gachaCommonAnimationClip_;
			clips[0].overrideClip = targetAnimationClip;

			tempOverrideController.clips = clips;
			// The name comes from the clip, so a clip must have been found; the scan in
			// LoadAndSetCameraObject is its only source.
			tempOverrideController.name = targetAnimationClip.name;

			// The bundle asset itself is left as loaded; only the instance is configured and
			// stored.
			GameObject tempObj = GameObject.Instantiate(cameraObj);

			// No Animator is added here, so the prefab must already carry one.
			Animator tempAnimator = tempObj.GetComponent<Animator>();

			// setMayaCameraConverer, そのための設定
			MayaCameraConverter mayaCameraConverer = tempObj.GetComponent<MayaCameraConverter>();
			if (mayaCameraConverer == null)
			{
				mayaCameraConverer = tempObj.AddComponent<MayaCameraConverter>();
			}
			// Binds the converter to targetCamera_, which must be set before loading.
			mayaCameraConverer.Initialize(this.targetCamera_);
			this.loadedMayaCameraConverterArrayList_[listIndex][arrayIndex] = mayaCameraConverer;

			tempAnimator.avatar = gachaCameraObjAvatar;
			tempAnimator.runtimeAnimatorController = tempOverrideController;

			this.loadedGameObjectArrayList_[listIndex][arrayIndex] = tempObj;
			this.loadedAnimatorArrayList_[listIndex][arrayIndex] = tempAnimator;
			this.overrideControllerArrayList_[listIndex][arrayIndex] = tempOverrideController;
		}

		/// <summary>
		/// Skips the load when the loader is ready and the clip is already held;
		/// OnDestoryMonobehaviour nulls the clip, which forces a reload after teardown.
		/// </summary>
		private IEnumerator LoadCommonController()
		{
			if (this.commonControllerLoader_ != null && this.commonControllerLoader_.isBaseReady_ && this.gachaCommonAnimationClip_ != null)
			{
				yield break;
			}

			BaseAssetBundleStruct tempBundleStruct = new BaseAssetBundleStruct();
			tempBundleStruct.urlPart_ = this.commonControllerAssetName_;
			yield return this.StartCoroutine(this.commonControllerLoader_.LoadAssetBundle(tempBundleStruct, false));


			if (this.commonControllerLoader_.loadError_ != AssetBundleLoadError.None)
			{
				Log.Error("gachaCamera CommonController LoadError");
				yield break;
			}

			// Both assets are looked up by fixed names; a missing one is only logged, which leaves
			// later override controllers without a base controller or clip.
			this.gachaCommonAnimatorController_ = this.commonControllerLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>("Gacha_Camera_Controller");
			if (this.gachaCommonAnimatorController_ == null)
			{
				Log.Error("gachaCommonAnimatorController_ is null");
			}

			this.gachaCommonAnimationClip_ = this.commonControllerLoader_.assetBundleContainer_.GetAsset<AnimationClip>("CommonGachaMotion");
			if (this.gachaCommonAnimationClip_ == null)
			{
				Log.Error("gachaCommonAnimationClip_ is null");
			}
		}


		/// <summary>
		/// Builds the single taiki rig set in slots 0 to 2 with one shared loader, using the same
		/// suffix rule as LoadGachaCameraObject.
		/// </summary>
		private IEnumerator LoadTaikiCameraController(OutGameCameraInfomation taikiInfo)
		{
			// Skips when both lists are non-empty. The lists receive their array before loading
			// starts, so even a failed or partial load counts as loaded until
			// OnDestoryMonobehaviour clears the part list.
			if (this.taikiControllerArrayList_ != null && this.taikiControllerArrayList_.Count > 0
				&& this.taikiPartObjectArrayList_ != null && this.taikiPartObjectArrayList_.Count > 0)
			{
				yield break;
			}


			this.taikiPartObjectArrayList_ = new List<GameObject[]>();
			this.taikiPartObjectArrayList_.Add(new GameObject[3]);

			this.taikiControllerArrayList_ = new List<RuntimeAnimatorController[]>();
			this.taikiControllerArrayList_.Add(new RuntimeAnimatorController[3]);

			this.taikiMayaCameraConverterArrayList_ = new List<MayaCameraConverter[]>();
			this.taikiMayaCameraConverterArrayList_.Add(new MayaCameraConverter[3]);

			this.taikiAnimatorArrayList_ = new List<Animator[]>();
			this.taikiAnimatorArrayList_.Add(new Animator[3]);

			for (int i = 0; i < 3; i++)
			{
				var outGameCameraInfo = taikiInfo;

				if (i == 2)
				{
					outGameCameraInfo.gameObjectAssetName_ += "_high";
					outGameCameraInfo.urlAssetName_ += "_high";
				}
				else if (i == 0)
				{
					outGameCameraInfo.gameObjectAssetName_ += "_low";
					outGameCameraInfo.urlAssetName_ += "_low";
				}


				BaseAssetBundleStruct tempBundleStruct = new BaseAssetBundleStruct();
				tempBundleStruct.urlPart_ = outGameCameraInfo.urlAssetName_;
				yield return this.StartCoroutine(this.taikiCameraLoader_.LoadAssetBundle(tempBundleStruct, false));

				// A load error abandons the remaining slots, whereas a missing object below skips
				// only its own slot.
				if (this.taikiCameraLoader_.loadError_ != AssetBundleLoadError.None)
				{
					Log.Error("gachaCamera Taiki LoadError");
					yield break;
				}

				// The controller name takes no suffix, so all three variants look up the same
				// name, each in its own bundle.
				var controller = this.taikiCameraLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>(outGameCameraInfo.controllerAssetName_);
				this.taikiControllerArrayList_[0][i] = controller;



				var tempObj = this.taikiCameraLoader_.assetBundleContainer_.GetAsset<UnityEngine.GameObject>(outGameCameraInfo.gameObjectAssetName_);

				// オブジェクトを直接取得できない？
				if (tempObj == null)
				{
					// The fallback scan takes the first GameObject whose name matches exactly.
					var loadObjects = this.taikiCameraLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
					int length = loadObjects.Length;
					for (int j = 0; j < length; j++)
					{
						GameObject temp = loadObjects[j] as GameObject;
						if (temp != null && temp.name == outGameCameraInfo.gameObjectAssetName_)
						{
							tempObj = temp;
							break;
						}
					}
				}

				if (tempObj == null)
				{
					Log.Error("CameraObjectNull: " + outGameCameraInfo.gameObjectAssetName_);
					continue;
				}

				this.taikiPartObjectArrayList_[0][i] = GameObject.Instantiate(tempObj);

				var animator = this.taikiPartObjectArrayList_[0][i].GetComponent<Animator>();
				// Unlike the gacha variants, taiki instances get an Animator added when one is
				// missing.
				if (animator == null)
				{
					animator = this.taikiPartObjectArrayList_[0][i].AddComponent<Animator>();
				}
				this.taikiAnimatorArrayList_[0][i] = animator;

				animator.runtimeAnimatorController = controller;

				var mayaCameraConverer = this.taikiPartObjectArrayList_[0][i].GetComponent<MayaCameraConverter>();
				if (mayaCameraConverer == null)
				{
					mayaCameraConverer = this.taikiPartObjectArrayList_[0][i].AddComponent<MayaCameraConverter>();
				}
				mayaCameraConverer.Initialize(targetCamera_);
				this.taikiMayaCameraConverterArrayList_[0][i] = mayaCameraConverer;

			}
		}
	}
}
