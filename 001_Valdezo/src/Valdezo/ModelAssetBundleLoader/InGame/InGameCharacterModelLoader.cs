/*
 * Makes an in-game character's head, body, shoe and accessory objects visible, then moves them
 * under a given parent and gives each the parent's layer.
 */
using UnityEngine;

namespace Valdezo.ModelAssetBundleLoader.InGame
{
    public class InGameCharacterModelLoader : BaesCharacterModelObjectLoader
    {
        public InGameCharacterModelLoader()
        {

        }

        /// <summary>
        /// Every part is activated before the null check, so a null parent still shows all parts
        /// but leaves them where they are.
        /// </summary>
        public override void SetParent(UnityEngine.GameObject parent)
        {
            headObject_.SetActive(true);
            bodyObject_.SetActive(true);
            shoseObject_.SetActive(true);

            foreach (GameObject obj in acceList_)
                obj.SetActive(true);


            if (parent == null)
                return;

            Transform tempTransform = parent.transform;
            // Passing false keeps each part's local position, rotation and scale, so parts are
            // placed relative to the parent instead of keeping their world pose.
            headObject_.transform.SetParent(tempTransform,false);
            NGUITools.SetLayer(headObject_, parent.layer);

            bodyObject_.transform.SetParent(tempTransform,false);
            NGUITools.SetLayer(bodyObject_, parent.layer);
            shoseObject_.transform.SetParent(tempTransform,false);
            NGUITools.SetLayer(shoseObject_, parent.layer);

            foreach (GameObject obj in acceList_)
            {
                obj.transform.SetParent(tempTransform, false);
                NGUITools.SetLayer(obj, parent.layer);
            }
        }
    }
}
