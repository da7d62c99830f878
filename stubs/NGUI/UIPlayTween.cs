// Stand-in for NGUI: UIPlayTween, plays the tweens of one group on its object and below.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public int tweenGroup;

    public void Play(bool forward)
    {
        foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
        {
            if (tween.tweenGroup != tweenGroup) continue;
            tween.Play(forward);
            tween.ResetToBeginning();
        }
    }
}
