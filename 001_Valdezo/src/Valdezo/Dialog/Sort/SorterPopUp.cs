/*
 * Sort popup dialog that runs the BaseDialog Initialize in Awake, before IconSorter opens or
 * closes it.
 */
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Sort
{
    public class SorterPopUp : BaseDialog
    {
        //--------------------------------------------------------------
        // メソッド-MonoBehaviour.
        //--------------------------------------------------------------
        void Awake()
        {
            Initialize();
        }
    }
}
