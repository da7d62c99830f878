/*
 * Declares an empty subclass of ValdezoSceneManagerBase; all of its behavior is inherited from
 * that base.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.LoginBonus
{
    public class LoginBonusSceneManager : ValdezoSceneManagerBase
    {
    }

}
