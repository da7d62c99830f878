/*
 * Assembles one character from separate head, body and shoes objects. The Start coroutine adds a
 * part setter to each object that lacks one and gives it the shared parameters and a callback. It
 * then moves the accessories under the head and yields each frame until every added setter has
 * called back through ReduceStartUpCount. After that it moves the non-facial head children onto
 * the body's head bone, rebinds the three animators and waits three frames. It then links the
 * head's transform copy to the body's MODEL_00, builds a shadow if the option allows, unifies the
 * leg-skin textures and hides the parts. IsReady turns true only after all of this.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.InGame {
	/// <summary>
	/// ゲーム内で主人公ユニットの3Dモデルをセットするスクリプト群
	/// </summary>
	public class CharacterModelScriptSetter : MonoBehaviour {
		/// <summary>
		/// Names of the facial groups under the head bone; IsTargetName keeps these on the head
		/// object.
		/// </summary>
		private const string Ha_GP = "ha_GP";
		private const string Kuchi_GP = "kuchi_GP";
		private const string Mabuta_GP = "mabuta_GP";
		private const string Mayuge_GP = "mayuge_GP";
		private const string AT_head_GP = "AT_head_GP";

		/// <summary>
		/// ステップを踏むAnimationが複数あるか
		/// </summary>
		public bool isStepCharacterAnimation_;
		public int loopEndCount_;

		public Scene.DanceScene.StageObject.StageManager stageManager_;

		/// <summary>
		/// 頭スロットに設置したカラクリ
		/// </summary>
		public GameObject headObject_;
		/// <summary>
		/// 体スロットに設置したカラクリ
		/// </summary>
		public GameObject bodyObject_;
		/// <summary>
		/// 靴スロットに設置したカラクリ
		/// </summary>
		public GameObject shoesObject_;

		/// <summary>
		/// 3Dモデル情報
		/// </summary>
		public CharacterModelInfomation modelInfomation_;
		/// <summary>
		/// 頭のScaleGP
		/// </summary>
		public float headScaleGpValue_;
		/// <summary>
		/// 体のScaleGP
		/// </summary>
		public float bodyScaleGpValue_;
		/// <summary>
		/// ゲーム内でのカメラのPosition
		/// </summary>
		public Vector3 inGameCameraPosition_;
		/// <summary>
		/// ゲーム内でのカメラのFOV
		/// </summary>
		public float inGameCameraFovValue_;

		/// <summary>
		/// ダンスアニメーションコントローラー
		/// </summary>
		public RuntimeAnimatorController danceController_;
		/// <summary>
		/// ダンスアニメーション用Avatar
		/// </summary>
		public UnityEngine.Avatar danceAvatar_;

		/// <summary>
		/// 表情アニメーションコントローラー
		/// </summary>
		public RuntimeAnimatorController facialController_;
		/// <summary>
		/// 表情AnimationController用Avatar
		/// </summary>
		public UnityEngine.Avatar facialAvatar_;

		#region パラメータ

		/// <summary>
		/// 頭のModel情報
		/// </summary>
		public Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter.HeadCharacterModelInfoSetter headInfoSetter_
		{
			get;
			protected set;
		}

		/// <summary>
		/// 体のModel情報
		/// </summary>
		public Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter.BodyCharacterModelInfoSetter bodyInfoSetter_
		{
			get;
			protected set;
		}
		/// <summary>
		/// 靴のModel情報
		/// </summary>
		public Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter.ShoesCharacterModelInfoSetter shoeInfoSetter_
		{
			get;
			protected set;
		}

		/// <summary>
		/// キャラクターの表情レイヤーアニメ
		/// </summary>
		public bool isFacialLayer_
		{
			get;
			set;
		}

		/// <summary>
		/// ステージオブジェクト
		/// </summary>
		public Valdezo.Scene.DanceScene.StageObject.BaseStageObject baseStageObject_
		{
			get;
			private set;
		}

		public List<string> targetShaderNameList_ = new List<string>();
		public List<GameObject> accessoryList_ = new List<GameObject>();
		public List<AccessoryBias.AccessoryBiasStruct> accessoryBiasList_ = new List<AccessoryBias.AccessoryBiasStruct>();
		/// <summary>
		/// Number of added part setters whose Start has not yet finished; it goes up in Start and
		/// down through each setter's callback.
		/// </summary>
		protected int startUpCount_;
		public Renderer[] shadowRenderers_
		{
			get;
			private set;
		}
		public bool IsReady{ get{ return isReady_; } }
		/// <summary>
		/// Set to false at the beginning of Start and to true only after the last setup step.
		/// </summary>
		protected bool isReady_;

		protected readonly string CommonLegSkinStr = "T_cos_cmn_legskin";
		protected readonly string MaskTextureName = "_MaskTexture";

		/// <summary>
		/// Caches accessory location transforms by name, so each location is searched in the head
		/// hierarchy at most once.
		/// </summary>
		protected Dictionary<string, Transform> accessoryLocationDictionary_ = new Dictionary<string, Transform>();

		#endregion


		/// <summary>
		/// レンダリングの表示非表示
		/// </summary>
		public void SetRenderEnable(bool value) {
			
			// Forwards to each part setter that exists; the shadow renderers are not affected
			// here.
			if (headInfoSetter_ != null) {
				headInfoSetter_.SetRenderEnable(value);
			}

			if (bodyInfoSetter_ != null) {
				bodyInfoSetter_.SetRenderEnable(value);
			}

			if (shoeInfoSetter_ != null) {
				shoeInfoSetter_.SetRenderEnable(value);
			}
		}

		private void Awake() {
			// Awake runs before Start, so the list already holds these names when SetParameter
			// hands this same list instance to every part setter.
			targetShaderNameList_.Add("Custom/CH_ADDMask_Unlit");
			targetShaderNameList_.Add("Custom/CH_ADDMask_Unlit_Face");
		}

		protected virtual IEnumerator Start() {
			// 以下キャラクター部品のセット
			isReady_ = false;
			// head
			headInfoSetter_ = headObject_.GetComponent<CharacterModelInfoSetter.HeadCharacterModelInfoSetter>();
			// A setter already on the part is used as it is: it is not configured, gets no
			// callback and is not counted, so only setters added here are waited for.
			if (headInfoSetter_ == null) {
				headInfoSetter_ = headObject_.AddComponent<CharacterModelInfoSetter.HeadCharacterModelInfoSetter>();
				headInfoSetter_.isUseFicialLayer_ = isFacialLayer_;
				SetParameter(headInfoSetter_);
				SetStepParameter(headInfoSetter_);
				headInfoSetter_.facileAvatar_ = facialAvatar_;
				headInfoSetter_.facileController_ = facialController_;
				headInfoSetter_.reduceStartUpCountAction_ = ()=>{ ReduceStartUpCount(); };
				// The count goes up right after the setter is added. The setter's own Start, which
				// calls back, runs later, so the wait below takes it into account.
				startUpCount_++;
			}

			// body
			bodyInfoSetter_ = bodyObject_.GetComponent<CharacterModelInfoSetter.BodyCharacterModelInfoSetter>();
			if (bodyInfoSetter_ == null) {
				bodyInfoSetter_ = bodyObject_.AddComponent<CharacterModelInfoSetter.BodyCharacterModelInfoSetter>();
				SetParameter(bodyInfoSetter_);
				SetStepParameter(bodyInfoSetter_);
				bodyInfoSetter_.reduceStartUpCountAction_=()=>{ ReduceStartUpCount(); };
				bodyInfoSetter_.stageManager_ = stageManager_;
				startUpCount_++;

			}

			// shoe
			shoeInfoSetter_ = shoesObject_.GetComponent<CharacterModelInfoSetter.ShoesCharacterModelInfoSetter>();
			if (shoeInfoSetter_ == null) {
				shoeInfoSetter_ = shoesObject_.AddComponent<CharacterModelInfoSetter.ShoesCharacterModelInfoSetter>();
				SetParameter(shoeInfoSetter_);

				SetStepParameter(shoeInfoSetter_);
				shoeInfoSetter_.reduceStartUpCountAction_=()=>{ ReduceStartUpCount(); };

				startUpCount_++;
			}

			// アクセソリーをHead以下につける
			SetAccesoaryes();
			// Yields one frame at a time until every counted setter has called back.
			while (startUpCount_ > 0) {
				yield return null;
			}
			// FacialObjectのParameterを読み込ませるためにここでSetBodyHeadObjectパーツwithoutFacialを呼び出す
			SetBodyHeadObjectPartWithoutFacialObject();

			// 親スクリプトで使われるのでRebind
			headInfoSetter_.targetAnimator_.Rebind();
			// The animators are rebound after the head children have moved to the body, so each
			// one binds to the changed hierarchy.
			bodyInfoSetter_.targetAnimator_.Rebind();
			shoeInfoSetter_.targetAnimator_.Rebind();
			for (int forCount = 0; forCount < 3; forCount++) {
				yield return null;
			}
			if (headInfoSetter_.danceFacialStageObject_ != null) {
				headInfoSetter_.danceFacialStageObject_.isStepCharacterAnimation_ = isStepCharacterAnimation_;
			}
			// The head's transform copy is given the body's MODEL_00 transform, which the body
			// setter found during its own Start.
			headInfoSetter_.transformCopy_.SetOriginalTransforms(bodyInfoSetter_.model_00Transform_);
			// A shadow is built only when the effect size option is 1 or higher, using the shadow
			// info StageShadowInfoGetter currently holds.
			if (Data.DataManager.UserPreference.OptionEffectSize >= 1) {
				CreateCharaShadow(headInfoSetter_.transform, bodyInfoSetter_.transform, shoeInfoSetter_.transform);
			}
			SetLeginsTexture();
			// The parts end up hidden and stay hidden until SetRenderEnable(true) is called.
			SetRenderEnable(false);
			isReady_ = true;
		}

		/// <summary>
		/// シャドー生成
		/// </summary>
		/// <param name="stageName">Stage name.</param>
		public virtual IEnumerator CreateCharaShadow(string stageName) {
			// Runs the stage's shadow-info load to completion before building, so the shadow uses
			// that stage's settings.
			yield return StartCoroutine(StageShadowInfomation.StageShadowInfoGetter.Instance_.LoadStageShadowInfomation(stageName));
			CreateCharaShadow(headInfoSetter_.transform, bodyInfoSetter_.transform, shoeInfoSetter_.transform);
		}

		protected GameObject CreateCharaShadow(Transform head, Transform body, Transform shoes) {
			GameObject charaShadowRoot = null;

			Debug.Log.Debug("StageShadowInfoGetter ResultInfo: " + StageShadowInfomation.StageShadowInfoGetter.Instance_.resultShadowStruct_);
			var shadowInfo = StageShadowInfomation.StageShadowInfoGetter.Instance_.resultShadowStruct_;

			// Cross builds a long shadow driven by the two feet of the shoes model. Round builds a
			// circle shadow driven by the body's hips and hands and by the shoes' feet. Any other
			// type creates nothing and returns null.
			if (shadowInfo.type_ == StageShadowInfomation.StageShadowInfoGetter.ShadowType.Cross) {
				charaShadowRoot = Instantiate(Resources.Load("Prefab/CharaShadow/CharaLongShadowRoot")) as GameObject;
				charaShadowRoot.transform.SetParent(transform);
				charaShadowRoot.transform.localPosition = Vector3.zero;
				charaShadowRoot.transform.localScale = Vector3.one;

				var charaLongShadow = charaShadowRoot.GetComponent<Valdezo.Character.CharaLongShadowSync>();

				charaLongShadow.charaFootL = shoes.Find("MODEL_00/BODY_SCALE_GP/hips/leg00_L/leg01_L/leg02_L/leg03_L");
				charaLongShadow.charaFootR = shoes.Find("MODEL_00/BODY_SCALE_GP/hips/leg00_R/leg01_R/leg02_R/leg03_R");

				charaLongShadow.baseShaderColor = new Color(shadowInfo.red_, shadowInfo.green_, shadowInfo.blue_, shadowInfo.alpha_);
				charaLongShadow.groundOffset = shadowInfo.height_;
				charaLongShadow.SetupShadow();
				charaLongShadow.SyncShadow();

				shadowRenderers_ = charaLongShadow.GetComponentsInChildren<Renderer>();

			} else if (shadowInfo.type_ == StageShadowInfomation.StageShadowInfoGetter.ShadowType.Round) {
				charaShadowRoot = Instantiate(Resources.Load("Prefab/CharaShadow/CharaCircleShadowRoot")) as GameObject;
				charaShadowRoot.transform.SetParent(transform);
				charaShadowRoot.transform.localPosition = Vector3.zero;
				charaShadowRoot.transform.localScale = Vector3.one;

				var charaCircleShadow = charaShadowRoot.GetComponent<Valdezo.Character.CharaCircleShadowSync>();
				charaCircleShadow.charaHip = body.Find("MODEL_00/BODY_SCALE_GP/hips");
				charaCircleShadow.charaLeftHand = body.Find("MODEL_00/BODY_SCALE_GP/hips/spine1/spine2/spine3/shoulder_L/arm_L/forearm_L/hand_L");
				charaCircleShadow.charaRightHand = body.Find("MODEL_00/BODY_SCALE_GP/hips/spine1/spine2/spine3/shoulder_R/arm_R/forearm_R/hand_R");
				charaCircleShadow.charaLeftFoot = shoes.Find("MODEL_00/BODY_SCALE_GP/hips/leg00_L/leg01_L/leg02_L/leg03_L");
				charaCircleShadow.charaRightFoot = shoes.Find("MODEL_00/BODY_SCALE_GP/hips/leg00_R/leg01_R/leg02_R/leg03_R");

				charaCircleShadow.baseShaderColor = new Color(shadowInfo.red_, shadowInfo.green_, shadowInfo.blue_, shadowInfo.alpha_);
				charaCircleShadow.groundOffset = shadowInfo.height_;
				charaCircleShadow.SetupShadow();
				charaCircleShadow.SyncShadow();

				shadowRenderers_ = charaCircleShadow.GetComponentsInChildren<Renderer>();
			}

			// Shadow renderers start disabled, and SetRenderEnable in this class does not turn
			// them on.
			if (shadowRenderers_ != null) {
				for (int count = 0; count < shadowRenderers_.Length; count++) {
					shadowRenderers_[count].enabled = false;	// 初期値はfalse
				}
			}
			return charaShadowRoot;
		}

		/// <summary>
		/// 余計なHeadObject以下の登録
		/// </summary>
		protected void SetBodyHeadObjectPartWithoutFacialObject() {

			// いったんオフに
			headObject_.SetActive(false);
			// Both objects are deactivated while their hierarchies are rearranged and are turned
			// back on at the end.
			bodyObject_.SetActive(false);

			// head探し
			Transform headTransform = FindTransform(headObject_.transform, "head");
			if (headTransform == null) {
				Debug.Log.Error("Head Transform is not Found");
				return ;
			}

			// ↑以下を探し、置き換えリストに登録
			List<Transform> replaceList = new List<Transform>();
			// Children are collected first and moved afterwards, because reparenting inside this
			// loop would shift the child indices being read.
			int headChildCount = headTransform.childCount;
			for(int forCount=0;forCount < headChildCount; forCount++)
			{
				Transform childTransform = headTransform.GetChild(forCount);

				// Only children that are not one of the five facial groups are moved; for example,
				// mabuta_GP stays on the head.
				if (IsTargetName(childTransform.name)) {
					replaceList.Add(childTransform);
				}
			}

			// ひたHeadに置き換え
			Transform bodyHeadTransform = FindTransform(bodyObject_.transform, "head");
			if (bodyHeadTransform == null) {
				Debug.Log.Error("bodyHeadTransform is not Found");
				return ;
			}

			int replaceCount = replaceList.Count;
			// SetParent with true keeps each moved child's world position, rotation and scale
			// under the body's head bone.
			for(int forCount=0; forCount < replaceCount; forCount++)
			{
				//親子関係を変える
				replaceList[forCount].SetParent(bodyHeadTransform, true);
			}


			// 置き換えない物を入れるわけにはいかないのでオフはOn
			headObject_.SetActive(true);
			bodyObject_.SetActive(true);
		}

		/// <summary>
		/// 顔関係以外の子供か
		/// </summary>
		protected bool IsTargetName(string name) {
			// Returns true for any name other than the five facial group names, using exact,
			// case-sensitive comparison.
			return name != Ha_GP &&
			name != Kuchi_GP &&
			name != Mabuta_GP &&
			name != Mayuge_GP &&
			name != AT_head_GP;
		}

		protected void SetAccesoaryes() {
			// The children of each accessory root are location groups named after the transform to
			// attach to, and the children of those groups are the accessory parts that get moved.
			int createCount = accessoryList_.Count;

			for (int forCount = 0; forCount < createCount; forCount++) {
				GameObject accessoryObject = accessoryList_ [forCount];
				Transform originalAccessoryRootTransform = accessoryObject.transform;

				int accessoryChildCount = originalAccessoryRootTransform.childCount;
				for (int forChildCount = 0; forChildCount < accessoryChildCount; forChildCount++) {
					// The groups themselves stay under the root, so forChildCount stays a valid
					// index while their children move out.
					ChangeAccessoryParent (originalAccessoryRootTransform.GetChild (forChildCount), forCount);
				}
			}

			// Roots are destroyed only after every part has been moved, and anything still under a
			// root is destroyed with it.
			for (int forCount = 0; forCount < createCount; forCount++) {
				GameObject.Destroy (accessoryList_ [forCount]);
			}
		}

		/// <summary>
		/// Accessoryの元の親オブジェクトを探し、仕分ける
		/// </summary>
		protected void ChangeAccessoryParent(Transform originalParent, int acceListIndex) {
			string parentName = originalParent.name;//アクセサリーを付ける場所
			int accessoryCount = originalParent.childCount;//アクセサリーの数
			// Location lookups are cached by group name, so a later group or root naming the same
			// location reuses the first result; the search covers only headObject_.
			bool isAlreadySearched = accessoryLocationDictionary_.ContainsKey(parentName);
			// Each accessory moved leaves this group, so the next one is always its first child.
			for (int forCount = 0; forCount < accessoryCount; forCount++) {
				if (isAlreadySearched) {
					SetAccessoraryParent(originalParent.GetChild(0), accessoryLocationDictionary_[parentName], acceListIndex);
				} else {
					Transform findAccessoryParent = FindTransform(headObject_.transform, parentName);
					if (findAccessoryParent == null) {
						// If the location is not found, the method stops, and the remaining parts
						// stay in the group that SetAccesoaryes then destroys with the root.
						Debug.Log.Error("Acce Location is not fonund: " + parentName);
						return;
					} else {
						SetAccessoraryParent(originalParent.GetChild(0), findAccessoryParent, acceListIndex);
						accessoryLocationDictionary_.Add(parentName, findAccessoryParent);
						isAlreadySearched = true;//Dictionaryに登録されてるはず
					}
				}
			}
		}

		/// <summary>
		/// Accessoryの親オブジェクトを付け替える
		/// </summary>
		protected void SetAccessoraryParent(Transform accessoryTransform, Transform parentTransform, int acceListIndex) {
			// SetParent with false keeps the local position, rotation and scale, so the part keeps
			// the same offsets relative to its new parent.
			accessoryTransform.SetParent(parentTransform, false);
			// A bias applies only when the root's index exists in accessoryBiasList_; otherwise
			// the part keeps its local values.
			if (acceListIndex < accessoryBiasList_.Count && acceListIndex >= 0) {
				AccessoryBias.AccessoryBiasStruct bias = accessoryBiasList_[acceListIndex];
				Vector3 pos = accessoryTransform.localPosition;
				pos += bias.position_;
				accessoryTransform.localPosition = pos;

				Quaternion rot = accessoryTransform.localRotation;
				Quaternion addRot = Quaternion.Euler(bias.eulerAngle_);
				// The bias rotation is multiplied on the right, so it applies in the part's own
				// local frame after its current rotation.
				accessoryTransform.localRotation = rot * addRot;

				Vector3 scale = accessoryTransform.localScale;
				// The scale bias is added, not multiplied: a local scale of (1,1,1) with a bias of
				// (0.1,0,0) becomes (1.1,1,1).
				scale += bias.scale_;
				accessoryTransform.localScale = scale;
			}
		}



		/// <summary>
		/// 各Setterにパラメータをセット
		/// </summary>
		protected void SetParameter(CharacterModelInfoSetter.NormalCharacterModelInfoSetter setter) {
			// The shader list is passed by reference, so every part setter shares this one list;
			// the scale values keep the setter's rule that zero means derive the value.
			setter.targetShaderNameList_ = targetShaderNameList_;
			setter.characterModelInfo_ = modelInfomation_;
			setter.targetAvatar_ = danceAvatar_;
			setter.targetAnimatorController_ = danceController_;
			setter.bodyScaleGpValue_ = bodyScaleGpValue_;
			setter.headScaleGpValue_ = headScaleGpValue_;
			setter.inGameCameraFovValue_ = inGameCameraFovValue_;
			setter.inGameCameraPosition_ = inGameCameraPosition_;
		}

		private void SetStepParameter(CharacterModelInfoSetter.NormalCharacterModelInfoSetter setter){
			setter.loopEndCount_ = loopEndCount_;
			setter.isStepCharacterAnimation_ = isStepCharacterAnimation_;
		}

		/// <summary>
		/// カウントを一つ減らす
		/// </summary>
		protected void ReduceStartUpCount() {
			// Called through the callbacks handed to the part setters; each call brings the wait
			// in Start one step closer to zero.
			startUpCount_--;
		}

		/// <summary>
		/// 名前で子供のTransformを探検索、無ければnull
		/// </summary>
		public Transform FindTransform(Transform targetTransform, string searchName) {
			// Same depth-first search as the part setters use: direct children first, then each
			// child's subtree in order, and null when nothing matches.
			Transform findTransform = targetTransform.FindChild(searchName);
			if (findTransform == null) {
				int childCount = targetTransform.childCount;
				for (int forCount = 0; forCount < childCount; forCount++) {
					findTransform = FindTransform (targetTransform.GetChild (forCount), searchName);
					if (findTransform != null) {
						return findTransform;
					}
				}
			}

			return findTransform;
		}

		/// <summary>
		/// レッグスキンのテクスチャを靴と身体で同じものに
		/// </summary>
		protected void SetLeginsTexture() {
			if (shoesObject_ == null) {
				return;
			}

			SkinnedMeshRenderer skin = shoesObject_.GetComponentInChildren<SkinnedMeshRenderer> ();
			Material[] materials = skin.materials;


			// The first skinned mesh of each part is searched for its leg-skin material, and
			// nothing changes unless both parts have one.
			Material shoesMaterial = SetLegSkinMaterial (materials);

			skin = bodyObject_.GetComponentInChildren<SkinnedMeshRenderer> ();
			materials = skin.materials;
			Material bodyMaterial = SetLegSkinMaterial (materials);

			if (shoesMaterial == null) {
				return;
			}

			if (bodyMaterial == null) {
				return;
			}

			// The common leg-skin texture name marks the default, and a part with any other
			// texture wins. If the shoes are non-default, the body takes the shoes' main and mask
			// textures even when the body is non-default too. Only when the shoes are default and
			// the body is not does the copy go the other way, and when both are default nothing
			// changes.
			bool isNotCommonShoes = shoesMaterial.mainTexture.name != CommonLegSkinStr;
			bool isNotCommonBody = bodyMaterial.mainTexture.name != CommonLegSkinStr;

			if (!isNotCommonShoes && !isNotCommonBody) {
				return;
			}

			if (isNotCommonShoes) {
				bodyMaterial.mainTexture = shoesMaterial.mainTexture;
				bodyMaterial.SetTexture (MaskTextureName, shoesMaterial.GetTexture (MaskTextureName));
				return;
			} else if (isNotCommonBody) {
				shoesMaterial.mainTexture = bodyMaterial.mainTexture;
				shoesMaterial.SetTexture (MaskTextureName, bodyMaterial.GetTexture (MaskTextureName));
				return;
			}
		}

		protected Material SetLegSkinMaterial(Material[] materials) {
			foreach (var material in materials) {
				// Returns the first material in array order in whose name this backward search
				// finds legskin, or null when none matches.
				int index = material.name.LastIndexOf("legskin", material.name.Length - 7);
				if (index < 0) {
					continue;
				}
				return material;
			}

			return null;
		}
	}
}
