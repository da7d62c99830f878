/*
 * Drives the on-screen character of a story event as a singleton that persists across scene loads.
 * For the avatar selected by SetupAvatar, it loads the model, animator controller, motions and a
 * per-avatar sight-control CSV. It then places that avatar in front of a render-texture camera and
 * plays body, facial, lip-sync and effect animations on it. Nearly every method looks the avatar
 * up in the shared avatar-parent manager by the current index, so SetupAvatar must run before the
 * model and motion calls. Camera placement is derived from the camera mode, type, distance and
 * member count, and changing most of these recomputes it straight away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion;
using Valdezo.Debug;
using Valdezo.Scene;

namespace Valdezo.EventScript
{
	/// <summary>
	/// ストーリーシーン内の表示部分を担当するクラス
	/// </summary>
	public class ScriptCharacter : Singleton<ScriptCharacter>
	{
        /// <summary>
        /// Only declares the two lip-sync kinds, with Message as 0 and Voice as 1; the matching 0/1
        /// priority used by SetLipSync(bool,bool) is passed as a plain int.
        /// </summary>
        public enum LipSyncType
        {
            Message=0,
            Voice,
        }

        /// <summary>
        /// カメラの状態
        /// </summary>
		public enum CameraMode
		{
            Story=0,        //ストーリー用
            Menu,           //メニュー用
		}
		/// <summary>
		/// Selects the camera layout. Story uses SetScriptCamera's depth table. Menu uses
		/// SetMenuCamera's per-type tables, and SetVisible then only turns the renderer on without
		/// positioning.
		/// </summary>
		private CameraMode cameraMode_=CameraMode.Story;

        /// <summary>
        /// カメラの種類
        /// </summary>
		public enum CameraType
		{
			Default=0,		//バストショット
			BustUp,			//アップ
			WaistUp,		//ウェストショット
			KneeUp,			//膝までショット
			AllBody,		//全身
			BustUpUp,		//アップ
            NearWaistUp,	//アップウェストショット

		}
		/// <summary>
		/// Used only in Menu mode, as a direct index into SetMenuCamera's seven-entry depth and
		/// height arrays, one entry per enum value in declaration order.
		/// </summary>
		private CameraType cameraType_=CameraType.Default;

        /// <summary>
        /// カメラで写る距離
        /// </summary>
		public enum CameraDistance
		{
			Long=0,			//奥
			Middle,			//中央
			Short,			//近い
			Near,			//とても近い
		}
		/// <summary>
		/// Mapped to cameraIndex_ 0 to 3 (Long to Near), which selects the column in the offset,
		/// depth and height tables.
		/// </summary>
		private CameraDistance cameraDistance_=CameraDistance.Middle;
		/// <summary>
		/// Used unchanged as the row index into the five-row tables in SetVisible and
		/// SetScriptCamera, so only 0 to 4 are accepted; any larger value throws
		/// IndexOutOfRangeException there.
		/// </summary>
		private int memberCount_=1;					//メンバー数


		/// <summary>
		/// Indexed by the posIndex given to SetDisplayOn (0 to 4). Each slot holds the full
		/// currentIndex_, not the modulo-1000 value, so it matches the keys used with the avatar
		/// manager.
		/// </summary>
		private int[] positionIndex_=new int[5]{0,0,0,0,0};//立ち位置にあるキャラクターの番号 0の場合は誰もいない
		/// <summary>
		/// The full id is the key for the avatar-parent manager. GetAvatarIndex reduces it modulo
		/// 1000 for CSV and master-data lookups.
		/// </summary>
		private int currentIndex_=0;					//処理対象のアバターID
		private int headCostumeId_=0;					//現在表示中の頭のマスター(コスチューム)ＩＤ
		private int bodyCostumeId_=0;					//現在表示中の体のマスター(コスチューム)ＩＤ
		private int shoeCostumeId_=0;					//現在表示中の靴のマスター(コスチューム)ＩＤ

		private bool setup_=false;						//モデルセットアップ完了

        /// <summary>
        /// Column index 0 to 3 into the camera tables. It is recomputed from the distance before
        /// each use.
        /// </summary>
        private int cameraIndex_=0;                     //カメラ切り替え用
        private StroyMotionLoader storyMotionLoader_=null;
        private StoryAnimationControllerLoader controllerLoader_=null;
        /// <summary>
        /// Motion ids in the order they were loaded; a motion's position in this list is its clip
        /// index in the override controller (see GetMotionId).
        /// </summary>
        private List<int> motionList_=null;
		private EffectLoader effectLoader_;
		//rotationValue
		private List<string[]> csvSightControl=null;

		/// <summary>
		/// offsetHeight.y is the height correction from GetBottomOffset, and offsetMove is the last
		/// value from the iTween move. UpdatePosition sets the avatar's local position to their
		/// sum.
		/// </summary>
		private Vector3 offsetHeight=new Vector3(0, 0, 0);
		private Vector3 offsetMove=new Vector3(0, 0, 0);

		/// <summary>
		/// Invoked from StartNextMotion with a running counter, not with the motion index the
		/// avatar reports.
		/// </summary>
		private System.Action <int> NotificationMotionEnd=null;
		private int notificationMotionIndex=0;

        /* 親コンポーネント */
		#region function

        /* アクセサ */
        #region accessor
        /// <summary>
        /// カメラモードを設定する
        /// </summary>
		public CameraMode CmrMode
		{
			get{return cameraMode_;}
			set{cameraMode_=value;}
		}
        /// <summary>
        /// カメラタイプを設定する
        /// </summary>
		public CameraType CmrType
		{
			get{return cameraType_;}
			// Assigning through this property recomputes the camera immediately. SetCameraType
			// below only stores the value, so the camera changes at the next SetCamera.
			set{cameraType_=value;SetCamera();}
		}
        /// <summary>
        /// カメラタイプを設定する
        /// </summary>
		public void SetCameraType(CameraType cmrType)
		{
			cameraType_=cmrType;
		}
        /// <summary>
        /// カメラ距離を設定する
        /// </summary>
		public CameraDistance CmrDistance
		{
			get{return cameraDistance_;}
			set{cameraDistance_=value;SetCamera();}
		}
        /// <summary>
        /// メンバー数を設定する
        /// </summary>
		public int MemberCount
		{
			get{return memberCount_;}
			set{memberCount_=value;SetCamera();}
		}
        /// <summary>
        /// 処理しているキャラクターのインデックスを返す。1000を超えた場合はCSVのレコードに応じて余りを返す
        /// </summary>
        private int GetAvatarIndex()
        {
            // For example, 1023 gives 23 and 900 stays 900. The reduced value is what CsvFile and
            // master data are queried with.
            return (currentIndex_%1000);
        }
        /// <summary>
        /// 処理しているキャラクターのインデックスを返す
        /// </summary>
        private int GetCurrentIndex()
        {
            return (currentIndex_);
        }
        /// <summary>
        /// リップシンク機能が有効かどうか
        /// </summary>
        public bool LipSyncEnable{get;set;}        
        /// <summary>
        /// リップシンクの種類
        /// </summary>
        public LipSyncType LipSyncTypeValue{get;set;}
        /// <summary>
        /// モデルロード時の失敗処理
        /// </summary>
		private void ErrorAction (System.String str, Valdezo.Utility.AssetBundleLoadError error)
		{
		}

        /// <summary>
        /// 顔の設定数値
        /// </summary>
        public int HorizontalOffset{get;set;}
		#endregion

		/// <summary>
		/// Resets the counter, so the first notification after registering passes 0.
		/// </summary>
		public void SetNotificationMotionEnd(System.Action <int> motionEnd)
		{
			NotificationMotionEnd=motionEnd;
			notificationMotionIndex=0;
		}
		public IEnumerator SetupEffect2(string name)
		{
            // Waits for the named effect to finish loading, then plays effect index 1 on the
            // current avatar.
            yield return StartCoroutine(effectLoader_.LoadObject(name));
            PlayEffect(1);
		}
		public void Dummy()
		{
            ScriptEffect.Instance.InitializeLoader();
        }
        /// <summary>
        /// シーケンス開始時の処理
        /// </summary>
		public override void OnInitialize ()
		{
			// The loaders are created and initialised before the position slots are cleared.
			// DontDestroyOnLoad then keeps this object and its loader components alive across
			// scene changes.
			InitializeLoader();

            // その他初期化
            Setup();

            DontDestroyOnLoad(this);
		}
        /// <summary>
        /// シーケンス終了時の処理
        /// </summary>
		public override void OnFinalize ()
		{
        }
        /// <summary>
        /// ローダーを作成する
        /// </summary>
		private void InitializeLoader()
		{
			GameObject obj=gameObject;
            // Loader components are added only once and reused, but Initialize is called again on
            // every call.
            if (storyMotionLoader_==null)
            {
			    storyMotionLoader_=obj.AddComponent<StroyMotionLoader>();
            }

			storyMotionLoader_.Initialize(ErrorAction,null);

            if (controllerLoader_==null)
            {
                controllerLoader_=obj.AddComponent<StoryAnimationControllerLoader>();
            }
			controllerLoader_.Initialize(null,null);

            if (effectLoader_==null)
            {
                effectLoader_=obj.AddComponent<EffectLoader>();
            }
			effectLoader_.Initialize(null,null);
		}

        /// <summary>
        /// セットアップを実行する
        /// </summary>
		public void Setup()
		{
            // Zero marks a slot as empty, so this removes every character from the stage
            // bookkeeping without touching the avatars themselves.
            for( int i=0;i<positionIndex_.Length;i++)
            {
                positionIndex_[i]=0;
            }
		}
        /// <summary>
        /// シーケンス終了出来る状態にする
        /// </summary>
		public void Cleanup()
		{
		}

        /// <summary>
        /// 処理中の動作をキャンセルする
        /// </summary>
		protected IEnumerator coroutineSetupModel;
        protected IEnumerator coroutineInitMotion;
		public void Cancel()
		{
            // Only the two stored coroutines are stopped, and each field is cleared so a second
            // Cancel does nothing.
            if (coroutineSetupModel!=null)
                {StopCoroutine(coroutineSetupModel);coroutineSetupModel=null;}
            if(coroutineInitMotion!=null)
                {StopCoroutine(coroutineInitMotion);coroutineInitMotion=null;}
        }

        /// <summary>
        /// 使用するコスチュームがＲ衣装かＳＲ衣装か返す
        /// </summary>
        /// <param name="index">コスチュームIndex</param>
        /// <param name="status">コスチュームデータ上書き用</param>
		private void SetCostumeStatus(int index, ref CostumeStatus status)
		{
            // Any value other than the exact string "R" in the head column is treated as SR.
            if (CsvFile.Instance.GetHead(GetAvatarIndex(),index)=="R")
            {
                status.Rarity_=CostumeStatus.Rarity.R;
            }
            else
            {
                status.Rarity_=CostumeStatus.Rarity.SR;
            }
            status.Id_=index;
		}

        /// <summary>
        /// 着せかえる際の制作番号を指定する
        /// </summary>
        /// <param name="id">Id.</param>
		public void SetupAvatar(int id)
		{
			Valdezo.Debug.Log.DebugIM("CurrentIndex : "+id.ToString());
			// Takes effect for every later call, because each method resolves its avatar through
			// this index.
			currentIndex_=id;
		}
        /// <summary>
        /// アバターIdを返す
        /// </summary>
        /// <returns>The avatar identifier.</returns>
		public int GetAvatarId()
		{
			return currentIndex_;
		}

        /// <summary>
        /// 既に着けているコスチュームID取得
        /// </summary>
        /// <returns></returns>
		public int GetHeadCostumeId()
		{
			return headCostumeId_;
		}
		public int GetBodyCostumeId()
		{
			return bodyCostumeId_;
		}
		public int GetShoeCostumeId()
		{
			return shoeCostumeId_;
		}

        /// <summary>
        /// スクリプト用のモデルをセットアップする
        /// </summary>
        public void SetupModelForScriptSC(int costumeHeadId,int costumeBodyId,int costumeShoeId)
        {
            // Fire-and-forget wrapper; callers can poll IsSetup to learn when loading has ended.
            StartCoroutine(SetupModelForScript(costumeHeadId,costumeBodyId,costumeShoeId));
        }
        /// <summary>
        /// スクリプト用のモデルをセットアップする
        /// </summary>
        public IEnumerator SetupModelForScript(int costumeHeadId,int costumeBodyId,int costumeShoeId)
		{
            // Converts costume row numbers into master ids through the CSV. A non-numeric cell
            // makes int.Parse throw FormatException before any loading starts.
            int id0=int.Parse(CsvFile.Instance.GetHead(GetAvatarIndex(),costumeHeadId));
            int id1=int.Parse(CsvFile.Instance.GetBody(GetAvatarIndex(),costumeBodyId));
            int id2=int.Parse(CsvFile.Instance.GetShoe(GetAvatarIndex(),costumeShoeId));
            yield return StartCoroutine(SetupModel(id0,id1,id2));
		}

        /// <summary>
        /// モデルをセットアップする
        /// </summary>
		public void SetupModelForMasterId(int costumeHeadId,int costumeBodyId,int costumeShoeId)
		{
            StartCoroutine(SetupModel(costumeHeadId,costumeBodyId,costumeShoeId));
		}
		public IEnumerator SetupModel(int id0,int id1,int id2)
		{
            // The enumerator is kept so that Cancel can stop this load.
            coroutineSetupModel=SetupModelLocal(id0,id1,id2);
            yield return StartCoroutine(coroutineSetupModel);
		}
		public IEnumerator SetupModelLocal(int id0,int id1,int id2)
		{
			// setup_ stays false for the whole load and is set back to true on every failure path,
			// so a waiter on IsSetup is always released.
			setup_=false;
			//idが0の場合はデフォルトのものを使う
            if(id0==0) {id0=int.Parse(CsvFile.Instance.GetHead(GetAvatarIndex(),0));}
            if(id1==0) {id1=int.Parse(CsvFile.Instance.GetBody(GetAvatarIndex(),0));}
            if(id2==0) {id2=int.Parse(CsvFile.Instance.GetShoe(GetAvatarIndex(),0));}

			// The resolved ids, including the defaults substituted above, are stored so
			// GetHeadCostumeId and the other getters report what was actually requested.
			headCostumeId_=id0;
			bodyCostumeId_=id1;
			shoeCostumeId_=id2;
            // Requires a child named "Texture" under the common UI avatar. The texture is moved to
            // the current HorizontalOffset before the model appears.
            GameObject obj=Scene.CommonUI.CommonUIManager.Instance_.Avatar_.transform.FindChild("Texture").gameObject;
            obj.GetComponent<UITexture>().transform.localPosition=new Vector2(HorizontalOffset,0);
            AvatarRenderTexture.AvatarRenderTextureManager.Instance.OnDisplayActive(obj.GetComponent<UITexture>(),new Vector2(HorizontalOffset,0));
            // The tuple is keyed by the full currentIndex_, so later GetObject and
            // ReleaseAvatarObject calls must use the same full index.
            LoadModelIdTuple tuple=new LoadModelIdTuple ();
            tuple.headCostumeMasterId_=id0;
            tuple.bodyCostumeMasterId_=id1;
            tuple.shoeCostumeMasterId_=id2;
            tuple.masterAvatarId_=currentIndex_;
            bool isLoadFail=false;
            // The model is loaded at height 10 and moved to the origin only after it has loaded
            // successfully. Any call of the error callback marks the load as failed even if an
            // object was created.
            yield return StartCoroutine(AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.LoadModelObject(new Vector3(0,10,0),tuple,(arg1, arg2) =>{
                isLoadFail=true;
            }));
            AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(tuple.masterAvatarId_);
            
            // On failure, setup_ is set so waiters are released, and a partly created avatar is
            // released from the manager.
            if(avatar==null || isLoadFail)
            {
                Dbg.Error("LoadAvatar is NULL: "+tuple);
                setup_=true;
                if (avatar!=null){AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(tuple.masterAvatarId_);}
                yield break;
            }
            //アバターRenderTexture用 Scriptの際には利用しないように
            avatar.SetRendererEnableVlaue(false);
            avatar.gameObject.transform.localPosition=new Vector3(0,0,0);


            // Height, head height and waist height are measured only for an avatar that is not
            // carried over, so a carried-over avatar keeps its earlier values.
            if(!avatar.IsCarrayOver)
            {
                avatar.avatarParentUtility_.Height    = GetTop();
                avatar.avatarParentUtility_.HeadHeight    = GetPartHeight("head");
                avatar.avatarParentUtility_.WaistHeight    = GetPartHeight("spine3");
            }

            SetDefaultCheek();

                // The controller is loaded after the cheek value is applied. Its isSuccess_ flag
                // decides whether the load continues.
                yield return StartCoroutine(controllerLoader_.LoadStoryAnimatorController());

            if (!controllerLoader_.isSuccess_)
            {
                Dbg.Error("LoadAvatar is NULL: "+tuple);
                setup_=true;
                if (avatar!=null){AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(tuple.masterAvatarId_);}
                yield break; 
            }
            // The avatar is looked up again after the asynchronous controller load. This path sets
            // setup_ without calling release, because there is nothing left to release.
            avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(tuple.masterAvatarId_);
            
            if(avatar==null)
            {
                Dbg.Error("After Load AnimatorController. Avatar is NULL: "+tuple);
                setup_=true;
                yield break;
            }
                // Body and shoe share the same loaded controller. SetupMotion then clears these
                // and installs the override controller built from the loaded clips.
                avatar.bodyAnimator_.runtimeAnimatorController=controllerLoader_.resultAnimatorController_;
                avatar.shoeAnimator_.runtimeAnimatorController=controllerLoader_.resultAnimatorController_;
                //モーション設定
                SetupMotion();

                //こうすると、OnAnimatorIKでエラー（null reference）が出なくなる。
                for( int i=0;i<6;i++)
                {
                    yield return null;
                }
            
                // Looked up again after the six waited frames, with the same null handling as
                // above.
                avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(tuple.masterAvatarId_);
            
                if(avatar==null)
                {
                    Dbg.Error("After Tポーズ対策. Avatar is NULL: "+tuple);
                    setup_=true;
                    yield break;
                }


                // Routes the avatar's end-motion, update and late-update callbacks through its
                // utility before that utility is bound to this avatar and index.
                avatar.avatarParentEndMotinoAction_=avatar.avatarParentUtility_.EndMotion;
                avatar.updateAction_=avatar.avatarParentUtility_.UpdateAction;
                avatar.lateUpdateAction_=avatar.avatarParentUtility_.LateUpdateAction;
                avatar.avatarParentUtility_.SetAvatarParent(GetCurrentIndex(),avatar);
                //アバターがセットアップされたあとに利用する
                avatar.avatarParentUtility_.StartNextMotion=StartNextMotion;
			    // Camera moves requested by the avatar's motions go to the ScriptCamera gacha
			    // camera.
			    avatar.avatarParentUtility_.StartCameraMotion=Singleton<ScriptCamera>.Instance.ChangeGachaCamera;

                if(avatar.gameObject!=null)
                {
                    avatar.avatarParentUtility_.SetLookAt(avatar.gameObject);
                }

			    avatar.SetRendererEnableVlaue(false);
			    // The camera's current local z is passed in so the texture placement and facing
			    // use the camera as it is now.
			    InitializeAvatarPosition(AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition.z);
			    // Motion id 1 is made the idle motion. If 1 is not in motionList_, GetMotionId
			    // still returns 0, which is clip 0.
			    SetWaitMotion(1);
                offsetHeight=new Vector3(0,0,0);
                offsetMove=new Vector3(0,0,0);
                // The sight-control table is loaded before setup_ becomes true, so motions started
                // after IsSetup reports true can use it.
                yield return StartCoroutine(LoadCsv());
			    setup_=true;
		}

		public void SetDefaultCheek()
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());

			if(avatar==null)
			{return;}
			// Uses the first master row whose Avatar_id equals the reduced index. For example,
			// Cheek_ratio 75 gives 0.75 and 150 is clamped to 1. No match leaves the shader
			// untouched.
			foreach(MasterAvatar data in Valdezo.Data.DataManager.MasterData.MasterAvatar)
			{
				if(GetAvatarIndex()==data.Avatar_id)
				{
					float value=(float)data.Cheek_ratio;
					value=value/100;
					value=Mathf.Clamp(value,0,1);
					SetShaderParameter(avatar,"_Cheek1",value);
					break;
				}
			}
		}

		public void SetShaderParameter(AvatarRenderTexture.AvatarParent avatar, string parameter, float value)
		{
			// Searches every head renderer for the face shader. The inner break ends only the
			// current renderer, so when several renderers match, the last one found wins.
			SkinnedMeshRenderer[] skinnedMeshRenderer = avatar.GetHeadSkinnedMeshRenderer();

			Material material = null;

            if(skinnedMeshRenderer==null)
            {Log.Error("頬染めのmeshが見当たりません");return;}

			foreach (SkinnedMeshRenderer renderer in skinnedMeshRenderer)
			{
				Material [] materials = renderer.materials;
				foreach (Material mat in materials)
				{
					if(mat.shader.name == "Custom/CH_ADDMask_Unlit_Face"){
						material = mat;
						break;
					}
				}
			}

            if(material==null)
            {
                return;
            }

			//ShaderField is reverse. because Unity Shader is limit.
			if (parameter == "_Cheek1") {
				value = 1-value;
			}
			// Continuing the cheek example, 0.75 is written as 0.25 and a clamped 1 is written as
			// 0.
			material.SetFloat (parameter, value);
		}

        public void InitializeEyeRotation()
        {
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
            if (avatar)
            {
                avatar.InitializeEyeRotation();
            }
        }
        /// <summary>
        /// Does nothing when the current avatar is not loaded; otherwise it restores motion id 1 as
        /// the idle motion.
        /// </summary>
        public void ResetWaitMotion()
        {
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
            if (avatar)
            {
                SetWaitMotion(1);
            }
        }
        /// <summary>
        /// Both arguments are ignored. Each call forwards the next counter value (0, 1, 2 and so
        /// on) to the registered callback, if there is one.
        /// </summary>
        public void StartNextMotion(int index,int motionIndex)
        {
            if(NotificationMotionEnd!=null)
            {
                NotificationMotionEnd(notificationMotionIndex);
                notificationMotionIndex++;
            }
        }

		/// <summary>
		/// Rewrites the caller's list in place from motion ids to clip indices through GetMotionId,
		/// so the list no longer holds motion ids after the call.
		/// </summary>
		public void SetNextMotion(List<int> list)
		{
			//モーションのインデックスに合わせて、バンドル内のクリップ数のインデックスへ変更してセットする。
			for(int i=0;i<list.Count;i++)
			{
				list[i]=GetMotionId(list[i]);
			}
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			avatar.avatarParentUtility_.SetNextMotion(list);
			avatar.avatarParentEndMotinoAction_=avatar.avatarParentUtility_.EndMotion;
		}

		public void SetNextCameraMotion(List<int> list)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			avatar.avatarParentUtility_.SetNextCameraMotion(list);
		}

		public void SetNextFacialMotion(List<int> list)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			avatar.avatarParentUtility_.SetNextFacialMotion(list);
		}
		public bool IsSetup()
		{
			return setup_;
		}

		/// <summary>
		/// Records the current character in the slot before showing it. The enable argument is not
		/// read.
		/// </summary>
		public void SetDisplayOn(int posIndex,int rotIndex,int motionIndex,int emotionIndex, bool enable)
		{
			positionIndex_[posIndex]=currentIndex_;
			SetVisible(posIndex,rotIndex,motionIndex,emotionIndex);
		}
		public void SetDisplayOff()
		{
            // Index 900 hides every avatar recorded in a slot. Any other index hides only the
            // current avatar, and only if it occupies a slot.
            if (GetAvatarIndex()==900)
            {
                for(int i=0;i<positionIndex_.Length;i++)
                {
                    if(positionIndex_[i]!=0)
                    {
			            AvatarRenderTexture.AvatarParent avatarParent=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(positionIndex_[i]);
                        if(avatarParent!=null)
                        {
                            avatarParent.SetRendererEnableVlaue(false);
                        }
                    }
                }            
            }
            else
            {			
                for(int i=0;i<positionIndex_.Length;i++)
                {
                    if(currentIndex_==positionIndex_[i])
                    {
				        AvatarRenderTexture.AvatarParent avatarParent=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
                        if(avatarParent!=null)
                        {
                            avatarParent.SetRendererEnableVlaue(false);
                        }
                        break;
                    }
                }
            }
		}
		public void SetVisible(int posIndex,int rotIndex,int motionIndex,int emotionIndex)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if (avatar==null)
			{
				return;
			}

			// Starts the motion without consuming queued camera or facial motions.
			LoadMotion(motionIndex, true,false);

			SetFacialMotion(emotionIndex,0.1f);


			// In Menu mode the avatar is only made visible; it keeps its position and facing.
			if(cameraMode_==CameraMode.Menu)
			{
				avatar.SetRendererEnableVlaue(true);
				return;
			}
			cameraIndex_=0;
			switch(cameraDistance_)
			{
				case CameraDistance.Long:
					cameraIndex_=0;
				break;
				case CameraDistance.Middle:
					cameraIndex_=1;
				break;
				case CameraDistance.Short:
					cameraIndex_=2;
				break;
				case CameraDistance.Near:
					cameraIndex_=3;
				break;
			}

			// Rows are memberCount_ and columns are cameraIndex_. Rows 0 and 1 are all zero, so
			// with one member, left and right land on the centre.
			float[,]offset=new float[,]{{0,0,0,0},{0,0,0,0},{0.35f,0.32f,0.30f,0.30f},{0.55f,0.45f,0.40f,0.37f},{0.55f,0.45f,0.32f,0.37f}};

			float p=offset[memberCount_,cameraIndex_];


			// Scales the side offset by how much wider the screen is than the design size. For
			// example, with memberCount_ 2 and Short, p=0.30; a screen whose aspect is 1.2 times
			// the design aspect gives 0.36, and right (posIndex 2) becomes -0.36.
			float x=(float)NGUIExtendTools.ManualHeightUtility.ValdezoDefaultManualWidth/(float)NGUIExtendTools.ManualHeightUtility.ValdezoDefaultManualHeight;
			float y=(float)Screen.width/(float)Screen.height;
			float sc=y/x;
			p*=sc;

			Vector3 position;

			switch(posIndex)
			{
				case 0://左
					break;
				case 1://センター
					p=0;
					break;
				case 2://右
					p=-p;
					break;
				case 3://画面外
					// Off-screen uses the mirrored left offset. Left keeps +p and right takes -p
					// here, and posIndex 4 falls through with +p as well.
					p=-p;
					break;
			}
			position=new Vector3(p,0,0);
			// The height comes from GetBottomOffset, and any pending iTween move is added; z is
			// kept so the camera distance is unchanged.
			offsetHeight.y=GetBottomOffset();
			position.y = offsetHeight.y+offsetMove.y;
			position.z=avatar.gameObject.transform.localPosition.z;

			avatar.gameObject.transform.localPosition=position;

			avatar.SetRendererEnableVlaue(true);
			SetDirectionToCamera();
		}

		private void SetCameraFov()
		{
			// When no transition is pending the current display decides, otherwise the pending
			// target does. Only MyPageTop gets its own FOV and every other display gets the
			// default.
			if(Scene.GameManager.Instance_.tryTransitionDisplay==Scene.GameManager.Displays.None)
			{
				if(Scene.GameManager.Instance_.CurrentDisplay_==Scene.GameManager.Displays.MyPageTop)
				{
					AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.SetMyPageTopFOVSetting();
				}
				else
				{
					AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.ReSetDefaultFOVSetting();
				}
			}
			else if(Scene.GameManager.Instance_.tryTransitionDisplay==Scene.GameManager.Displays.MyPageTop)
			{
				AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.SetMyPageTopFOVSetting();
			}
			else
			{
				AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.ReSetDefaultFOVSetting();
			}
		}

		public void SetInvisible()
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if (avatar!=null)
			{
				avatar.SetRendererEnableVlaue(false);
			}
		}
		public void SetEnable(bool flag)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			
			if (avatar!=null)
			{
				avatar.SetRendererEnableVlaue(flag);
			}
		}

		/// <summary>
		/// Empty slots and ids the manager no longer holds are skipped.
		/// </summary>
		public void SetVisibleAll()
		{
			for(int i=0;i<positionIndex_.Length;i++)
			{
				int avatarIndex=positionIndex_[i];
				if(avatarIndex==0)
				{
					continue;
				}
				AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarIndex);
				if (avatar==null)
				{
					continue;
				}
				avatar.SetRendererEnableVlaue(true);
			}
		}

		/// <summary>
		/// The comparison uses the full currentIndex_, the same value SetDisplayOn stored.
		/// </summary>
		public void SetInvisibleWithoutCurrent()
		{
			for(int i=0;i<positionIndex_.Length;i++)
			{

                int avatarIndex=positionIndex_[i];
				if(avatarIndex==0)
				{
					continue;
				}
				if(avatarIndex==currentIndex_)
				{
					continue;
				}

				AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarIndex);
				if (avatar==null)
				{
					continue;
				}
				avatar.SetRendererEnableVlaue(false);
			}
		}
        /// <summary>
        /// クリックを受け付けていいかどうかを返す
        /// </summary>
        public bool IsReady()
        {
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if (avatar==null)
			{
				Log.Error("AvatarParent is null...: "+GetCurrentIndex());
				// Reports ready when the avatar is missing so that events without an avatar can
				// still advance.
				return true;//passdata if you are include noavatar EventData.
			}
            return avatar.isReady;
        }

        #region initMotion

        public bool IsReadyInitMotion{get;set;}
		/// <summary>
		/// Motion id 1 is always loaded first, so it becomes clip 0 and the requested motion
		/// becomes clip 1.
		/// </summary>
		public void LoadPlayMotion(int index, bool isSightControl=true)
		{
			List<int> motions=new List<int>();
			motions.Add(1);
			motions.Add(index);
			StartCoroutine(LoadMotion(motions,isSightControl));

		}
		/// <summary>
		/// Plays motions[1] after loading. A list shorter than two entries throws here.
		/// </summary>
		public IEnumerator LoadMotion(List<int>motions,bool isSightControl)
		{
            yield return StartCoroutine(InitMotion(motions));
            SetupMotion();
			LoadMotion(motions[1],isSightControl,true);
		}

        /// <summary>
        /// モーションをストーリーモーションアセットバンドルから読み込む
        /// </summary>
		public IEnumerator InitMotion(List<int> motions)
		{
            coroutineInitMotion=InitMotionLocal(motions);
            yield return StartCoroutine(coroutineInitMotion);
		}
        /// <summary>
        /// モーションをストーリーモーションアセットバンドルから読み込む
        /// ローカル内部処理
        /// </summary>
		private IEnumerator InitMotionLocal(List<int> motions)
		{
            //GCで以前からいるキャラクターのものは破棄する
			AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.InitializeAnimatorController();
            // Waits one frame after the manager resets its animator controllers before the cheek
            // is set and loading starts.
            yield return null;
            SetDefaultCheek();
            IsReadyInitMotion=false;
            motionList_=motions;
			GameObject obj=gameObject;
            if (storyMotionLoader_==null)
            {
			    storyMotionLoader_=obj.AddComponent<StroyMotionLoader>();
            }

			storyMotionLoader_.Initialize(null,null);

            yield return StartCoroutine(storyMotionLoader_.LoadStoryMotion(motions));
			// Waits on the loader's own ready flag in case it becomes ready after the load
			// coroutine returns.
			while(!storyMotionLoader_.isReady_)
            {
                yield return null;
            }

			IsReadyInitMotion=true;
		}
        /// <summary>
        /// モーションをセットアップする
        /// InitMotionの呼び出しタイミングはInitialLoadChangeMemberroomを参考にし
        /// ・ロード完了時にInitialLoadChangeMemberroomをキック
        /// ・そのタイミングでInitMotionを呼び出す。
        /// ・このモーションセットアップの前にアセットバンドル内で使われているクリップと同じ配列のコントローラーを作りアバターにセットする。 ここで作成するコントローラーは使われるモーションと同じ配列にするため(AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex()))を介して使用サレルアニメーションコントローラークラスを指す
        /// 　　モーションは、body,shoe,の順にセットする。
        /// </summary>
		public void SetupMotion()
		{
			// Clears both controllers and assigns the loader's shared motion avatar before
			// installing the override controller. The clips come from the story-motion loader and
			// the base controller from the controller loader, so both loads must have finished.
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());

			if (avatar!=null)
			{
            avatar.InitializeOnCarryOver();
            if (avatar.bodyAnimator_!= null)
			{
				avatar.bodyAnimator_.runtimeAnimatorController=null;
                avatar.bodyAnimator_.avatar=StoryAnimationControllerLoader.motionAvatar_;
			}
			if (avatar.shoeAnimator_!= null)
			{
				avatar.shoeAnimator_.runtimeAnimatorController=null;
                avatar.shoeAnimator_.avatar=StoryAnimationControllerLoader.motionAvatar_;
			}
			avatar.SetOverrideAnimatorController(storyMotionLoader_.resutlAnimationClipList,controllerLoader_.resultAnimatorController_,StoryAnimationControllerLoader.animationClipList_);
			}

		}

        /// <summary>
        /// モーションのIDを返す
        /// </summary>
        /// <returns>The motion identifier.</returns>
        /// <param name="motionId">Motion identifier.</param>
        public int GetMotionId(int motionId)
        {
		    // Linear search; for example, with motionList_ [1,7,12], id 12 gives 2. An id that is
		    // not found gives 0, so it falls back to the first loaded clip.
		    for(int i=0;i<motionList_.Count;i++)
		    {
		    	if(motionList_[i]==motionId)
		    	{
		    		return i;
		    	}
		    }
            return 0;
        }
        public int GetMotionIndex(int index)
        {
            return motionList_[index];
        }


        /// <summary>
        /// Returns false without changes when the avatar is missing or still blending. A successful
        /// call starts a new 0.5-second blend, so a second call within that time is refused.
        /// </summary>
        public bool LoadMotion(int motionId,bool isSightControl = true,bool camera = true)
        {
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());

			if(avatar==null)
			{
				return false;
			}

			// Refusing during a blend keeps a running crossfade from being restarted.
			if(avatar.avatarParentUtility_.IsBlendTime())
			{
				return false;
			}
            int index = GetMotionId(motionId);

			if(isSightControl)
			{
				if(csvSightControl!=null)
				{
					foreach(string[] array in csvSightControl)
					{
						// Columns: 0 is the motion id, 1 a non-zero enable flag, 2 the look-at Y
						// offset, 3 the max angle, and 4 to 6 times in hundredths. Only the first
						// row with the matching id is used.
						if(int.Parse(array[0])==motionId)
						{
                           if (int.Parse(array[1]) != 0)
                            {
                                avatar.avatarParentUtility_.SetLookAtOffsetY(float.Parse(array[2]));
                                avatar.avatarParentUtility_.SetMaxAngle(float.Parse(array[3]));

                                // Integer division keeps whole tenths of a second. For example,
                                // 1550 becomes 15 and then 1.5 seconds, and 99 becomes 0.
                                int clipNum=int.Parse(array[4])/100;
                                int longerNum=int.Parse(array[5])/100;
                                int blendNum=int.Parse(array[6])/100;

                                avatar.avatarParentUtility_.StartLookAtCameraTween(clipNum/10.0f,longerNum/10.0f);
                                avatar.avatarParentUtility_.EndLookAtCameraTween(clipNum/10.0f,blendNum/10.0f);                            
                            }
							break;
						}
					}
				}
			}


			// The clip index is recorded before the crossfade so the utility knows which motion is
			// playing.
			avatar.avatarParentUtility_.PlayingMotion=index;
			avatar.PlayCrossFade(index,0.5f,1);
			avatar.avatarParentUtility_.SetBlendTime(0.5f);
			if(camera)
			{
				// Each call consumes at most one queued camera motion and one queued facial
				// motion. Wink is turned off whenever a camera motion is started.
				if(avatar.avatarParentUtility_.GetNextCameraMotionList().Count>0)
				{
					avatar.avatarParentUtility_.WinkEnable=false;
					int cameraMotion=avatar.avatarParentUtility_.GetNextCameraMotionList().Dequeue();
					Singleton<ScriptCamera>.Instance.ChangeGachaCamera(cameraMotion,avatar.avatarHeightType_);

				}
				if(avatar.avatarParentUtility_.GetNextFacialMotionList().Count>0)
				{
					int facialMotion=avatar.avatarParentUtility_.GetNextFacialMotionList().Dequeue();
					avatar.SetSRFacialMotionStart(facialMotion);
				}
			}
            return true;
        }

        /// <summary>
        /// 表情のモーションをセットさせる
        /// </summary>
        /// <param name="id">表情番号</param>
        /// <param name="cross">ブレンド時間</param>
		public void SetFacialMotion(int id,float cross=0.1f)
		{
			// The wink flag for the expression comes from the same CSV. The expression plays on
			// facial layer 0.
			string name=CsvFile.Instance.GetFacialName(id);

			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());

            if (avatar!=null)
            {			
				avatar.avatarParentUtility_.WinkEnable=CsvFile.Instance.IsWink(id);
				avatar.CrossFadeFacialAnimation(name,0,cross);
			}
		}
        /// <summary>
        /// 表情のモーションをセットさせる(Wink専用)
        /// </summary>
        /// <param name="flag">true:ウィンク、false:通常</param>
		public void SetWink(bool flag)
		{
			// Facial id 40 is used for the wink and id 1 for normal, both on layer 2, so the base
			// expression on layer 0 stays as it is.
			float cross=0.1f;
			int id=0;
			if(flag)
			{
				id=40;
			}
			else
			{
				id=1;
			}
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			
			if (avatar!=null)
			{
				string name=CsvFile.Instance.GetFacialName(id);
				avatar.CrossFadeFacialAnimation(name,2,cross);
			}
		}

        /// <summary>
        /// リップシンクのモーションをセットさせる
        /// </summary>
        /// <param name="index">表示させる番号、0～4でループする</param>
		public void SetLipSync(int index)
		{
            // Any index wraps to 0 to 4. For example, 7 becomes 2, which plays facial id 43 on
            // layer 1.
            index%=5;
            float cross=0.2f;
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			
			if (avatar!=null)
			{
				string name=CsvFile.Instance.GetFacialName(index+41);
				avatar.CrossFadeFacialAnimation(name,1,cross);
			}
		}
        /// <summary>
        /// 待機モーションをセット
        /// </summary>
        /// <param name="index">Index.</param>
        public void SetWaitMotion(int index)
        {
            // The id is converted to a clip index before it is passed to the avatar.
            int id=GetMotionId(index);
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
            if(avatar!=null)
            {
                avatar.avatarParentUtility_.SetWaitMotion(id);
            }
        }
		#endregion

        /// <summary>
        /// AVatarのセットアップが終了しているかどうかを返す
        /// </summary>
        /// <returns>The end setup model.</returns>
        public bool IsEndSetupModel()
        {
            // Always true; it does not check setup_.
            return(true);
        }

        #region C#script
        public void SetDirection(int id,float direction)
        {
        }
        #endregion

        /// <summary>
        /// カメラの距離を設定する
        /// </summary>
        public void SetCameraIndex()
        {
			// Same mapping as in SetVisible: Long gives 0, Middle 1, Short 2, Near 3.
			switch(CmrDistance)
			{
				case CameraDistance.Long:
					cameraIndex_=0;
				break;
				case CameraDistance.Middle:
					cameraIndex_=1;
				break;
				case CameraDistance.Short:
					cameraIndex_=2;
				break;
				case CameraDistance.Near:
					cameraIndex_=3;
				break;
			}
        }
        /// <summary>
        /// カメラを物理的に調整する
        /// </summary>
        public void SetCamera()
        {

            // Only one of these two acts, depending on cameraMode_. Afterwards the camera is
            // turned to face back along z unless the gacha camera is active.
            SetScriptCamera();//作成
            SetMenuCamera();//再調整

			//ScriptCam及びMenuCamにより変更催されているものをリセット
			if(!Singleton<ScriptCamera>.Instance.isGachaCamera_)
			{
            // A -180° yaw points the camera at the avatar from the +z side, where the depth tables
            // place it.
            AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localRotation=Quaternion.Euler(new Vector3(0,-180,0));
			}
        }
        /// <summary>
        /// スクリプト用のカメラを設定する
        /// </summary>
        public void SetScriptCamera()
        {
            if(cameraMode_!=CameraMode.Story)
            {return;}

            SetCameraIndex();
            // For example, memberCount_ 3 with Near places the camera at (0, 1.34, 1.15).
            float [,] depth=new float[,]{   {2f  ,1.4f  ,1f  ,0.9f}, //1人
                                            {2f  ,1.4f  ,1f  ,0.9f}, //2人
                                            {2f  ,1.4f  ,1.2f  ,1.15f}, //3人
                                            {2f  ,1.4f  ,1.2f  ,1.15f}, //4人
                                            {2f  ,1.4f  ,1.2f  ,1.15f}, //5人
                                        };
            float p=depth[memberCount_,cameraIndex_];
            float cameraHeight=1.34f;
            AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition=new Vector3(0,cameraHeight,p);
            SetCameraFov();
            // The z actually applied is read back and passed on, so the avatar texture and facing
            // follow the camera.
            p=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition.z;
            
            InitializeAvatarPosition(p);
        }

		///物理的カメラ設定
		///カメラモードがメニューのケースのみ対応
        /// <summary>
        /// カメラを物理的に調整する
        /// </summary>
		public void SetMenuCamera()
		{
			if(cameraMode_!=CameraMode.Menu)
			{return;}

            // Entries follow the CameraType order. For example, AllBody (4) uses depth 3.7 and
            // height 0.95.
            float [] depth=new float[]{
                                        2f  ,1.1f     ,1.7f   ,2.8f  ,3.7f,1.05f,1.5f,
                                        };
            float[] cameraHiht=new float[]{1.34f,1.34f,1.34f,1.20f,0.95f,1.34f,1.2f};
            float p=depth[(int)cameraType_];
            float cameraHeight=cameraHiht[(int)cameraType_];

            // These types use the fixed height table. BustUp, WaistUp and NearWaistUp keep the
            // table's depth but take their height from the avatar's measured head height below, so
            // with no avatar loaded they return before moving the camera.
            if(cameraType_==CameraType.Default||cameraType_==CameraType.KneeUp||cameraType_==CameraType.AllBody||cameraType_==CameraType.BustUpUp)
            {
			    AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition=new Vector3(0,cameraHeight,p);
            }
			
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
            if(avatar==null)
            {
				return;
			}

			if(cameraType_==CameraType.BustUp)
			{
				float height=avatar.avatarParentUtility_.HeadHeight;
				AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition=new Vector3(0,height,p);
			}
			if(cameraType_==CameraType.WaistUp)
			{
                float height=avatar.avatarParentUtility_.HeadHeight;

			    AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition=new Vector3(0,height,p);
			}
			if(cameraType_==CameraType.NearWaistUp)
			{
                float height=avatar.avatarParentUtility_.HeadHeight;
				AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition=new Vector3(0,height,p);
			}

			SetCameraFov();
            p=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition.z;
            
            InitializeAvatarPosition(p);
		}

        /// <summary>
        /// カメラに向く
        /// </summary>
		public void SetDirectionToCamera()
		{
            AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if (avatar==null)
			{
				return;
			}
			// When the camera sits at its local origin, the parent's local position is used
			// instead, provided it is non-zero.
			Vector3 cameraPos=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition;
			if(cameraPos==Vector3.zero)
			{
				Transform tp=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.parent;

				if(tp!=null)
				{
					if(tp.localPosition!=Vector3.zero)
					{
						cameraPos=tp.localPosition;
					}
				}
			}
			// Atan2 of the camera's x and z in the avatar's local space is the yaw that turns
			// local +z toward the camera. Rotate adds it to the current rotation, so repeated
			// calls converge instead of accumulating.
			Vector3 relativePosition = avatar.transform.InverseTransformPoint(cameraPos);
			float angle = Mathf.Atan2(relativePosition.x, relativePosition.z) * Mathf.Rad2Deg;

			avatar.transform.Rotate(0, angle, 0);			
		}
        /// <summary>
        /// リップシンクを制御する
        /// </summary>
        /// <param name="flag">true:リップシンクを有効、false:リップシンクを無効</param>
		public void SetLipSync(bool flag, bool isVoice = false)
		{
			// A voice's lip sync takes priority 1 over a message's 0.
			SetLipSync(flag, isVoice ? 1 : 0);
		}
		/// <summary>
		/// Does nothing while LipSyncEnable is false. Otherwise the flag and priority are handed to
		/// the avatar's utility.
		/// </summary>
		public void SetLipSync(bool flag,int pri)
		{
            if(!LipSyncEnable)
            {return;}

            AvatarRenderTexture.AvatarParent obj=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex()); 
			if (obj)
			{
				obj.avatarParentUtility_.SetLipSyncEnable(flag,pri);
			}
		}
        /// <summary>
        /// リップシンクが有効になっているかどうか答える
        /// </summary>
        /// <returns>true:有効</returns>
        public bool IsLipSync()
        {
            if(!LipSyncEnable)
            {return false;}

            AvatarRenderTexture.AvatarParent obj=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex()); 
			if (obj)
			{
				// Reports the avatar's own lip-sync state, and only when the global switch is on.
				return(obj.avatarParentUtility_.LipSyncEnableLocal);
			}
            return false;
        }
        /// <summary>
        /// ルックアットのセットアップを実行する
        /// </summary>
		public void SetupLookAt()
		{
            AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
            if (avatar==null)
            {
                return;
            }
            avatar.avatarParentUtility_.SetLookAt(avatar.gameObject);
		}
		public void SetEndMotions(System.Action action)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if (avatar!=null)
			{				
				avatar.avatarParentUtility_.EndMotions=action;
			}
		}


        #region EventShake

        #endregion
        #region Texture

        public void SetAvatarTextureHorizontalOffset(int xPos)
        {
            // The offset is stored so later model loads and head-position mapping reuse it.
            GameObject targetObj=Scene.CommonUI.CommonUIManager.Instance_.Avatar_.transform.FindChild("Texture").gameObject;
            targetObj.GetComponent<UITexture>().transform.localPosition=new Vector2(xPos,0);
            HorizontalOffset=xPos;

            Vector3 EventtextureCoordinates=new Vector3(xPos,0,0);

			float cameraZ=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition.z;

            // The texture is repositioned with the current camera z before the avatar is turned
            // toward the camera.
            Scene.CommonUI.CommonUIManager.Instance_.Avatar_.SetAvatarTexturePosition(EventtextureCoordinates,cameraZ);
			SetDirectionToCamera();
        }
        #endregion

		#region Particle

		public IEnumerator SetupEffect()
		{
			// Loading and waiting on the ready flag happen whether or not the loader was already
			// ready.
			if(effectLoader_.isReady_)
			{
				yield return null;
			}
            yield return StartCoroutine(effectLoader_.LoadObject());
			while(!effectLoader_.isReady_)
            {
                yield return null;
            }
			yield return null;
		}
		public void PlayEffect(int index)
		{
			
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar==null)
			{
				return;
			}

			// The avatar's effect list is passed by reference so ScriptEffect can add to it. The
			// position, type and target are set on ScriptEffect before the play call reads them.
			List<GameObject>list=avatar.avatarParentUtility_.GetEffectList();
            
			Singleton<ScriptEffect>.Instance.Position=new Vector3(0,0,0);
            Singleton<ScriptEffect>.Instance.Type=ScriptEffect.EffectType.Effect3D;
            Singleton<ScriptEffect>.Instance.TargetAvatarIndex=currentIndex_;
            Singleton<ScriptEffect>.Instance.PlayEffect(index, avatar.gameObject, ref list);
            //エフェクトのアニメーションを止めるため格納させる
            avatar.avatarParentUtility_.EffectIndex=index;
			//エフェクトの更新
			avatar.avatarParentUtility_.UpdateEffect=UpdateEffect;
		}

		public void UpdateEffect(int index)
		{
		}

		public void StopEffect(int index)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar==null)
			{
				return;
			}

			List<GameObject>list=avatar.avatarParentUtility_.GetEffectList();
            Singleton<ScriptEffect>.Instance.TargetAvatarIndex=currentIndex_;
            Singleton<ScriptEffect>.Instance.StopEffect(index, avatar.gameObject, ref list,avatar);
		}
		#endregion


		#region Headの座標取得
		private Vector3 GetHeadPosition(AvatarRenderTexture.AvatarParent avatar,bool horizon=true)
		{
			Transform head=GetHead(avatar.gameObject);
			// Maps the head bone to UI coordinates centred on the texture. For example, a
			// 1024-wide texture on a 2048-wide screen gives a scale of 0.5, so screen x 1024 maps
			// to 512 - 512 = 0, the centre; HorizontalOffset is then added when horizon is true.
			Vector3 rtPosition=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.WorldToScreenPoint(head.transform.position);

			GameObject obj=Scene.CommonUI.CommonUIManager.Instance_.Avatar_.transform.FindChild("Texture").gameObject;

			Vector2 texSize=new Vector2(obj.GetComponent<UITexture>().width,obj.GetComponent<UITexture>().height);
			Vector2 wariSc=new Vector2();
			wariSc.x=texSize.x/Screen.width;
			wariSc.y=texSize.y/Screen.height;


			Vector2 ratio=new Vector2(0,0);
			ratio.x=wariSc.x*rtPosition.x;
			ratio.y=wariSc.y*rtPosition.y;

			Vector2 resultPosition=new Vector3(0,0);
			resultPosition.x=ratio.x-texSize.x/2;
			resultPosition.y=ratio.y-texSize.y/2;
			Vector3 position;
			if(horizon)
			{
				position=new Vector3(resultPosition.x+HorizontalOffset,resultPosition.y,0);
			}
			else
			{
				position=new Vector3(resultPosition.x,resultPosition.y,0);
			}

			return position;
		}
		private Transform GetHead(GameObject go)
		{
			Transform head=null;
			
			// Returns the first transform named "head", or null. The caller dereferences it
			// without a check.
			Transform[] alltrans=go.GetComponentsInChildren<Transform>();	
			foreach(Transform node in alltrans)
			{
				if(node.name=="head")
				{
					head=node;
					break;
				}
			}
			
			return head;
		}
		#endregion

		#region ポジションのセット(Move系外部利用クラスないにあるようなもの)

		public void SetPosition(Vector3 position)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar!=null)
			{
				avatar.transform.localPosition=position;
			}
		}
		public void AddPosition(Vector3 offset)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar!=null)
			{
				avatar.transform.localPosition+=offset;
			}
		}

		/// <summary>
		/// Restarts the move from zero elapsed time each call; the utility applies the offset over
		/// the given time.
		/// </summary>
		public void SetMotionMoveEnable(bool flag,Vector3 offset,float time)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar!=null)
			{
				avatar.avatarParentUtility_.IsMotionMove=flag;
				avatar.avatarParentUtility_.MovePositionOffset=offset;
				avatar.avatarParentUtility_.MovePositionTime=time;
				avatar.avatarParentUtility_.MovePositionElapsedTime=0;
			}
		}
		public void SetMotionScaleEnable(bool flag,float time)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar!=null)
			{
				avatar.avatarParentUtility_.IsMotionScale=flag;
				avatar.avatarParentUtility_.ScalePositionTime=time;
				avatar.avatarParentUtility_.ScalePositionElapsedTime=0;
				// The target scale is fixed at 0.5 regardless of the caller.
				avatar.avatarParentUtility_.ScalePositionScale=0.5f;
			}
		}
		private float GetTop()
		{
			float top=0;
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());

			if(avatar==null)
			{
				return top;
			}			
			// The avatar is first moved to local x=0, y=0, keeping its z, so the bounds are
			// measured from a known base.
			Vector3 vec=new Vector3(0,0,0);
            vec.z = avatar.gameObject.transform.position.z;
            avatar.gameObject.transform.localPosition=vec;

            SkinnedMeshRenderer[] skinnedMeshRenderer = avatar.loader_.scriptSetter_.headObject_.GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach(SkinnedMeshRenderer smr in skinnedMeshRenderer)
			{
                // Only the first skinned renderer of the head object is measured, as its top edge
                // (bounds centre plus extent). With no renderer the result stays 0.
                top=smr.bounds.center.y+smr.bounds.extents.y;
                break;
            }
            return top;
		}

		private float GetPartHeight(string part)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());

			if(avatar==null)
			{
				return 0;
			}
			
			Transform target=null;

			// The world Y of the first bone with the exact name is used. A missing avatar or bone
			// gives 0.
			Transform[]allTrans=avatar.gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform node in allTrans)
			{
				if(node.name==part)
				{
					target=node;
					break;
				}
			}
			if(target==null)
			{
				return 0;
			}

			return target.transform.position.y;
		}

		private float GetBottomOffset()
		{
            AvatarRenderTexture.AvatarParent avatar;
            float bottomOffset=0;
			// A single member at Middle, Short or Near uses 1.6 minus the stored height. For
			// example, height 1.5 at Middle gives 0.1+0.06=0.16. Long and all other member counts
			// use the interpolation below.
			if(memberCount_==1)
			{
                if (CmrDistance == CameraDistance.Near ||
                    CmrDistance == CameraDistance.Short ||
                    CmrDistance == CameraDistance.Middle)
                {
                    avatar = AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
                    bottomOffset=1.6f-avatar.avatarParentUtility_.Height;
				    //なんか足りないので補う

				    if(CmrDistance==CameraDistance.Middle)
				    {
					    bottomOffset+=0.06f;
				    }
				    return bottomOffset;
                }
			}
			{
				float tempHeight=GetTop();
			}

            SetCameraIndex();

			// highT and highU are paired per cameraIndex_ column; their difference, divided by
			// about 0.2, is the slope applied to the avatar's height above 1.47.
			float[] highT=new float[]  {1.76f,  1.66f,  1.62f,  1.615f};
			float[] highU=new float[]  {1.60f,  1.570f,  1.5400001f,  1.530f};

			float hight=0.19999993f;

            float diff = highT[cameraIndex_] - highU[cameraIndex_];

			avatar = AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			float tempAvatarHeight=avatar.avatarParentUtility_.Height;
			float highU2=tempAvatarHeight-1.47f;//追加されたアバターはyがあがるので・・・
			// For example, with Long: diff=0.16 and height 1.57 give highU2=0.10,
			// cameraU=1.60+0.8×0.10=1.68, and an offset of 1.68-1.57=0.11.
			float cameraU=highU[cameraIndex_]+(diff/hight)*highU2;
			float offset=cameraU-tempAvatarHeight;
            return offset;
		}


		public void SetMovePosition(Vector3 StartPosition,Vector3 EndPosition,float MoveTime)
		{
        	// iTween calls UpdatePosition by name on this object each frame with the interpolated
        	// Vector3.
        	iTween.ValueTo(gameObject,iTween.Hash ("from", StartPosition,"to", EndPosition,"time",MoveTime,"onupdate","UpdatePosition"));                    
		}
		public void UpdatePosition(Vector3 value)
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar!=null)
			{
				// The tweened value replaces the whole local position apart from the stored
				// height, so the x and z set by SetVisible are overwritten by the tween's values.
				offsetMove=value;
				Vector3 pos=offsetMove+offsetHeight;

				avatar.gameObject.transform.localPosition=pos;
			}
		}
		#endregion

		public float GetWorldDirectionToCamera()
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar==null)
			{
				return 0;
			}
			Vector3 cameraPos=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.position;
			// Returns the horizontal distance between camera and avatar, ignoring height, rather
			// than an angle; 0 when no avatar is loaded.
			float distance=Vector3.Distance(new Vector3(cameraPos.x,0,cameraPos.z),new Vector3(avatar.transform.position.x,0,avatar.transform.position.z));
			
			return distance;

		}

		public Vector3 GetWorlDiffToCamera()
		{
			AvatarRenderTexture.AvatarParent avatar=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(GetCurrentIndex());
			if(avatar==null)
			{
				return new Vector3(0,0,0);
			}
			Vector3 cameraPos=AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.position;
			// Camera minus avatar on the XZ plane, so it points from the avatar toward the camera.
			Vector3 d=(new Vector3(cameraPos.x,0,cameraPos.z)-new Vector3(avatar.transform.position.x,0,avatar.transform.position.z));
			return d;
		}
        /// <summary>
        /// アバターを移動させ初期化する
		/// AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPositionからカメラの値を持ってくると正しく反映される場合とされない場合があるのでcameraZは一時的に引数でとる形にした
        /// </summary>
        public void InitializeAvatarPosition(float cameraZ)
        {
			//先にカメラの座標修正をしないとDirectionToCamareがずれる場合があった
			//ユーザーにみせるのはこの辺
			//設定も先にして元に戻すのではなく、最終的にこういう状態として情報を画角が送っている。
			Scene.CommonUI.CommonUIManager.Instance_.Avatar_.SetAvatarTexturePosition(Scene.CommonUI.CommonUIManager.Instance_.Avatar_.AvatarUITexture.cachedTransform.localPosition,cameraZ);
			// Facing is computed after the texture has been placed using the z passed in.
			SetDirectionToCamera();
        }


		public IEnumerator LoadCsv()
		{
			//CSVのロード
			bool isEndLoadCSV=false;
			string result=null;
			// The file is requested per avatar with a three-digit id, so 7 becomes "007" and 1023
			// stays "1023". Either callback ends the wait, and the error callback leaves the
			// result null.
			Singleton<AssetDownloadManager>.Instance.GetCSVFile((x)=>{
				isEndLoadCSV=true;
				result=ConvertUtility.ConvertByteToStringEncode(x);
			},()=>{
				isEndLoadCSV=true;
			},CSVFormat.SightControl,GetAvatarId().ToString("000"),0);
			// Polls once per frame until one of the callbacks has run.
			while(!isEndLoadCSV)
			{yield return null;}

			// Without data the table is cleared, and LoadMotion then skips every sight-control
			// adjustment.
			if(result!=null)
			{
				csvSightControl=CsvUtility.CsvToList(result);
			}
			else
			{
				csvSightControl=null;
			}
		}

        #endregion
    }
}
