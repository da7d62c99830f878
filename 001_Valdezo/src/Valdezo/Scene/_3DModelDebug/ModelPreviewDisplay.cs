/*
 * Debug display that previews a 3D model. It hides the common background while active and shows it
 * again when deactivation starts. Its return action runs ModelParent's avatar change request as a
 * coroutine on this component. Displays_ reports it to GameManager as ModelPreview.
 */
using Valdezo.Scene._3DModelDebug;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene._3DModelDebug
{
    public class ModelPreviewDisplay : DisplayBase
    {
        /* フィールド定義 --------------------------- */
        [SerializeField]
        private ModelParent modelParent_;


        /** 
         * 戻る押下
         */
        public void ReturnMenuScene()
        {
            // PlayerのAvatarデータ再取得処理	
            this.StartCoroutine(modelParent_.RequestAvatarChange());

        }


        public override IEnumerator OnActivateStart()
        {
            // Pairs with OnDeactivateStart, which makes the background visible again.
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Background_.gameObject.SetActive(false);
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Background_.gameObject.SetActive(true);

            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// This is the key GameManager uses for this display.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.ModelPreview; }
        }
    }
}
