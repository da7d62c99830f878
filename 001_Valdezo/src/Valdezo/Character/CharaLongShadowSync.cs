/*
 * Moves two long-shadow roots along the ground beneath a character's feet every frame. Each shadow
 * child is pushed along its local z axis and faded as its foot moves away from its baseline
 * height. SetupShadow records the baselines one second after it is called. SyncShadow starts the
 * endless update loop only when every reference is assigned and both shadow lists are non-empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Valdezo.Character
{
    public class CharaLongShadowSync : MonoBehaviour
    {
        public Transform longShadowLRoot;
        public Transform charaFootL;
        public Transform longShadowRRoot;
        public Transform charaFootR;
        public Color baseShaderColor;

        public List<Transform> longShadowsL = new List<Transform>();
        public List<Transform> longShadowsR = new List<Transform>();

        public float groundOffset = 6.0f / 1000f;
        public float offsetZScale = 1f;
        public float offsetAlphaScale = 1f;

        private float baseCharaHeightL;
        private float baseCharaHeightR;

        public void SetupShadow()
        {
            StartCoroutine(IE_SetupShadow());
        }

        private IEnumerator IE_SetupShadow()
        {
            // Foot heights are sampled after a one-second wait; until then both baselines stay 0,
            // so a loop already running measures height from y = 0.
            yield return new WaitForSeconds(1f);

            if (charaFootL != null && charaFootR != null)
            {
                baseCharaHeightL = charaFootL.position.y;
                baseCharaHeightR = charaFootR.position.y;
            }
        }

        public void SyncShadow()
        {
            if (
                longShadowLRoot != null && charaFootL != null
                && longShadowRRoot != null && charaFootR != null
                && longShadowsL.Count > 0 && longShadowsR.Count > 0
            )
            {
                StartCoroutine(IE_SyncShadow());
            }
        }

        private IEnumerator IE_SyncShadow()
        {
            while (true)
            {
                //L
                //COuntAndOffset
                var charaFootPosL = charaFootL.position;
                // Max minus min gives the absolute distance from the baseline, so lowering a foot
                // also stretches and fades its shadow; a baseline of 0.1 with the foot at 0.3
                // gives 0.2.
                var charaHeightDiffL = Mathf.Max(charaFootPosL.y, baseCharaHeightL) - Mathf.Min(charaFootPosL.y, baseCharaHeightL);

                //SyncPosition
                charaFootPosL.y = groundOffset;
                longShadowLRoot.position = charaFootPosL;


                for (int i = 0; i < longShadowsL.Count; i++)
                {
                    // Every child gets the same z offset; with offsetZScale 1 and a difference of
                    // 0.2, each sits at local z 0.2.
                    longShadowsL[i].localPosition = new Vector3(0f, 0f, charaHeightDiffL * offsetZScale);
                }

                Color newAlphaColorL = baseShaderColor;
                // Alpha drops linearly: a base alpha of 0.5 and a difference of 0.2 with
                // offsetAlphaScale 1 give 0.3.
                newAlphaColorL.a = baseShaderColor.a - (charaHeightDiffL * offsetAlphaScale);
                // Only the first shadow's renderer is set, through sharedMaterial, which changes
                // the material for every renderer that uses it.
                longShadowsL[0].GetComponent<Renderer>().sharedMaterial.SetColor("_Color", newAlphaColorL);


                //R
                //COuntAndOffset
                var charaFootPosR = charaFootR.position;
                // Same steps as the left foot, using the right root, list and baseline.
                var charaHeightDiffR = Mathf.Max(charaFootPosR.y, baseCharaHeightR) - Mathf.Min(charaFootPosR.y, baseCharaHeightR);

                //SyncPosition
                charaFootPosR.y = groundOffset;
                longShadowRRoot.position = charaFootPosR;


                for (int i = 0; i < longShadowsR.Count; i++)
                {
                    longShadowsR[i].localPosition = new Vector3(0f, 0f, charaHeightDiffR * offsetZScale);
                }

                Color newAlphaColorR = baseShaderColor;
                newAlphaColorR.a = baseShaderColor.a - (charaHeightDiffR * offsetAlphaScale);
                longShadowsR[0].GetComponent<Renderer>().sharedMaterial.SetColor("_Color", newAlphaColorR);

                yield return null;
            }
        }
    }
}
