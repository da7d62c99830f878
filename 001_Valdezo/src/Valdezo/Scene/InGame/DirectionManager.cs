/*
 * Drives the skill cut-in staging of the in-game scene. Initialize stores the manager and looks up
 * a child named TextCutIn, and every other method checks that object for null, so a scene without
 * it just skips text cut-ins. ExecStartTextCutInAnimation gets the pressed button through the
 * manager's ButtonManager_ and picks what to show from the button's category. Girl cut-ins are
 * separate child MeshRenderers, found by the button type's name. Initialize must run before
 * ExecStartTextCutInAnimation, which reads the stored manager.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// スキル演出: 女の子のカットインと、スキルの文字カットイン
    /// </summary>
    public class DirectionManager : MonoBehaviour
    {
        private InGameManagerBase inGameManager_;
        private TextCutInManager textCutIn_;

        public void Initialize(InGameManagerBase inGameManager)
        {
            inGameManager_ = inGameManager;
            // The child is found by name under this transform. It may be absent, which is why each
            // method below checks for null.
            textCutIn_ = InGameUtility.FindChild<TextCutInManager>("TextCutIn", transform);
            if (textCutIn_ != null)
            {
                textCutIn_.ExecAwakeStart();
            }
        }

        /// <summary>女の子のカットイン (子オブジェクト名はボタンの種類)</summary>
        public MeshRenderer GetGirlCutIn(ButtonType buttonType)
        {
            // The child object's name must equal the ButtonType enum name, for example a child
            // called GirlLeader for ButtonType.GirlLeader.
            return InGameUtility.FindChild<MeshRenderer>(buttonType.ToString(), transform);
        }

        /// <summary>カットイン演出中か</summary>
        public bool IsPlayingCutIn()
        {
            return textCutIn_ != null && textCutIn_.IsPlayAnimation_;
        }

        /// <summary>ボタンのスキルの文字カットインを始める</summary>
        public void ExecStartTextCutInAnimation(ButtonType buttonType)
        {
            if (textCutIn_ == null)
            {
                return;
            }
            ButtonManagerBase buttonManager = inGameManager_.ButtonManager_;
            // Girl buttons show their normal skill type and skill buttons show their costume's
            // blow type. Other categories, missing buttons and buttons without those data show
            // nothing.
            switch (ButtonManagerBase.GetButtonCategory(buttonType))
            {
            case ButtonCategory.Girl:
                GirlButton girl = buttonManager.GetGirlButton(buttonType);
                if (girl != null && girl.HasNormalSkill())
                {
                    // The stored id is cast to CardSkillType here, and to BlowType in the skill
                    // branch, before being passed to Play.
                    textCutIn_.Play((CardSkillType)girl.InGameCardData_.NormalSkillTypeId_);
                }
                break;
            case ButtonCategory.Skill:
                SkillButtonBase skill = buttonManager.GetSkillButton(buttonType);
                if (skill != null && skill.InGameCostumeData_ != null)
                {
                    textCutIn_.Play((BlowType)skill.InGameCostumeData_.BlowTypeId_);
                }
                break;
            }
        }

        public void ExecCutInPause()
        {
            if (textCutIn_ != null)
            {
                textCutIn_.Pause();
            }
        }

        public void ExecCutInRestart()
        {
            if (textCutIn_ != null)
            {
                textCutIn_.Restart();
            }
        }
    }
}
