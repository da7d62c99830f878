/*
 * Looks up an effect row by numeric ID in the effect CSV and acts on the row's type column: it
 * writes a float into an avatar's face shader, spawns or removes a particle from the effect
 * loader, or toggles the Animator of a named screen effect under the theater UI. GetEffectInfo
 * fills shared fields that PlayEffect and StopEffect read straight after, while the caller-set
 * Position, Type and TargetAvatarIndex decide placement. Particles are built by a coroutine chain
 * that first waits for the loader. Two asset bundle loaders each hold one background or camera
 * instance, and OnMessageEndOrScriptEnd steps the camera Animator.
 */
namespace Valdezo.EventScript
{
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using UnityEngine;
	using Valdezo.Data;
	using Valdezo.Scene.CommonUI;
	using Valdezo.AvatarRenderTexture;
	using Valdezo.Character;
	using Valdezo.ModelAssetBundleLoader;
	using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
	using Valdezo.Utility;
	using Debug = Valdezo.Debug.Log;
	using AssetBundleLoader = Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

	/// <summary>
	/// 演出用シリアライズデータの中にあるIDから動画を再生する
	/// </summary>
	public class ScriptEffect : Singleton<ScriptEffect>
	{
		#region Field
		/// <summary>
		/// Name, type and parameter columns of the row last matched by GetEffectInfo. They keep
		/// their previous values when no row matches, so Play and Stop then act on the earlier
		/// effect.
		/// </summary>
		private string csvEffectName = string.Empty;
		private string csvEffectParam = string.Empty;
		/// <summary>
		/// エフェクトのロード
		/// </summary>
		private EffectLoader effectLoader_;
		public Action<string,AssetBundleLoadError> errorAction_;

		/// <summary>エフェクト情報</summary>
		private List<string[]> csvEffectList;
		private int csvEffectType = 0;

		/// <summary>
		/// For 2D effects GetEffect multiplies every transform scale and the particle start size by
		/// DefaultScale2D * Scale2D, which is 2.0 with these defaults.
		/// </summary>
		public float DefaultScale2D = 2.0f;
		public float Scale2D = 1.0f;

		//screenBG
		private AssetBundleLoader.BaseAssetBundleLoader baseAssetBundleLoader_;
		/// <summary>
		/// Latest background instance from LoadObject; SampleCleanupObject destroys it.
		/// </summary>
		private GameObject bgObj_;
		private StartAnimationFinishTriger triger_; //ゲームオブジェクトが消えた時のイベント
		private AnimationTrigger seTrigger_;

		//camera
		private AssetBundleLoader.BaseAssetBundleLoader cameraAssetBundleLoader_;
		/// <summary>
		/// Instance made by loadCameraObject; it is destroyed when a new camera loads or in
		/// CleanUpLoadCameraObje.
		/// </summary>
		private GameObject loadedCameraObject_;
		//animator
		private int currentAnimatorMessageCount_;
		#endregion // Field

		#region Constructor
		public ScriptEffect()
			: base()
		{ }
		#endregion // Constructor

		#region Override Method
		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void OnInitialize()
		{
			DontDestroyOnLoad(this);
			if (this.baseAssetBundleLoader_ == null)
			{
				this.baseAssetBundleLoader_ = new AssetBundleLoader.BaseAssetBundleLoader(null);
			}
			this.baseAssetBundleLoader_.Initialize();

			// The background loader above is re-initialized on every call, but the camera loader
			// is initialized only when it is first created.
			if (this.cameraAssetBundleLoader_ == null)
			{
				this.cameraAssetBundleLoader_ = new AssetBundleLoader.BaseAssetBundleLoader(null);
				this.cameraAssetBundleLoader_.Initialize();
			}
		}

		/// <summary>
		/// Must run before PlayEffect or StopEffect, since both read
		/// effectLoader_.resultGameObject_ and the particle path starts effectLoader_.LoadObject.
		/// </summary>
		public void InitializeLoader()
		{
			// ロードした時のコールバック関数登録
			GameObject loader = CommonUIManager.Instance_.Avatar_.GetEffectLoader();
			effectLoader_ = loader.GetComponent<EffectLoader>();
			effectLoader_.Initialize(null, null);
		}
		#endregion // Override Method

		/// <summary>
		/// Returns the child named Effect under the first descendant named head, or under go itself
		/// when there is none. If that child is missing, it is created with the parent's layer,
		/// unit scale and zero local position. GetComponentsInChildren also yields go's own
		/// transform, so a go named head counts.
		/// </summary>
		private GameObject GetEffectParent(GameObject go)
		{
			GameObject parent = go;
			Transform[] transform = go.GetComponentsInChildren<Transform>();
			foreach (Transform tran in transform)
			{
				if (tran.name == "head")
				{
					parent = tran.gameObject;
					break;
				}
			}

			Transform effectParent = parent.transform.FindChild("Effect");
			if (effectParent != null)
			{
				GameObject returnChild = effectParent.gameObject;
				return returnChild;
			}
			else
			{
				GameObject child = new GameObject();
				NGUITools.SetLayer(child, parent.layer);
				child.transform.SetParent(parent.transform);
				child.transform.localScale = new Vector3(1f, 1f, 1f);
				child.transform.localPosition = new Vector3(0f, 0f, 0f);
				child.transform.Rotate(child.transform.up, 0.0f);
				child.name = "Effect";
				return child;
			}
	}

		public void UpdateEffect(int index, Vector3 position)
		{
		}


		/// <summary>
		/// エフェクトの後始末
		/// </summary>
		public void EventClear(bool all = true)
		{
			{
				//Avatar
				Transform avatarParent = AvatarRenderTextureManager.Instance.avatarParentManager_.gameObject.transform;
				// Only the first avatar under the avatar parent manager that has an Effect
				// descendant is cleared: that Effect node's children are destroyed and the loop
				// breaks.
				foreach (Transform transform in avatarParent)
				{
					Transform parent2d = null;
					Transform[] children = transform.gameObject.GetComponentsInChildren<Transform>();
					foreach (Transform cTransform in children)
					{
						if (cTransform.name == "Effect")
						{
							parent2d = cTransform;
							break;
						}
					}
					if (parent2d != null)
					{
						foreach (Transform child in parent2d)
						{
							// Destroy takes effect at the end of the frame, so removing children
							// while iterating parent2d does not disturb the loop.
							Destroy(child.gameObject);
						}
						break;
					}
				}
			}

			{
				//Can2D
				GameObject can2DUIRoot = GameObject.Find("TheaterScene_UI Root");
				if (can2DUIRoot != null)
				{
					Transform can2DMainDisplayTransform = can2DUIRoot.transform.Find("TheaterMainDisplay");
					if (can2DMainDisplayTransform != null)
					{
						GameObject can2DPictureStory = can2DMainDisplayTransform.GetComponent<TheaterMainDisplay>().GetPictureStory();
						List<UniversalCharacter> characterList = can2DPictureStory.GetComponent<PictureStory>().GetCharacterTextureList();
						// Every character in the theater picture story loses all children of its
						// head object.
						foreach (var character in characterList)
						{
							GameObject parent2 = character.GetHead();
							if (parent2 != null)
							{
								foreach (Transform child in parent2.gameObject.transform)
								{
									Destroy(child.gameObject);
								}
							}
						}
					}
				}
				// Screen effects are switched off only when all is true and the theater UI root
				// exists; passing false leaves them running.
				if (all && can2DUIRoot != null)
				{
					ResetScreenEffect("Recollection");
					ResetScreenEffect("Delusion");
					ResetScreenEffect("VoiceHeart");
				}
			}

		}

		#region プロパティ

		/// <summary>
		/// エフェクト表示位置
		/// </summary>
		public Vector3 Position { get; set; }

		/// <summary>
		/// エフェクトの種類
		/// </summary>
		public EffectType Type { get; set; }

		/// <summary>
		/// エフェクトに必要な位置ズレ
		/// </summary>
		public Vector3 Offset { get; set; }

		/// <summary>
		/// 対象となるキャラクターのindex
		/// </summary>
		public int TargetAvatarIndex { get; set; }


		public enum EffectType { Effect2D, Effect3D }

		#endregion // プロパティ
		/// <summary>
		/// Linear scan of the effect CSV: column 0 is compared with index, then columns 2, 3 and 4
		/// give name, type and parameter. For example, index 12 against a row 12,x,_Cheek1,0,0.5
		/// yields name _Cheek1, type 0 and parameter 0.5. int.Parse throws on a non-numeric ID or
		/// type cell.
		/// </summary>
		public void GetEffectInfo(int index)
		{
			csvEffectList = CsvFile.Instance.GetEffectListCsv();
			for (int i = 0; i < csvEffectList.Count; i++)
			{
				if (index == int.Parse(csvEffectList[i][0]))//prefabID
				{
					csvEffectName = csvEffectList[i][2];
					csvEffectType = int.Parse(csvEffectList[i][3]);
					csvEffectParam = csvEffectList[i][4];
					break;
				}
			}
		}
		/// <summary>
		/// Type 0 writes the parameter column as a float into the face shader, type 1 starts the
		/// asynchronous particle spawn, and type 2 turns on a screen effect; other types do
		/// nothing.
		/// </summary>
		public void PlayEffect(int index, GameObject go, ref List<GameObject> effects)
		{
			GetEffectInfo(index);
			switch (csvEffectType)
			{
				case 0:
					//cheek:0 shake_once:1
					SetShaderParameter(go, effectLoader_.resultGameObject_, csvEffectName,float.Parse(csvEffectParam));
					break;
				case 1:
					SetParticle2(go, effectLoader_.resultGameObject_, csvEffectName);
					break;
				case 2:
					//screen:0 stop:1
					if (int.Parse(csvEffectParam) == 1)
					{
						// With parameter 1 the stored Position is zeroed and the screen effect
						// keeps its current position; any other value moves it to the target's x.
						Position = new Vector3(0f, 0f, 0f);
						SetScreenEffect(go, csvEffectName, false);
					}
					else
					{
						SetScreenEffect(go, csvEffectName);
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Undoes PlayEffect for the same ID: the shader value goes to 0, the particle object is
		/// stopped and destroyed, or the screen Animator's isOn flag is cleared.
		/// </summary>
		public void StopEffect(int index, GameObject go, ref List<GameObject> effects, AvatarParent avatar = null)
		{
			GetEffectInfo(index);
			switch (csvEffectType)
			{
				case 0:
					// For _Cheek1, SetShaderParameter inverts this value, so stopping writes 1.0.
					SetShaderParameter(go, effectLoader_.resultGameObject_, csvEffectName,0.0f);
					// The 3D character's cheek is also reset to its default, but only when an
					// avatar is passed.
					if (avatar != null)
					{
						ScriptCharacter.Instance.SetDefaultCheek();
					}
					break;
				case 1:
					ResetParticle2(go, effectLoader_.resultGameObject_, csvEffectName);
					break;
				case 2:
					ResetScreenEffect(csvEffectName);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Attaches a particle directly under the head bone, reusing a child of that name or
		/// cloning the loader's child of that name, then plays it. Nothing happens when there is no
		/// head.
		/// </summary>
		public void SetParticle(GameObject go, GameObject effectLoader, string particleName)
		{
			Transform head = null;
			Transform[] transform = go.GetComponentsInChildren<Transform>();
			foreach (Transform tran in transform)
			{
				if (tran.name == "head")
				{
					head = tran;
					break;
				}
			}
			if (head == null)
			{
				return;
			}

			GameObject effect = null;
			{
				Transform child = head.FindChild(particleName);
				if (child == null)
				{
					// The loader object must have a child named particleName, since the result of
					// FindChild is dereferenced.
					effect = Instantiate<GameObject>(effectLoader.transform.FindChild(particleName).gameObject);
					effect.name = particleName;
				}
				else
				{
					effect = child.gameObject;
				}
				effect.transform.SetParent(head);
				effect.transform.localPosition = new Vector3(0f, 0f, 0f);
				ParticleSystem particle_System = effect.GetComponent<ParticleSystem>();
				particle_System.Play();
			}
		}
		/// <summary>
		/// Stops the named particle under the head without destroying it; the particle must already
		/// be there, as FindChild's result is dereferenced.
		/// </summary>
		public void ResetParticle(GameObject go, GameObject effectLoader, string particleName)
		{
			Transform head = null;
			Transform[] transform = go.GetComponentsInChildren<Transform>();
			foreach (Transform tran in transform)
			{
				if (tran.name == "head")
				{
					head = tran;
					break;
				}
			}
			if (head == null)
			{
				return;
			}
			GameObject effect = head.FindChild(particleName).gameObject;
			{
				ParticleSystem particle_System = effect.GetComponent<ParticleSystem>();
				particle_System.Stop();
			}
		}
		/// <summary>
		/// Searches the head renderers' materials for the face shader and sets parameter on that
		/// material; if no material uses the shader, nothing changes. The inner break stops at the
		/// first match per renderer, but later renderers are still searched, so the match from the
		/// last renderer that has one is used.
		/// </summary>
		public void SetShaderParameter(GameObject go, GameObject effectLoader, string parameter, float value)
		{
			AvatarParent avatar = go.GetComponent<AvatarParent>();
			SkinnedMeshRenderer[] head = avatar.GetHeadSkinnedMeshRenderer();
			Material material = null;
			foreach (var renderer in head)
			{
				// Reading renderer.materials hands back per-renderer instances, so the change does
				// not reach the shared material asset.
				var materials = renderer.materials;
				foreach (var m in materials)
				{
					if (m.shader.name == "Custom/CH_ADDMask_Unlit_Face")
					{
						material = m;
						break;
					}
				}
			}
			if (material == null)
			{
				return;
			}

			// _Cheek1 is stored inverted, so a value of 0.3 is written as 0.7.
			if (parameter == "_Cheek1")
			{
				value = 1.0f - value;
			}

			material.SetFloat(parameter, value);
		}
		/// <summary>
		/// Entry of the particle chain: SetParticle3 waits for effectLoader_ to load particleName,
		/// then SetParticle4 builds and places it. The particle therefore appears only after the
		/// load finishes, not when this returns.
		/// </summary>
		public void SetParticle2(GameObject go, GameObject effectLoader, string particleName)
		{
			StartCoroutine(SetParticle3(go, effectLoader, particleName));
		}
		public IEnumerator SetParticle3(GameObject go, GameObject effectLoader, string particleName)
		{
			yield return StartCoroutine(effectLoader_.LoadObject(particleName));
			SetParticle4(go, effectLoader, particleName);
		}
		/// <summary>
		/// Type, Position and TargetAvatarIndex are read when the load completes, so changing them
		/// between PlayEffect and the end of the load changes placement.
		/// </summary>
		public void SetParticle4(GameObject go, GameObject effectLoader, string particleName)
		{
			List<GameObject> effects = null;
			GameObject particle = MakeEffect(Position, ref effects, particleName);
			// In 2D the particle becomes a child of go at local Position.
			if (Type == EffectType.Effect2D) particle.transform.SetParent(go.transform);
			if (Type == EffectType.Effect2D) particle.transform.localPosition = Position;

			if (Type == EffectType.Effect3D)
			{
				GameObject parent = GetEffectParent(go);
				if (parent == null) return;
				// Per-avatar node named Avatar plus a three-digit index, so index 7 gives
				// Avatar007; it is created on the UI layer when missing.
				Transform effectRoot = parent.transform.Find("Avatar" +this.TargetAvatarIndex.ToString("000"));
				if (effectRoot == null)
				{
					effectRoot = new GameObject().transform;
					effectRoot.transform.gameObject.name = "Avatar" + this.TargetAvatarIndex.ToString("000");
					effectRoot.transform.gameObject.layer = LayerMask.NameToLayer("UI");
					effectRoot.SetParent(parent.transform);
					effectRoot.transform.localScale = new Vector3(1f, 1f, 1f);

				}
				particle.transform.SetParent(effectRoot);
				// This second SetParent overrides the first, so the particle ends as a direct
				// child of the Effect node, which is where ResetParticle2 finds it by name.
				particle.transform.SetParent(parent.transform);
				particle.transform.localPosition = Position;
			}
			// The object needs a ParticleSystem on its root, since the component is used without a
			// check.
			ParticleSystem particle_System = particle.GetComponent<ParticleSystem>();
			particle_System.Play();

		}
		/// <summary>
		/// Finds the particle by name where SetParticle4 put it (under go for 2D, under the Effect
		/// node for 3D), then stops and destroys it. A missing particle is ignored.
		/// </summary>
		public void ResetParticle2(GameObject go, GameObject effectLoader, string particleName)
		{
			List<GameObject> effects = null;
			GameObject particle3 = GetEffect(go, particleName, ref effects, false);
			if (particle3 == null)
			{
				return;
			}
			ParticleSystem p_System = particle3.GetComponent<ParticleSystem>();
			p_System.Stop();
			Destroy(particle3);
		}
		/// <summary>
		/// Always calls GetEffect in make mode with no target object, so the result is the effect
		/// loader's loaded object, renamed and adjusted.
		/// </summary>
		private GameObject MakeEffect(Vector3 position, ref List<GameObject> effects, string particleName)
		{
			GameObject go = GetEffect(null, particleName, ref effects, true);
			if ((bool)go)
			{
				return go;
			}
			return go;
		}
		/// <summary>
		/// Returns the first descendant named head, which may be go itself, or null.
		/// </summary>
		private Transform GetHead(GameObject go)
		{
			Transform head = null;
			Transform[] transform = go.GetComponentsInChildren<Transform>();
			foreach (Transform tran in transform)
			{
				if (tran.name == "head")
				{
					head = tran;
					break;
				}
			}
			return head;
		}
		/// <summary>
		/// With make false it only searches, using Type to pick the 2D or 3D location. With make
		/// true the search is skipped and the loader's current result object is prepared.
		/// </summary>
		private GameObject GetEffect(GameObject go, string particleName, ref List<GameObject> effects, bool make)
		{
			GameObject effect = null;
			if (!make)
			{
				//エフェクトを取得
				if (Type == EffectType.Effect2D)
				{
					Transform child = go.transform.Find(particleName);
					if (child != null)
					{
						effect = child.gameObject;
					}
				}

				//3D
				//エフェクト用の親
				if (Type == EffectType.Effect3D)
				{
					GameObject parent = GetEffectParent(go);
					Transform transform = parent.transform;
					if (transform != null)
					{
						Transform child = transform.Find(particleName);
						if (child != null)
						{
							effect = child.gameObject;
						}
					}
				}
			}

			//作るとき
			if (make && effect == null)
			{
				// The loader's result object is used as is and renamed, so later lookups by
				// particleName find it.
				effect = effectLoader_.resultGameObject_;
				effect.name = particleName;
				// sign keeps its orientation; other 2D effects are turned 180 degrees about their
				// own up axis.
				if (particleName == "sign")
				{
				}
				else if (Type == EffectType.Effect2D)
				{
					effect.transform.Rotate(effect.transform.up, 180.0f);
				}
				float scale = 1.0f;
				string layer = string.Empty;
				if (Type == EffectType.Effect2D)
				{
					layer = "UI";
					scale = DefaultScale2D * Scale2D;
				}
				else
				{
					scale = 1.0f;
					layer = "OutGameAvatarLayer";
				}
				Transform[] effectTransform = effect.GetComponentsInChildren<Transform>();
				// Every transform in the hierarchy, root included, is scaled, so world size
				// compounds with depth: at scale 2 the root grows 2 times, its child 4 times and a
				// grandchild 8 times.
				foreach (Transform tran in effectTransform)
				{
					//3DがDestroyされるとnullになる
					tran.gameObject.layer = LayerMask.NameToLayer(layer);
					tran.localScale *= scale;
				}
				ParticleSystem[] effectParticle = effect.GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem particle in effectParticle)
				{
					// Start color is forced to opaque white. delusion gets one particle shader and
					// every other effect gets another, each looked up by name at run time.
					particle.startColor = new Color(1f, 1f, 1f, 1f);
					if (particleName == "delusion")
					{
						particle.GetComponent<Renderer>().material.shader = Shader.Find("Mobile/Particles/AlphaBlended2960");
					}
					else
					{
						particle.GetComponent<Renderer>().material.shader = Shader.Find("Mobile/Particles/AlphaBlended3010");
					}

					if (Type == EffectType.Effect2D)
					{
						// In 2D the particle start size is scaled as well, on top of the transform
						// scaling.
						particle.startSize *= scale;
					}
				}
				MeshRenderer[] effectMeshRenderer = effect.GetComponentsInChildren<MeshRenderer>();
				foreach (MeshRenderer renderer in effectMeshRenderer)
				{
					// Mesh renderers in the effect also get the second particle shader; reading
					// .material gives each renderer its own material instance.
					renderer.material.shader = Shader.Find("Mobile/Particles/AlphaBlended3010");
				}
			}
			return effect;
		}

		/// <summary>
		/// スクリーンエフェクト
		/// </summary>
		public void SetScreenEffect(GameObject go,string effectName,bool flagPosition = true)
		{
			// Requires TheaterScene_UI Root to contain TheaterEffects with a child named
			// effectName, since each lookup is dereferenced directly.
			GameObject effectsRoot = GameObject.Find("TheaterScene_UI Root").transform.FindChild("TheaterEffects").gameObject;
			GameObject effectChild = effectsRoot.transform.FindChild(effectName).gameObject;
			if (flagPosition)
			{
				// With flagPosition, 2D takes go's world x and 3D takes Position.x as a local x; y
				// and z are set to 0 in both cases.
				if (Type == EffectType.Effect2D) effectChild.transform.position = new Vector3(go.transform.position.x, 0f,0f);
				if (Type == EffectType.Effect3D) effectChild.transform.localPosition = new Vector3(Position.x, 0f, 0f);
			}
			Animator animator = effectChild.GetComponent<Animator>();
			// The Animator's isOn bool drives the effect, and ResetScreenEffect clears it.
			animator.SetBool("isOn", true);
		}

		public void ResetScreenEffect(string effectName)
		{
			GameObject effectsRoot = GameObject.Find("TheaterScene_UI Root").transform.FindChild("TheaterEffects").gameObject;
			GameObject effectChild = effectsRoot.transform.FindChild(effectName).gameObject;
			Animator animator = effectChild.GetComponent<Animator>();
			// isOn is cleared only when it is set.
			if (animator.GetBool("isOn"))
			{
				animator.SetBool("isOn", false);
			}
		}

		/// <summary>
		/// Starts LoadObject as a coroutine and returns at once; completion is reported through
		/// EndAction.
		/// </summary>
		public void SampleSetupObject(GameObject parent, string filename, System.Action EndAction)
		{
			StartCoroutine(LoadObject(parent, filename, EndAction));
		}

		/// <summary>
		/// On a failed load this logs the error and calls EndAction, like the camera
		/// loader.
		/// </summary>
		private IEnumerator LoadObject(GameObject parent, string filename,Action EndAction = null)
		{
			//assetBundle受け取り
			BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct();
			tempStruct.urlPart_ = filename;

			// Waits for the bundle named by filename; the asset inside it must have the same name.
			yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempStruct, false));

			if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
			{
				Debug.Error(filename + " ScriptBGLoadError: " + baseAssetBundleLoader_.loadError_);
				if (EndAction != null)
				{
					EndAction.Invoke();
				}
				yield break;
			}

			GameObject bgObj = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject>(filename);

			if (bgObj != null)
			{
				bgObj_ = Instantiate<GameObject>(bgObj);
				// worldPositionStays false keeps the prefab's local transform relative to parent.
				// Only one instance is tracked, so a second load before SampleCleanupObject leaves
				// bgObj_ pointing at the new one only.
				bgObj_.transform.SetParent(parent.transform, false);

				triger_ = bgObj_.GetComponent<StartAnimationFinishTriger>();
				if (triger_ == null)
				{
					triger_ = bgObj_.AddComponent<StartAnimationFinishTriger>();
				}
				// On success EndAction is not invoked here. It is handed to the
				// StartAnimationFinishTriger, which is added when the prefab lacks one.
				triger_.onStartAnimationFinished_ = EndAction;
			}
			else
			{
				Debug.Error("bgObject is not found: " + tempStruct.urlPart_);
				// Logs every asset in the bundle so the name mismatch can be traced.
				AssetBundleLoader.AbstructAssetBundleLoaderBehavior.LogAllObject(baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets());
				if (EndAction != null)
				{
					EndAction.Invoke();
				}
			}
		}

		public void SampleCleanupObject()
		{
			// Unloads the bundle first, then destroys the instance if there is one.
			baseAssetBundleLoader_.UnloadAssetBundleContiner();
			if (bgObj_ != null)
			{
				Destroy(bgObj_);
				bgObj_ = null;
			}
		}

		/// <summary>
		/// Animator of the loaded camera, taken from its root or else from a child; null until a
		/// load succeeds and again after cleanup.
		/// </summary>
		public Animator loadedCameraAnimator_ { get; private set; }

		public void LoadCameraObject(GameObject parent, string filename, System.Action EndAction)
		{
			StartCoroutine(loadCameraObject(parent, filename, EndAction));
		}


		/// <summary>
		/// Resets the message counter and destroys any previous camera before loading, so each
		/// camera's Animator counts from 1.
		/// </summary>
		private IEnumerator loadCameraObject(GameObject parent, string fileName, Action endAction)
		{
			currentAnimatorMessageCount_ = 0;
			if (loadedCameraObject_ != null)
			{
				Destroy(loadedCameraObject_);
			}
			loadedCameraAnimator_ = null;

			//assetBundle受け取り
			BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct();
			tempStruct.urlPart_ = fileName;
			yield return StartCoroutine(cameraAssetBundleLoader_.LoadAssetBundle(tempStruct, false));

			if (cameraAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
			{
				Debug.Error(fileName + " ScriptCameraLoadError: " + cameraAssetBundleLoader_.loadError_);
				if (endAction != null)
				{
					endAction.Invoke();
				}
				yield break;
			}

			GameObject loadedObj = cameraAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject>(fileName);
			if (loadedObj != null)
			{
				loadedCameraObject_ = Instantiate<GameObject>(loadedObj);
				loadedCameraAnimator_ = loadedCameraObject_.GetComponent<Animator>();
				if (loadedCameraAnimator_ == null)
				{
					//親に持ってる場合
					loadedCameraAnimator_ = loadedCameraObject_.GetComponentInChildren<Animator>();
				}
			}
			else
			{
				// When no asset matches by name, every GameObject in the bundle whose name equals
				// fileName is instantiated; if several match, the last one sets
				// loadedCameraObject_.
				Debug.Error("Camera is not found: " + fileName);
				UnityEngine.Object[] loadedArray = cameraAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
				foreach (UnityEngine.Object obj in loadedArray)
				{
					if (obj.GetType() == typeof(GameObject) && obj.name == fileName)
					{
						loadedCameraObject_ = Instantiate(obj) as GameObject;
						loadedCameraAnimator_ = loadedCameraObject_.GetComponent<Animator>();
						if (loadedCameraAnimator_ == null)
						{
							//親に持ってる場合
							loadedCameraAnimator_ = loadedCameraObject_.GetComponentInChildren<Animator>();
						}
					}
				}
			}
			// endAction runs after success and after the not-found path; the load-error path has
			// already called it above.
			if (endAction != null)
			{
				endAction.Invoke();
			}
		}

		public void CleanUpLoadCameraObje()
		{
			cameraAssetBundleLoader_.UnloadAssetBundleContiner();

			loadedCameraAnimator_ = null;
			if (loadedCameraObject_ != null)
			{
				Destroy(loadedCameraObject_);
				loadedCameraObject_ = null;
			}
		}

		/// <summary>
		/// The counter goes up before it is sent, so the first call after a load sets MessageCount
		/// to 1 and fires isNext. With no camera Animator only the counter moves.
		/// </summary>
		public void OnMessageEndOrScriptEnd()
		{
			currentAnimatorMessageCount_++;

			if (loadedCameraAnimator_ != null)
			{
				loadedCameraAnimator_.SetInteger("MessageCount", currentAnimatorMessageCount_);
				loadedCameraAnimator_.SetTrigger("isNext");
			}
		}

		/// <summary>
		/// Resets the counter and releases both the camera and the background bundles and
		/// instances.
		/// </summary>
		public void CleanUp()
		{
			//sample
			currentAnimatorMessageCount_ = 0;

			CleanUpLoadCameraObje();
			SampleCleanupObject();

		}
	}
}
