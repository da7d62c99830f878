/*
 * A Unity component that relays a call to OnStartAnimationFinish into the optional
 * onStartAnimationFinished_ callback, and does nothing when no callback is assigned.
 */
using UnityEngine;
using System;

public class StartAnimationFinishTriger : MonoBehaviour {

    public Action onStartAnimationFinished_;

    public StartAnimationFinishTriger()
    {
    }

    public void OnStartAnimationFinish()
    {
        if (onStartAnimationFinished_ != null)
        {
            onStartAnimationFinished_();
        }
    }
}
