/*
 * Keeps one modal widget per ModalType, configured in the inspector, and switches each on or off
 * by type. Awake runs once, guarded by a flag. It activates the controller's own panel, hides
 * every listed modal and copies the list into a dictionary. SetActive calls Awake itself, so it
 * works even before Unity has woken the component.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.CommonUI
{
    /// <summary>
    /// ダイアログのモーダルを管理
    /// </summary>
    [RequireComponent(typeof(UIPanel))]
    public class DialogsModalController : MonoBehaviour
    {
        public enum ModalType
        {
            Dialogs,
            MenuDialog
        }

        [SerializeField] [Header("ダイアログのモーダル")] private List<ModalObject> modalDialogsList_ = new List<ModalObject>();

        [System.Serializable] public struct ModalObject {
            public ModalType type_;
            public UIWidget modalWidget_;
        }

        private Dictionary<ModalType, UIWidget> modalDic_ = new Dictionary<ModalType, UIWidget>();

        private UIPanel cachedPanel_;
        private bool isAwakeComplete_ = false;

        private void Awake()
        {
            if (isAwakeComplete_)
            {
                return;
            }
            isAwakeComplete_ = true;

            cachedPanel_ = GetComponent<UIPanel>();
            cachedPanel_.cachedGameObject.SetActive(true);

            // A null list leaves the dictionary empty, so every later SetActive call returns
            // without effect.
            if (modalDialogsList_ == null)
            {
                return;
            }

            foreach (var m in modalDialogsList_)
            {
                // Each entry needs its widget assigned, since its object is deactivated here
                // before being indexed.
                m.modalWidget_.cachedGameObject.SetActive(false);
            }

            AddModalsDictionary(modalDialogsList_);
        }

        public void SetActive(ModalType type, bool isActive)
        {
            Awake();

            if (!modalDic_.ContainsKey(type))
            {
                return;
            }

            // Only the modal widget's object changes; the panel itself stays as Awake left it.
            modalDic_[type].cachedGameObject.SetActive(isActive);
        }

        private void AddModalsDictionary(List<ModalObject> modalList)
        {
            if (modalList == null)
            {
                return;
            }

            foreach (var m in modalList)
            {
                // A repeated type is skipped, so the first entry for that type in the inspector
                // list wins.
                if (modalDic_.ContainsKey(m.type_))
                {
                    continue;
                }
                modalDic_.Add(m.type_, m.modalWidget_);
            }
        }

        private void SetActivePanel(bool isActive)
        {
            if (!isActive)
            {
                foreach (var i in modalDic_)
                {
                    if (i.Value.cachedGameObject.activeSelf)
                    {
                        isActive = true;
                        break;
                    }
                }
            }
            cachedPanel_.cachedGameObject.SetActive(isActive);
        }
    }
}
