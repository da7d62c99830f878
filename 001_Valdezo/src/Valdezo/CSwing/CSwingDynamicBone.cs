/*
 * Holds per-bone swing parameters from the list; CSwingCharacter sorts by order ascending.
 */
namespace Valdezo.CSwing
{
    /// <summary>
    /// 揺れるボーン: 元の向きへ戻る力、動きの減衰、重さ。order の順に計算する
    /// </summary>
    public class CSwingDynamicBone : CSwingBone
    {
        public int order;
        public float stiffnessForce;
        public float dragForce;
        public float mass;
    }
}
