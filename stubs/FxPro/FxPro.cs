// Stand-in for the FxPro camera effects (bloom, depth of field, colour effects): holds the settings; nothing is drawn.
using FxProNS;
using UnityEngine;

public class FxPro : MonoBehaviour
{
    public bool BloomEnabled;
    public bool DOFEnabled;
    public bool ChromaticAberration;
    public float ChromaticAberrationOffset;
    public bool ChromaticAberrationPrecise;
    public float CloseTintStrength;
    public bool ColorEffectsEnabled;
    public float DesaturateDarksStrength;
    public float DesaturateFarObjsStrength;
    public float FarTintStrength;
    public float FilmGrainIntensity;
    public float FilmGrainTiling;
    public float FogStrength;
    public bool LensCurvatureEnabled;
    public bool LensCurvaturePrecise;
    public float LensDirtIntensity;
    public EffectsQuality Quality;
    public BloomHelperParams BloomParams = new BloomHelperParams();
    public DOFHelperParams DOFParams = new DOFHelperParams();

    /// <summary>
    /// Applies the settings (nothing to build in the stand-in).
    /// </summary>
    public void Init(bool searchForNonDepthmapAlphaObjects)
    {
    }

    public void InitBloomParam()
    {
    }
}

namespace FxProNS
{
    public enum EffectsQuality
    {
        Fast,
    }

    public class BloomHelperParams
    {
        public float BloomIntensity;
        public float BloomSoftness;
        public float BloomThreshold;
        public Color BloomTint = Color.white;
    }

    public class DOFHelperParams
    {
        public bool AutoFocus;
        public Transform Target;
        public float FocalLengthMultiplier;
        public float DOFBlurSize;
        public bool DoubleIntensityBlur;
    }
}
