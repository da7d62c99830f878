/*
 * Relays two parameterless calls, OnSeTrigger and OnAniamationFinishTrriger, to whichever Action
 * is assigned to the matching field; an unassigned field makes that call do nothing.
 */
using System;
using UnityEngine;

public class AnimationTrigger : MonoBehaviour
{
    public Action onSeTrigger_;
    public Action onAniamtionFinishTrigger_;

    public void OnSeTrigger()
    {
        if (onSeTrigger_ != null)
        {
            onSeTrigger_();
        }
    }

    public void OnAniamationFinishTrriger()
    {
        if (onAniamtionFinishTrigger_ != null)
        {
            onAniamtionFinishTrigger_();
        }
    }
}
