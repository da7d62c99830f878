/*
 * Receives animation events on a model object and passes them on to the linked script setter.
 * EndMotion and EndCostumeSkillMotion each do nothing while no setter is linked.
 */
using UnityEngine;

namespace Valdezo.ModelAssetBundleLoader.OutGame
{
    public class OutGameEndMotionDelegate : MonoBehaviour
    {
        public OutGameCharacterScriptSetter scriptSetter_ = null;

        /// <summary>
        /// リザルト画面で投げられるイベント呼び出し(モーション終了タイミングの取得)
        /// </summary>
        public void EndMotion()
        {
            if(scriptSetter_ != null) scriptSetter_.EndMotion();
        }

        /// <summary>
        /// リザルト画面で投げられるイベント呼び出し(スキルを開始するタイミングの取得)
        /// </summary>
        public void EndCostumeSkillMotion()
        {
            if (scriptSetter_ != null && scriptSetter_.endCostumeSkillMotionAction_ != null) scriptSetter_.endCostumeSkillMotionAction_();
        }
    }
}
