/*
 * Decides which screen a requested transition really goes to. When the current screen is one of
 * the four IntroduceAnimation screens, the target is returned unchanged. From any other screen, a
 * request for MyPageTop goes to IntroduceAnimationTop instead when
 * IntroduceJudgement.NewIntroduceJudgement() returns more than zero.
 */
using UnityEngine;
using Valdezo.Scene.IntroduceAnimation;

namespace Valdezo.Scene
{
    public static class GameManangerTransitionCommndeer
    {
        /// <summary>
        /// 中継させたいシーンがあるかを判断し、いずれのシーンに遷移するかを確定するメソッド
        /// </summary>
        /// <param name="currentDisplay"></param>
        /// <param name="targetDisplay"></param>
        /// <returns></returns>
        public static GameManager.Displays CommndeerTransition(GameManager.Displays currentDisplay, GameManager.Displays targetDisplay)
        {
            // The four IntroduceAnimation cases break straight out, so a transition that starts
            // inside the animation screens is never redirected again.
            switch(currentDisplay)
            {
                case GameManager.Displays.IntroduceAnimationTop:
                    break;
                case GameManager.Displays.IntroduceAnimationAvatar:
                    break;
                case GameManager.Displays.IntroduceAnimationCard:
                    break;
                case GameManager.Displays.IntroduceAnimationCostume:
                    break;
                default:
                    //ゲームトップへの遷移を検知したとき
                    //新しいアイテムをゲットしたフラグがプレイヤーセーブデータに立っていれば、トップ画面以外（ex:MapScene）からの遷移でも中継する
                    if (targetDisplay == GameManager.Displays.MyPageTop && Valdezo.Scene.IntroduceAnimation.IntroduceJudgement.NewIntroduceJudgement() > 0)
                    {
                        return GameManager.Displays.IntroduceAnimationTop;
                    }
                    break;
            }

            // Every path that did not redirect ends here and returns the requested screen.
            return targetDisplay;
        }
    }
}
