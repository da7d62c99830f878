namespace Valdezo.CSwing
{
    /// <summary>
    /// 揺れないボーン: 揺れるボーンが当たる体の部分
    /// </summary>
    public class CSwingStaticBone : CSwingBone
    {
    }
}
