/*
 * Switches two overlay mesh renderers for the scene states: OnNormal hides both, OnNearDeath shows
 * only the damage renderer and OnPreSRMotion shows only the skill renderer. FillQuad sizes this
 * quad to an NGUI camera's view.
 */
using System;
using UnityEngine;


namespace Valdezo.Scene.DanceScene
{
    public class DanceSceneRenderTextureColorChanger : MonoBehaviour
    {
        [SerializeField]
        private MeshRenderer damageMeshRenderer_;

        [SerializeField]
        private MeshRenderer skillMeshRenderer_;

        public Action onPreSRMotionChangeMaxAction_;

        public void OnPreSRMotionChnageMax()
        {
            if (onPreSRMotionChangeMaxAction_ != null)
            {
                onPreSRMotionChangeMaxAction_();
            }

        }

        public void OnNormal()
        {
            skillMeshRenderer_.enabled = false;
            damageMeshRenderer_.enabled = false;
        }

        public void OnNearDeath()
        {
            damageMeshRenderer_.enabled = true;
            skillMeshRenderer_.enabled = false;
        }

        public void OnPreSRMotion()
        {
            damageMeshRenderer_.enabled = false;
            skillMeshRenderer_.enabled = true;
        }

        public void FillQuad(Camera targetNGUICamera)
        {
            Vector3[] corners = NGUITools.GetWorldCorners(targetNGUICamera);

            // GetWorldCorners lists the corners from bottom-left going up and then right, so
            // corners 0 to 1 span the height and corners 1 to 2 the width; corners from (-2,-1) to
            // (2,1) give a scale of (4, 2, 1).
            float height = corners[1].y - corners[0].y;
            float width = corners[2].x - corners[1].x;

            transform.localScale = new Vector3(width, height, 1);
        }

    }

}
