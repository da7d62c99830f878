/*
 * Second stage of the avatar intro. It walks scriptList_ one avatar at a time. Each avatar first
 * plays an AvatarInstruction event script through EventManager2. When that script ends,
 * OnEndScript fires the StartUp animation and fills the name, grade and CV labels from master
 * data. An animation key then calls OnUpAnimationEnd to move to the next avatar. When the list
 * runs out, or any lookup fails, TransitionNextScene blacks out the screen, hides the marquee and
 * hands control back to the parent display. Every frame, Update copies the placeholder's x
 * position to the script character's texture offset.
 */
using Valdezo.Avatar;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.EventScript;
using System.Collections.Generic;
using UnityEngine;
using GameManager = Valdezo.Scene.GameManager;

namespace Valdezo.Scene.IntroduceAnimation.AvatarAnimation
{
    [RequireComponent(typeof(Animator))]
    public class SequenceSecondDirector : MonoBehaviour
    {
        const string Se_036_slide_ = "se_036_slide";

        readonly string SchoolName_ = "聖櫻学園";
        readonly string CVHeader = "CV: ";

        [SerializeField]
        NewAvatarAnimationDisplay parentAvatarDisplay_;

        [SerializeField]
        UILabel nameLabel_;

        [SerializeField]
        UILabel avatarDegreeLabel_;

        [SerializeField]
        UILabel cvLabel_;

        [SerializeField]
        UIWidget marqueePointObj_;

        [SerializeField]
        UISprite blackOutTexture_;

        [SerializeField]
        GameObject avatarPositionGameObject_;

        [SerializeField]
        UI2DSprite blackOutSprite_;

        List<AvatarBehaviourPlayData> scriptList_ = new List<AvatarBehaviourPlayData>();
        /// <summary>
        /// List&lt;T&gt;.Enumerator is a struct. Keeping it in this field lets each MoveNext call
        /// advance the same position.
        /// </summary>
        List<AvatarBehaviourPlayData>.Enumerator current_;

        Transform cachedTransform_;
        Animator animator_;

        /// <summary>
        /// True while an avatar's event script is running. OnPressedSkip reads it to decide whether
        /// EventManager2 must be told to skip.
        /// </summary>
        bool isScriptExecuted_;

        /// <summary>
        /// Stays true through the first OnUpAnimationEnd, so the first avatar gets no Reset
        /// trigger. It also makes the background and avatar setup in StartScript run only once.
        /// </summary>
        bool isFirstTime_ = true;

        void Awake()
        {
            cachedTransform_ = this.transform;

            if (parentAvatarDisplay_ == null)
            {
                Transform parent = cachedTransform_.parent;
                parentAvatarDisplay_ = parent.GetComponent<NewAvatarAnimationDisplay>();
            }

            if (parentAvatarDisplay_ == null)
            {
                Debug.Log.Error("NewAvatarAnimationDisplay is not found");
            }

            if (animator_ == null)
            {
                animator_ = this.GetComponent<Animator>();
            }
        }

        public void StartScript()
        {
            blackOutTexture_.enabled = false;

            // If the list is null, the stage ends at once. An empty list also ends at once,
            // because the first MoveNext returns false.
            if (scriptList_ == null)
            {
                isScriptExecuted_ = false;
                Debug.Log.Error("ScriptList load failed");
                TransitionNextScene();
                return;
            }

            current_ = scriptList_.GetEnumerator();
            // This starts the first avatar before isFirstTime_ is cleared below.
            OnUpAnimationEnd();

            if (isFirstTime_)
            {
                CommonUI.CommonUIManager.Instance_.Background_.SetById(68, true);
                isFirstTime_ = false;

                CommonUI.CommonUIManager.Instance_.Avatar_.gameObject.SetActive(true);
                CommonUI.CommonUIManager.Instance_.Avatar_.ShowAvatar();
            }
        }

        public void MoveBackGraound()
        {
            if (blackOutSprite_ != null)
            {
                blackOutSprite_.enabled = false;
            }
        }

        public void TransitionNextScene()
        {
            if (blackOutSprite_ != null)
            {
                blackOutSprite_.enabled = true;
                blackOutSprite_.color = Color.black;
            }
            CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(false);
            parentAvatarDisplay_.TransitionNextScene();
        }

        private void Update()
        {
            // Only x is copied, and the cast truncates it. For example, 12.7 becomes an offset of
            // 12.
            Vector3 temAvatarsPos_ = Vector3.zero;
            temAvatarsPos_.x = avatarPositionGameObject_.transform.localPosition.x;
            Singleton<ScriptCharacter>.Instance.SetAvatarTextureHorizontalOffset((int)temAvatarsPos_.x);
        }

        /// <summary>
        /// <para>ActionEditorのPlayableで設定しているkeyでコールバックでよんでもらっています</para>
        /// <para>ネストするの好きのでAnimationEditor内でのイベントにしなかっただけですよ</para>
        /// <para>それで、OnEndScriptへ遷移していますよ</para>
        /// </summary>
        public void OnUpAnimationEnd()
        {
            blackOutTexture_.enabled = false;
            isScriptExecuted_ = true;

            // MoveNext returns false after the last avatar, which ends the stage.
            bool ended = !current_.MoveNext();
            if (ended)
            {
                if (blackOutSprite_ != null)
                {
                    blackOutSprite_.enabled = true;
                }
                isScriptExecuted_ = false;
                Debug.Log.Debug("End ReleaseAnimation");
                TransitionNextScene();
                return;
            }

            if (current_.Current == null)
            {
                Debug.Log.Error("予期せぬエラーです");
                TransitionNextScene();
                return;
            }

            if (!isFirstTime_)
            {
                // From the second avatar on, the animator is returned to its start state before
                // the next script plays.
                animator_.SetTrigger("Reset");
            }
            CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(true);
            CommonUI.CommonUIManager.Instance_.Marquee_.setMarqueeText(new string[] {string.Empty} , new Vector4(0f , 969f , 1920f , 112f) , new Vector3(0.75f , 0.2f , 0.8f) , 0f , 1920f , CommonUI.Marquee.textType.Text , CommonUI.Marquee.textAline.Center , CommonUI.Marquee.actionType.Non , 10000 , 10 , 34);
            AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();

            // The script is started while the camera type is Default. AllBody is set right after
            // the call returns, and OnEndScript later switches to BustUp.
            Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.Default;
            Singleton<EventManager2>.Instance.StartScript(EventManager2.EventType.AvatarInstruction , current_.Current.AvatarId , current_.Current.AvatarId , OnEndScript , GameManager.Displays.None);
            Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.AllBody;
        }

        public void OnPressedSkip()
        {
            // In both branches the stage advances to the next avatar. A running script is stopped
            // first.
            if (isScriptExecuted_)
            {
                Singleton<EventManager2>.Instance.Skip();
                OnUpAnimationEnd();
            }
            else
            {
                OnUpAnimationEnd();
            }
        }

        /// <summary>
        /// しゃべり終わったアップダウンが初期位置に戻った後のアニメーション
        /// </summary>
        private void OnEndScript()
        {
            blackOutTexture_.enabled = true;
            isScriptExecuted_ = false;
            if (animator_ != null)
            {
                // A Reset that is still set is cleared before StartUp fires.
                var tem = animator_.GetBool("Reset");
                if (tem)
                {
                    animator_.SetBool("Reset" , false);
                }
                animator_.SetTrigger("StartUp");
            }
            // current_ still points to the avatar whose script just ended, so the labels describe
            // that avatar.
            SetLabels(current_.Current.AvatarId);
            CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(false);
            Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.BustUp;
        }

        void SetLabels(int avatarId)
        {
            // The lookup chain runs avatar, then character, then grade, then CV. A missing avatar,
            // character or CV ends the stage. A missing grade only leaves the grade text empty.
            var masterAvatar = DataManager.MasterData.MasterAvatar.Find(x => x.Avatar_id == avatarId);
            if (masterAvatar == null)
            {
                Debug.Log.Error("MasterAvatar not Found: " + avatarId);
                TransitionNextScene();
                return;
            }
            var masterCharacter = DataManager.MasterData.MasterCharacter.Find(x => x.Character_id == masterAvatar.Character_id);
            // The grade lookup guards against null itself, because masterCharacter is only checked
            // after this line.
            var masterGradeChar = masterCharacter == null ? null : DataManager.MasterData.MasterCharacterGrade.Find(x => x.Character_grade_id == masterCharacter.Character_grade_id);

            string tCharactergrade = string.Empty;
            if (masterGradeChar != null)
            {
                tCharactergrade = masterGradeChar.Character_grade;
            }

            if (masterCharacter == null)
            {
                Debug.Log.Error("MasterCharacter not Found: " + masterAvatar.Character_id);
                TransitionNextScene();
                return;
            }
            nameLabel_.text = masterCharacter.Character_name;
            // With grade text "G" and short catch copy "C", the label reads SchoolName_ + "G C".
            avatarDegreeLabel_.text = SchoolName_ + tCharactergrade + ' ' + masterCharacter.Catch_copy_short;
            var masterCV = DataManager.MasterData.MasterCharacterCv.Find(x => x.Character_cv_id == masterCharacter.Character_cv_id);
            if (masterCV == null)
            {
                Debug.Log.Error("MasterCharacterCv not Found: " + masterCharacter.Character_cv_id);
                TransitionNextScene();
                return;
            }
            // If the CV is missing, the stage ends before this line, and the name and degree
            // labels have already been updated.
            cvLabel_.text = CVHeader + masterCV.Character_cv;
        }

        public void PlayIconWaveSe()
        {
            // This plays the slide sound, not the icon-wave sound.
            MainSoundManager.Instance_.PlaySE(Se_036_slide_ , null);
        }
    }
}
