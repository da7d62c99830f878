/*
 * Loads the costume skill facial animator controllers for the left and right player costumes, then
 * clones a head object and drives the clone with the right-hand controller. LoadCostumeSkillFacial
 * runs as a coroutine. It waits for the costume skill info table to load and maps each costume id
 * to a name part. It then loads a bundle at the path from GetAssetString and takes the controller
 * out under the matching asset name. CopyHeadObject must run after that load so the clone receives
 * the loaded controller, and the remaining methods act on that clone.
 */
using UnityEngine;
using System.Collections;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using System.Collections.Generic;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter;
using Valdezo.Utility;
using Valdezo.Debug;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader
{
	public class CostumeSkillFacialLoader : AbstructAssetBundleLoaderBehavior
	{
		//======================================================================
		// 固有コスチュームスキル関連
		//======================================================================
			//手・目のアニメーターコントローラー
			public RuntimeAnimatorController resultFacialControllerRight_ { get; private set; }
			//目・口のアニメーターコントローラー
			public RuntimeAnimatorController resultFacialControllerLeft_ { get; private set; }
			//アセットから生成された頭オブジェクト
			public GameObject costumeSkillFacialObject_ { get; private set; }
			//MODEL_00でのみ使用されるMODEL_00オブジェクト
			public Transform mode00Transform_ { get; private set; }
			//AnimatorA
			public Animator facialObjectFacialAnimator_ { get; private set; }
			//HeadObjectからステージオブジェクトへの参照
			private DanceStageObject faceObjectDanceStageObject_; 
			//HeadObjectからClip名をMasterと同期させるムーバーへの参照
			public HeadCharacterModelInfoSetter headModelInfoSetter_ { get; private set; } 

			//Head全体のRendererList
			private Renderer[] objectRenders_;

			/// <summary>
			/// Set to false before each info table request and flipped to true by the completion
			/// callback; the load coroutine polls it once per frame, so it keeps waiting for as
			/// long as the callback has not run.
			/// </summary>
			private bool isEndCSVLoad_;

		//----------------------------------------------------------------------
		//HTTPエラー処理ラムダ
		public override void Initialize (System.Action<string, AssetBundleLoadError> errorAction, List<LoadResourceType> loadResourceTypeList = null)
		{
			base.Initialize (errorAction, loadResourceTypeList);
		}

		/// <summary>
		/// This loader owns the clone made by CopyHeadObject, so it destroys it here and drops both
		/// controller references after the base cleanup.
		/// </summary>
		public override void OnDestoryMonobehaviour ()
		{
			base.OnDestoryMonobehaviour ();

			if (costumeSkillFacialObject_ != null) {
				Destroy (costumeSkillFacialObject_);
			}
			resultFacialControllerLeft_ = null;
			resultFacialControllerRight_ = null;
		}

		//固有コスチュームスキル
		public IEnumerator LoadCostumeSkillFacial (
													InGamePrepareData prepareData,InGameInfomationContiner.InGameMusicInfomation inGameInfo,AvatarIdCharacterModelInfomation avatarIdInfomation
												)
		{
			// The left costume is found by player costume id in the player's costume list; when no
			// entry matches, Find returns null and the left side is skipped entirely.
			PlayerCostumeInfo costumeInfoLeft = Valdezo.Data.DataManager.PlayerData.CostumeList.Find (
				x => x.CostumeInfo.PlayerCostumeId == prepareData.LeftPlayerCostumeId_
			);

			// Records that the info table was already requested for the left side, so the right
			// side does not request it a second time.
			bool isLoadCSV = false;
			if (costumeInfoLeft != null) {
				if (isContainLoadReousrce (LoadResourceType.SRCostumeMotionL)) {
					isEndCSVLoad_ = false;
					CostumeSkillAssetBundleInfomationLoader.Instance.LoadCostumeSkillFacialInfomation (
						() => {
							isEndCSVLoad_ = true;
						}
						);
					while (!isEndCSVLoad_) {
						yield return null;
					}
					isLoadCSV = true;
					// A null or empty name part means this costume has no skill facial, so no
					// bundle is loaded and resultFacialControllerLeft_ keeps its earlier value.
					string costumeSkillFacialLeft = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart (costumeInfoLeft.CostumeInfo.CostumeId);

					if (string.IsNullOrEmpty (costumeSkillFacialLeft) == false) {
						string costumeSKillFacialLeft_A = costumeSkillFacialLeft;
						yield return StartCoroutine (loadCostumeSkillFacial (inGameInfo, costumeSKillFacialLeft_A, avatarIdInfomation));

						// A failed left load reports through the error callback and ends the whole
						// coroutine, so the right side is never attempted.
						if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.NoError) {
							Log.Error ("load fail: " + costumeSKillFacialLeft_A);
							if (errorAction_ != null) {
								errorAction_ ("load fail: " + costumeSKillFacialLeft_A, AssetBundleLoadError.Other);
							}
							yield break;
						}
						// The asset inside the bundle is named like the last segment of the path
						// built by GetAssetString, so the same pieces are joined here in the same
						// order.
						string assetName = costumeSKillFacialLeft_A + "_Facial_" + avatarIdInfomation.avatarId_.ToString ("000") + "_" + avatarIdInfomation.avatarAssetName_;
						resultFacialControllerLeft_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController> (assetName);
					}
				}
			}


			PlayerCostumeInfo costumeInfoRight = Valdezo.Data.DataManager.PlayerData.CostumeList.Find (
				x => x.CostumeInfo.PlayerCostumeId == prepareData.RightPlayerCostumeId_
			);

			// The right side also requires CostumeInfo to be non-null before reading the costume
			// id.
			if (costumeInfoRight != null && costumeInfoRight.CostumeInfo != null) {
				// 左のデータ取得しなかったらここで取得する

				if (!isLoadCSV) {
					isEndCSVLoad_ = false;
					CostumeSkillAssetBundleInfomationLoader.Instance.LoadCostumeSkillFacialInfomation (
						() => {
							isEndCSVLoad_ = true;
						}
						);
					while (!isEndCSVLoad_) {
						yield return null;
					}
				}

				string costumeSkillFacialRight = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart (costumeInfoRight.CostumeInfo.CostumeId);

				// Here the resource type check comes after the info table wait, so the table is
				// still requested even when that type is not in the load list.
				if (string.IsNullOrEmpty (costumeSkillFacialRight) == false && isContainLoadReousrce (LoadResourceType.SRCostumeMotionL)) {
					string costumeSKillFacialRight_A = costumeSkillFacialRight;
					yield return StartCoroutine (loadCostumeSkillFacial (inGameInfo, costumeSKillFacialRight_A, avatarIdInfomation));

					if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.NoError) {
						Log.Error ("load fail: " + costumeSKillFacialRight_A);
						if (errorAction_ != null) {
							errorAction_ ("load fail: " + costumeSKillFacialRight_A, AssetBundleLoadError.Other);
						}
						yield break;
					}
					string assetName = costumeSKillFacialRight_A + "_Facial_" + avatarIdInfomation.avatarId_.ToString ("000") + "_" + avatarIdInfomation.avatarAssetName_;
					resultFacialControllerRight_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController> (assetName);
					// A missing right controller is only logged, with no error callback, and the
					// coroutine then finishes normally.
					if (resultFacialControllerRight_ == null) {
						Log.Error ("RightController is NULL");
					}
				}
			}
		}

		/// <summary>
		/// Both sides load through the same baseAssetBundleLoader_, and each caller reads its
		/// loadError_ and container straight after this returns.
		/// </summary>
		private IEnumerator loadCostumeSkillFacial (InGameInfomationContiner.InGameMusicInfomation inGameInfo,string costumeSkillFacialString,AvatarIdCharacterModelInfomation avatarIdInfomation)
		{
			BaseAssetBundleStruct baseStruct = new BaseAssetBundleStruct (); 
			baseStruct.urlPart_ = GetAssetString (inGameInfo, costumeSkillFacialString, avatarIdInfomation);
			yield return StartCoroutine (baseAssetBundleLoader_.LoadAssetBundle (baseStruct, false));
		}

		public void ResetFacialAnimation ()
		{
			// Requires CopyHeadObject to have run first, because facialObjectFacialAnimator_ is
			// assigned only there.
			facialObjectFacialAnimator_.SetTrigger ("Restart");
		}

		/// <summary>
		/// Instantiate makes a separate copy that this loader destroys on teardown; the copy is
		/// expected to carry an Animator on its root, which receives the right-hand controller
		/// loaded earlier.
		/// </summary>
		public void CopyHeadObject (GameObject headObject)
		{
			if (headObject == null) {
				Log.Error ("Copyed headObject is null");
				return;
			}
			costumeSkillFacialObject_ = (GameObject)Instantiate (headObject);
			facialObjectFacialAnimator_ = costumeSkillFacialObject_.GetComponent<Animator> ();

			//固スキ用のヘッドオブジェクトにアニメーターを設定
			facialObjectFacialAnimator_.runtimeAnimatorController = resultFacialControllerRight_;

			//ダンスSSへの参照取得
			faceObjectDanceStageObject_ = costumeSkillFacialObject_.GetComponent<DanceStageObject> ();

			// MODEL_00 may sit at any depth under the clone, so the recursive search is used;
			// mode00Transform_ stays null when no descendant has that name.
			mode00Transform_ = FindTransform (costumeSkillFacialObject_.transform, "MODEL_00");

			//HeadObject内全てのRendererを取得
			objectRenders_ = costumeSkillFacialObject_.GetComponentsInChildren<Renderer> ();
			
			// The setter component is optional; when it is present it gets the same right-hand
			// controller as the animator.
			headModelInfoSetter_ = costumeSkillFacialObject_.GetComponent<HeadCharacterModelInfoSetter>();
			if(headModelInfoSetter_ != null) {
				headModelInfoSetter_.facileController_ = resultFacialControllerRight_;
			}

		}

		//UnityChanの見た目の表示、非表示
		public void SetRenderEnableValue (bool value)
		{
			// The renderer list is collected once in CopyHeadObject, so renderers added to the
			// clone later are not toggled, and before the copy exists nothing happens here.
			if (objectRenders_ != null) {
				int num = objectRenders_.Length;
				for (int i = 0; i < num; i++) {
					objectRenders_ [i].enabled = value;
				}
			}
			if(headModelInfoSetter_ != null) {
				headModelInfoSetter_.transformCopy_.enabled = value;
			}
		}

		//SSのアニメーター情報更新
		public void ResetFacialDanceStageObject ()
		{
			if (faceObjectDanceStageObject_ != null) {
				faceObjectDanceStageObject_.ResetAnimatorInfo (facialObjectFacialAnimator_);
			}
		}

		//SSのアニメーター情報更新の実施、非実施
		public void SetStageDanceObjectUpdateValue (bool value)
		{
			if (faceObjectDanceStageObject_ != null) {
				faceObjectDanceStageObject_.isStopUpdate_ = value;
			}
		}

		//名前を指定して目的のTransformを探す
		protected Transform FindTransform (Transform targetTransform, string searchName)
		{
			// Checks the direct children by name first, then recurses into each child in order,
			// which yields the first match of a depth-first walk; null is returned when no
			// descendant matches.
			Transform result = targetTransform.FindChild (searchName);
			if (result == null) {
				int num = targetTransform.childCount;
				for (int i = 0; i < num; i++) {
					result = FindTransform (targetTransform.GetChild (i), searchName);
					if (result != null) {
						return result;
					}
				}
			}
			return result;
		}


		//ロードするパスの生成
		protected string GetAssetString (InGameInfomationContiner.InGameMusicInfomation inGameInfo, string costumeFacialString,AvatarIdCharacterModelInfomation avatarIdInfomation)
		{
			// Worked example: name part Sk, avatar id 7 and asset name Ab give
			// DanceFacial/007_Ab/Sk_Facial_007_Ab, because the id is zero-padded to three digits.
			string result = "DanceFacial/";
			result += avatarIdInfomation.avatarId_.ToString ("000") + "_" + avatarIdInfomation.avatarAssetName_ + "/";
			result += costumeFacialString + "_Facial_" + avatarIdInfomation.avatarId_.ToString ("000") + "_" + avatarIdInfomation.avatarAssetName_;
			return result;
		}
	}
}
