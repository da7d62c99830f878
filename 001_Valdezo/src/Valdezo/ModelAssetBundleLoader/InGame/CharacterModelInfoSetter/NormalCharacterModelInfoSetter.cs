/*
 * Prepares one loaded character part when Unity starts it. Start turns off shadows on the child
 * renderers it gathers, replaces the lightmap-unlit shader with the fallback one, and writes the
 * skin color into skinned-mesh materials whose shader is in targetShaderNameList_. It then finds
 * MODEL_00 to attach an Animator and a DanceStageObject, and scales the BODY_SCALE_GP and
 * HEAD_SCALE_GP groups. Start reads the public fields such as the shader list, model info, scale
 * values, controller and avatar, so they must be set before it runs, and it calls
 * reduceStartUpCountAction_ last to report that setup is done. SetColider turns one CSV row into a
 * kinematic box collider and records its transform by part.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter
{
	/// <summary>
	/// モデルデータの大元に置くスクリプト
	/// </summary>
	public class NormalCharacterModelInfoSetter : MonoBehaviour
	{

		#region パラメータ

		/// <summary>
		/// 対象シェーダー名リスト
		/// </summary>
		public List<string> targetShaderNameList_ = new List<string>();
		/// <summary>
		/// キャラクターの3Dモデル情報
		/// </summary>
		public CharacterModelInfomation characterModelInfo_;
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
		/// AnimationをセットするAnimationController
		/// </summary>
		public RuntimeAnimatorController targetAnimatorController_;
		/// <summary>
		/// AnimationをセットするAvatar
		/// </summary>
		public UnityEngine.Avatar targetAvatar_;
		/// <summary>
		/// AnimationをセットするAnimator
		/// </summary>
		public Animator targetAnimator_;
		/// <summary>
		/// 各Settingが終わった時に呼ばれるメソッドのAction
		/// </summary>
		public Action reduceStartUpCountAction_;
		/// <summary>
		/// ステップを踏むAnimationか
		/// </summary>
		public bool isStepCharacterAnimation_
		{
			get;
			set;
		}
		/// <summary>
		/// ループ数の設定
		/// </summary>
		public int loopEndCount_
		{
			get;
			set;
		}

		/// <summary>
		/// ステージマネージャー
		/// </summary>
		public Valdezo.Scene.DanceScene.StageObject.StageManager stageManager_;
		/// <summary>
		/// MODEL_00のTransform
		/// </summary>
		/// <value>The model_00 transform_.</value>
		public Transform model_00Transform_;
		/// <summary>
		/// シェーダー名(Unlit)
		/// </summary>
		protected static readonly string UnlitChangeShaderName_ = "Unlit/MobilUnlitFallBackVrtexlit";
		/// <summary>
		/// シェーダー名(Liveユニット)
		/// </summary>
		protected static readonly string UnlitShaderName_ = "Mobile/Unlit (Supports Lightmap)";
		/// <summary>
		/// SkinnedMeshRenderer
		/// </summary>
		public SkinnedMeshRenderer[] skinnedMeshRenderers_
		{
			get;
			protected set;
		}
		/// <summary>
		/// MeshRenderer
		/// </summary>
		public MeshRenderer[] meshRenderers_
		{
			get;
			protected set;
		}

		/// <summary>
		/// コリダーの位置情報
		/// </summary>
		public Dictionary<AvatarBoxColiderPart, Transform> boxColiderTransformDictionary_ = new Dictionary<AvatarBoxColiderPart, Transform>();

		/// <summary>
		/// ダンスオブジェクト
		/// </summary>
		public Valdezo.Scene.DanceScene.StageObject.DanceStageObject danceStageObject_
		{
			get;
			private set;
		}

		#endregion

		/// <summary>
		/// Shows or hides every renderer that Start gathered; before Start runs both arrays are
		/// null and nothing changes.
		/// </summary>
		public void SetRenderEnable(bool value)
		{
			// Unlitのレンダラー
			if (meshRenderers_ != null) {
				int rendererCount = meshRenderers_.Length;
				for (int forCount = 0; forCount < rendererCount; forCount++) {
					meshRenderers_ [forCount].enabled = value;
				}
			}

			// ゲーム内Liveユニットのレンダラー
			if (skinnedMeshRenderers_ != null) {
				int skinnedMeshRendererCount = skinnedMeshRenderers_.Length;
				for (int forCount = 0; forCount < skinnedMeshRendererCount; forCount++) {
					skinnedMeshRenderers_ [forCount].enabled = value;
				}
			}
		}

		private void OnDestroy()
		{
			boxColiderTransformDictionary_.Clear();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public virtual void Start()
		{
			boxColiderTransformDictionary_.Clear();

			// Only active children are gathered, because includeInactive is left at its default.
			skinnedMeshRenderers_ = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
			meshRenderers_ = gameObject.GetComponentsInChildren<MeshRenderer>();


			// MeshRendererの設定
			if (meshRenderers_ != null) {
				int meshRendererCount = meshRenderers_.Length;
				for (int forCount = 0; forCount < meshRendererCount; forCount++) {
					meshRenderers_ [forCount].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
					meshRenderers_ [forCount].receiveShadows = false;
					Material[] materialArray= meshRenderers_ [forCount].materials;

					//シェーダー設定
					foreach (Material material in materialArray) {
						// Only the exact lightmap-unlit shader name is replaced, and Shader.Find
						// looks up the fallback shader by its name.
						if (material.shader.name == UnlitShaderName_) {
							material.shader = Shader.Find (UnlitChangeShaderName_);
						}
					}
				}
			}

			//SkinnedMeshRendererの設定
			int count = skinnedMeshRenderers_.Length;
			// Unlike the MeshRenderer pass, this loop also recolors materials whose shader is in
			// targetShaderNameList_, and it writes the edited array back to the renderer at the
			// end.
			for(int forCount=0; forCount < count; forCount++)
			{
				skinnedMeshRenderers_ [forCount].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				skinnedMeshRenderers_ [forCount].receiveShadows = false;
				Material[] materialArray = skinnedMeshRenderers_ [forCount].materials;

				//シェーダー設定
				for (int forCountMat = 0; forCountMat < materialArray.Length; forCountMat++) {
					Material material = materialArray [forCountMat];

					// Each material is compared against every target name. A match gets _SkinColor
					// set, and for any name that does not match, a lightmap-unlit shader is
					// swapped instead. With an empty list, no material here is changed at all.
					foreach (string targetShaderName in targetShaderNameList_) {
						if (material.shader.name == targetShaderName) {

							materialArray [forCountMat].SetTexture ("_MainTex", material.GetTexture ("_MainTex"));
							materialArray [forCountMat].SetTexture ("_MaskTexture", material.GetTexture ("_MaskTexture"));
							// The skin color adds addedBias_ to each of red, green and blue and
							// forces alpha to 1; for example r 0.8 with a bias of 0.1 gives 0.9,
							// and nothing here clamps the result.
							materialArray [forCountMat].SetVector ("_SkinColor", new Vector4 (characterModelInfo_.skinColor_.r + characterModelInfo_.addedBias_,
								characterModelInfo_.skinColor_.g  + characterModelInfo_.addedBias_,
								characterModelInfo_.skinColor_.b  + characterModelInfo_.addedBias_, 1));
						} else if (material.shader.name == UnlitShaderName_) {
							material.shader = Shader.Find (UnlitChangeShaderName_);
						}
					}
				}

				skinnedMeshRenderers_ [forCount].materials = materialArray;
			}


			// MODEL_00 is searched anywhere below this object; without it no Animator or
			// DanceStageObject is set up and danceStageObject_ stays null.
			model_00Transform_ = FindTransform(this.transform, "MODEL_00");

			if (model_00Transform_ != null) {
				GameObject model00GameObject = model_00Transform_.gameObject;
				// An existing Animator is reused and one is added otherwise; the controller and
				// avatar are overwritten only when they were supplied.
				targetAnimator_ = model00GameObject.GetComponent<Animator>();

				if (targetAnimator_ == null) {
					targetAnimator_ = model00GameObject.AddComponent<Animator>();
				}

				if (targetAnimatorController_ != null) {
					targetAnimator_.runtimeAnimatorController = targetAnimatorController_;
				}

				if (targetAvatar_ != null) {
					targetAnimator_.avatar = targetAvatar_;
				}

				danceStageObject_ = model00GameObject.GetComponent<Valdezo.Scene.DanceScene.StageObject.DanceStageObject>();
				if (danceStageObject_ == null) {
					danceStageObject_ = model00GameObject.AddComponent<Valdezo.Scene.DanceScene.StageObject.DanceStageObject>();
				}
				// Time progress is turned off, and the step flag and loop count are copied from
				// this setter, so both must be set before Start.
				danceStageObject_.isSetTimeProgress_=false;
				danceStageObject_.isStepCharacterAnimation_ = isStepCharacterAnimation_;
				danceStageObject_.loopEndCount_ = loopEndCount_;
			} else {
				Debug.Log.Error("model_00 is not found");
			}

			SetScaleGPValue();

			// The callback runs after all the setup above, so a waiting owner can treat it as
			// completion; with no callback set, nothing is reported.
			if (reduceStartUpCountAction_ != null) {
				reduceStartUpCountAction_ ();
			}
		}

		/// <summary>
		/// ScaleGPにセット
		/// </summary>
		private void SetScaleGPValue()
		{
			// 体
			Transform bodyScaleGPTransform = FindTransform(this.transform, "BODY_SCALE_GP");
			// Without BODY_SCALE_GP the method returns before the head group is looked up, so
			// neither group is scaled.
			if (bodyScaleGPTransform == null) {
				Debug.Log.Error("BODY_SCALE_GP is not found");
				return;
			}

			float bodyScaleGPValue = 1.0f;
			// A value of zero means none was given, and the scale comes from bodyHeightType_. Any
			// other value, such as 1.2, is used directly and applied the same on all three axes.
			if (Mathf.Approximately(0.0f, bodyScaleGpValue_)) {
				bodyScaleGPValue = ModelInfomationConst.GetBodyScaleGPFromBodyHeightType(characterModelInfo_.bodyHeightType_);
			} else {
				bodyScaleGPValue = bodyScaleGpValue_;
			}
			Vector3 bodyScaleGPScaleValue = new Vector3(bodyScaleGPValue, bodyScaleGPValue, bodyScaleGPValue);
			bodyScaleGPTransform.localScale = bodyScaleGPScaleValue;


			// 頭
			Transform headScaleGPTransform = FindTransform(this.transform, "HEAD_SCALE_GP");
			// A missing head group is skipped without a log, after the body scale has already been
			// applied.
			if (headScaleGPTransform == null) {
				return;
			}

			float headScaleGPValue = 1.0f;
			if (Mathf.Approximately(0.0f, headScaleGpValue_)) {
				headScaleGPValue = ModelInfomationConst.GetHeadScaleGPFromBodyHeightType(characterModelInfo_.bodyHeightType_);
			} else {
				headScaleGPValue = headScaleGpValue_;
			}
			Vector3 headScaleGPScaleValue = new Vector3(headScaleGPValue, headScaleGPValue, headScaleGPValue);
			headScaleGPTransform.localScale = headScaleGPScaleValue;
		}

		/// <summary>
		/// 名前で子供のTransformを探検索、無ければnull
		/// </summary>
		public Transform FindTransform(Transform targetTransform, string searchName)
		{
			// Checks the direct children first, then searches each child's subtree in child order
			// and returns the first hit. A match deep under the first child therefore wins over a
			// shallower one under the second child. Returns null when nothing matches.
			Transform findTransform = targetTransform.FindChild(searchName);
			if (findTransform == null) {
				int childCount = targetTransform.childCount;
				for (int forCount = 0; forCount < childCount; forCount++) {
					findTransform = FindTransform(targetTransform.GetChild(forCount), searchName);
					if (findTransform != null) {
						return findTransform;
					}
				}
			}

			return findTransform;
		}
			
		/// <summary>
		/// コライダーをセット
		/// </summary>
		protected void SetColider(string[] coliderCsvColnum)
		{
			// 0～2:中心, 3～5:サイズ, 6以降:親オブジェクトのパス
			if (coliderCsvColnum.Length <= 6) {
				Debug.Log.Error("AvatarColider CSV is warong");
				return;
			}

			try {
				Vector3 center;
				// A value that does not parse throws and is logged by the catch below, so nothing
				// is added for that row.
				center.x = float.Parse(coliderCsvColnum[0]);
				center.y = float.Parse(coliderCsvColnum[1]);
				center.z = float.Parse(coliderCsvColnum[2]);
			
				Vector3 size;
				size.x = float.Parse(coliderCsvColnum[3]);
				size.y = float.Parse(coliderCsvColnum[4]);
				size.z = float.Parse(coliderCsvColnum[5]);
			
				// Coliderの親オブジェクトを探す
				Transform parentTransform = transform;
				// Each column from index 6 on names one level of the path below this object; for
				// example, eight columns walk two levels. If any level is missing the walk ends
				// with null, and the row is dropped without a log.
				int coliderParentCount = coliderCsvColnum.Length - 6;
				for (int forCount = 0; forCount < coliderParentCount; forCount++) {
					parentTransform = parentTransform.FindChild(coliderCsvColnum[6 + forCount]);
					if (parentTransform == null) {
						break;
					}
				}

				if (parentTransform != null) {
					BoxCollider coliderComponent = parentTransform.GetComponent<BoxCollider>();
					if (coliderComponent == null) {
						coliderComponent = parentTransform.gameObject.AddComponent<BoxCollider>();
					}
					coliderComponent.size = size;
					coliderComponent.center = center;

					// The part key comes from the found transform's name. Adding a key that is
					// already present throws, and the catch logs it. In that case the Rigidbody
					// step below is skipped, while the collider size and center stay applied.
					boxColiderTransformDictionary_.Add(AvatarBoxColiderPartExtension.GetAvatarBoxColiderPart(parentTransform.name), parentTransform);

					Rigidbody rigidBody = parentTransform.GetComponent<Rigidbody>();
					if (rigidBody == null) {
						rigidBody = parentTransform.gameObject.AddComponent<Rigidbody>();
					}
					// The body is made kinematic and gravity-free so the collider follows the
					// animated transform instead of being moved by physics.
					rigidBody.useGravity = false;
					rigidBody.isKinematic = true;
				}
			
			} catch (Exception exception) {
				Debug.Log.Exception(exception);
			}
		}

	}

}
