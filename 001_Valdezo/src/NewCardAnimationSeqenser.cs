/*
 * Drives the Animator of the new-card intro and the exit from it. SetAnimationRoot reads the
 * notice type stored on the IntroduceAnimationDisplayTop component, found several ancestors up,
 * and picks an "isNext" branch. Animation events call PlayAnimationSE with a numeric sound id.
 * EndOfAnimation or SkipAnimation then runs NextDisplay, which returns to the intro selector while
 * unseen notices remain and otherwise fades to the my-page display.
 */
using Valdezo.Scene;
using Valdezo.Scene.IntroduceAnimation;
using UnityEngine;

public class NewCardAnimationSeqenser : MonoBehaviour
{
    Animator intoroduce_animator;

    public void SetAnimationRoot()
    {
        intoroduce_animator = GetComponent<Animator>();
        // The path goes up four parents, then looks for a child named "AnimationSelectorDisplay",
        // so it depends on that exact hierarchy. Notice type 1 sets isNext to 2, and any other
        // type, such as 3, sets it to 4.
        if (gameObject.transform.parent.parent.transform.parent.transform.parent.FindChild("AnimationSelectorDisplay").GetComponent<IntroduceAnimationDisplayTop>().noticeType_ != 1)
        {
            intoroduce_animator.SetInteger("isNext", 4);
        }
        else
        {
            intoroduce_animator.SetInteger("isNext", 2);
        }
    }

    public void PlayAnimationSE(int se_num)
    {
        string key;
        // Only the listed ids map to a sound key. Any other number, such as 37, returns without
        // playing anything.
        switch (se_num)
        {
            case 36:
                key = "se_036_slide";
                break;
            case 83:
                key = "se_083_twinkle";
                break;
            case 132:
                key = "se_132_bonus_get_2";
                break;
            case 134:
                key = "se_134_gacha_anime_start";
                break;
            case 135:
                key = "se_135_gacha_clothes_anime";
                break;
            case 137:
                key = "se_137_gacha_heart";
                break;
            case 138:
                key = "se_138_gacha_twinkle";
                break;
            case 140:
                key = "se_140_stamp2";
                break;
            default:
                return;
        }
        MainSoundManager.Instance_.PlaySE(key, null);
    }

    public void EndOfAnimation()
    {
        StartCoroutine(NextDisplay(true));
    }

    public void SkipAnimation()
    {
        StartCoroutine(NextDisplay(false));
    }

    /// <summary>
    /// Both callers pass the flag explicitly. The natural end waits 3 seconds before leaving, and a
    /// skip leaves at once.
    /// </summary>
    private System.Collections.IEnumerator NextDisplay(bool wait = false)
    {
        if (wait)
        {
            yield return new WaitForSeconds(3f);
        }
        //未受け取りのアバターがいたら、アバター受け取りシーケンスへ戻す
        if (IntroduceJudgement.NewIntroduceJudgement() > 0)
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.IntroduceAnimationTop, Color.black);
        }
        else
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
        }
    }
}
