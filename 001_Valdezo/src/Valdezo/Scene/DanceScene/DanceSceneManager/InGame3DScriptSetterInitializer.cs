/*
 * Runs after InGame3DResourceLoadManager has loaded its content. It adds a
 * CharacterModelScriptSetter to the character object and gives it the loaded head, body, shoes,
 * accessories, dance avatar and controllers. The facial controller comes from either the facial
 * loader or the scriptable-object facial loader. Once the setter reports IsReady, it may register
 * dance facial layers, then prepares the costume-skill head copy, hands the setter's shadow
 * renderers to the background manager and adjusts the facial animator's layer weight.
 */
using Valdezo.Data;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Debug;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;
using Valdezo.Scene.DanceScene.StageObject;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Valdezo.Scene.DanceScene.DanceSceneManager
{
   public class InGame3DScriptSetterInitializer : MonoBehaviour
    {
        /// <summary>
        /// Assigned in setScript. The later steps of SetAndInitializeScript read head, body, shadow
        /// and facial animator data from it.
        /// </summary>
        public CharacterModelScriptSetter scriptSetter_
        {
            get; private set;
        }
        public IEnumerator SetAndInitializeScript(InGame3DResourceLoadManager resourceManger,GameObject characterGameObj , InGameInfomationContiner.InGameMusicInfomation inGameInfo ,
 AvatarIdCharacterModelInfomation avatarIdCharacterModelInfomation,DanceResumeController resumeController,StageManager stageManager)
        {
            // Decided once from the load results, so the chosen controller and the isFacialLayer_
            // flag set in setScript stay consistent.
            bool isUseFacialScriptableObject = resourceManger.IsUseFacialLayerScriptableObject();
           RuntimeAnimatorController facialAnimatorController = !isUseFacialScriptableObject ? resourceManger.facialLoader_.resultFacialController_ : resourceManger.facialForScriptableObjectLoader_.resultFacialController_;

            yield return StartCoroutine(setScript(characterGameObj, inGameInfo, resumeController, isUseFacialScriptableObject, facialAnimatorController, resourceManger.modelLoader_, resourceManger.danceMotionLoader_, resourceManger.facialScriptableObjectLoader_, resourceManger.avatarIdCharacterInfomation_,stageManager,resourceManger.cameraManager_));

            CostumeSkillFacialLoader costumeSkillFacialLoader = resourceManger.costumeSkillFacialLoader_;
            // Must follow setScript, because the head and body objects it copies from are assigned
            // there.
            yield return StartCoroutine(setCostumeSkillInitializer(costumeSkillFacialLoader, scriptSetter_.headObject_, scriptSetter_.bodyObject_));

            resourceManger.bgManager_.shadowRenderers_ = scriptSetter_.shadowRenderers_;

            // With more than three facial animator layers, the weight of layer index 3 is set to
            // 0; with three or fewer, only a debug message is logged.
            int layerCount =  scriptSetter_.headInfoSetter_.facialAnimator_.layerCount;

            if (layerCount<=3)
            {

                Log.Debug("Step mode");
            }
            else
            {
                scriptSetter_.headInfoSetter_.facialAnimator_.SetLayerWeight(3, 0);
            }
            

        }
        private IEnumerator setScript(GameObject characterGameObj, InGameInfomationContiner.InGameMusicInfomation inGameInfo ,
            DanceResumeController resumeController, bool isUseFacialScriptableObject, RuntimeAnimatorController facialAnimatorController,InGameCharacterModelLoader modelLoader, DanceMotionLoader danceMotionLoader
            ,InGameFacialScfriptableObjectLoader facialScriptableObjLoader,AvatarIdCharacterModelInfomation avatarIdCharacterModelInfomation,StageManager stageManager ,InGameCameraManager cameraManager)
        {
            // Adds a new setter on each call. Step animation is chosen only when the dance type is
            // Step.
            scriptSetter_ = characterGameObj.AddComponent<CharacterModelScriptSetter>();
            scriptSetter_.isStepCharacterAnimation_ = inGameInfo.danceType_ == Utility.DanceType.Step;
            scriptSetter_.loopEndCount_ = inGameInfo.loopCount_;
            scriptSetter_.stageManager_ = stageManager;
            scriptSetter_.facialController_ = facialAnimatorController;
            if (isUseFacialScriptableObject)
            {
                scriptSetter_.isFacialLayer_ = true;
            }
            setCharacterModelScriptSetter(scriptSetter_, modelLoader.headObject_, modelLoader.bodyObject_, modelLoader.shoseObject_, modelLoader.acceList_,
                modelLoader.accessoryBiasList_, avatarIdCharacterModelInfomation, danceMotionLoader.resultAvatar_, danceMotionLoader.resultAnimatorController_);
            // Waits frame by frame for the setter to become ready before facial layers are written
            // into its head info.
            while (!scriptSetter_.IsReady)
            {
                yield return null;
            }

            if (isUseFacialScriptableObject)
            {
                setFacialLayerList(InGameFacialLayerSetterStageObject.FacialLayerListEnum.DanceLayerList, facialScriptableObjLoader, scriptSetter_);

            }

        }
        /// <summary>
        /// Stores the base, mouth and eye layers, in that order, as one list at the index given by
        /// targetEnum in the head's facial layer list. The outer list is created if it is null.
        /// </summary>
        private void setFacialLayerList(InGameFacialLayerSetterStageObject.FacialLayerListEnum targetEnum, InGameFacialScfriptableObjectLoader targetLoader,CharacterModelScriptSetter scriptSetter)
        {
            List<InGameFacialLayer> resultList = new List<InGameFacialLayer>();

            resultList.Add(targetLoader.baseFacialLayer_);
            resultList.Add(targetLoader.mouthFacialLayer_);
            resultList.Add(targetLoader.eyeFacialLayer_);
            List<List<InGameFacialLayer>> targetList = scriptSetter.headInfoSetter_.danceFacialSetterStageObject_.facialLayerList_;

            // A fresh list made here is written back to facialLayerList_.
            if (targetList==null)
            {
                targetList = new List<List<InGameFacialLayer>>();
                scriptSetter.headInfoSetter_.danceFacialSetterStageObject_.facialLayerList_ = targetList;
            }

            // Short lists are padded with nulls up to the index. For example, index 2 with Count 0
            // adds two nulls and then the new list at index 2; with Count 3 the entry at index 2
            // is overwritten.
            if (targetList.Count<=(int)targetEnum)
            {
                int addCount = ((int)targetEnum) - targetList.Count;
                for (int i=0;i<addCount;i++)
                {
                    targetList.Add(null);
                }

                targetList.Add(resultList);
            }
            else
            {
                targetList[(int)targetEnum] = resultList;
            }
        }
        /// <summary>
        /// Copies the head into the costume-skill facial object, hides it and parents it under this
        /// object while keeping its local transform values. It then points its transform copy at
        /// the body's transform.
        /// </summary>
        private IEnumerator setCostumeSkillInitializer(CostumeSkillFacialLoader targetLoader,GameObject targetHeadObject,GameObject targetBodyObject)
        {
            targetLoader.CopyHeadObject(targetHeadObject);
            targetLoader.SetRenderEnableValue(false);
            targetLoader.costumeSkillFacialObject_.transform.SetParent(this.transform, false);
            targetLoader.headModelInfoSetter_.transformCopy_.SetOriginalTransforms(targetBodyObject.transform);

            yield return null;
        }
        /// <summary>
        /// Copies the loaded objects into the setter. A new CharacterModelInfomation
        /// ScriptableObject instance is created on each call to carry the avatar's bias, habitus,
        /// height and skin values.
        /// </summary>
        private void setCharacterModelScriptSetter(CharacterModelScriptSetter scriptSetter, GameObject headObject, GameObject bodyObject, GameObject shoseObject, List<GameObject> acceList,
            List<Valdezo.ModelAssetBundleLoader.AccessoryBias.AccessoryBiasStruct> acceBiasList, AvatarIdCharacterModelInfomation avatarIdModelInfomation, UnityEngine.Avatar avatar, RuntimeAnimatorController animatorController)
        {
            scriptSetter.headObject_ = headObject;
            scriptSetter.bodyObject_ = bodyObject;
            scriptSetter.shoesObject_ = shoseObject;
            scriptSetter.accessoryList_ = acceList;
            scriptSetter.accessoryBiasList_ = acceBiasList;
            CharacterModelInfomation info = UnityEngine.ScriptableObject.CreateInstance<CharacterModelInfomation>();
            info.addedBias_ = avatarIdModelInfomation.addedBias_;
            info.bodyHabitusType_ = avatarIdModelInfomation.bodyHabitusType_;
            info.bodyHeightType_ = avatarIdModelInfomation.bodyHeightType_;
            info.skinColor_ = avatarIdModelInfomation.skinColor_;
            scriptSetter.modelInfomation_ = info;
            scriptSetter_.bodyScaleGpValue_ = avatarIdModelInfomation.bodyScaleGpValue_;
            scriptSetter_.headScaleGpValue_ = avatarIdModelInfomation.headScaleGpValue_;
            // The camera position is built from the avatar info's separate X, Y and Z fields.
            scriptSetter_.inGameCameraPosition_ = new Vector3(avatarIdModelInfomation.inGameCameraPositionX_, avatarIdModelInfomation.inGameCameraPositionY_, avatarIdModelInfomation.inGameCameraPositionZ_);
            scriptSetter_.inGameCameraFovValue_ = avatarIdModelInfomation.inGameCameraFovBias_;
            scriptSetter.danceAvatar_ = avatar;
            scriptSetter.danceController_ = animatorController;


        }
    }
}
