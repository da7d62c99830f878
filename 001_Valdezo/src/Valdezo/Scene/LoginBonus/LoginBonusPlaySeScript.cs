/*
 * Plays fixed sound effects from SeConst through MainSoundManager, one parameterless method per
 * sound, so Unity can call each by name, for example as an animation event.
 */
using UnityEngine;
using Valdezo.Debug;

namespace Valdezo.Scene.LoginBonus
{
    public class LoginBonusPlaySeScript : MonoBehaviour 
    {
        void PlaySeStart()
        {
            ExecutePlaySE(SeConst.Start);
        }

        void PlaySeIconWave()
        {
            ExecutePlaySE(SeConst.Iconwave);
        }

        void PlaySePopupClose()
        {
            ExecutePlaySE(SeConst.PopupClose);
        }

        void PlaySeSlide()
        {
            ExecutePlaySE(SeConst.Slide);
        }

        void PlaySeBonusGet1()
        {
            ExecutePlaySE(SeConst.BonusGet1);
        }

        void PlaySeBonusGet2()
        {
            ExecutePlaySE(SeConst.BonusGet2);
        }

        void PlaySeBonusGet3()
        {
            ExecutePlaySE(SeConst.BonusGet3);
        }

        void PlaySeStamp()
        {
            ExecutePlaySE(SeConst.Stamp);
        }

        /// <summary>
        /// All eight wrappers route through here and pass null as PlaySE's second argument.
        /// </summary>
        void ExecutePlaySE(string seConstStr)
        {
            MainSoundManager.Instance_.PlaySE(seConstStr, null);
        }
    }
}
