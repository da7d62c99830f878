/*
 * Declares the event scene's manager on top of ValdezoSceneManagerBase, with a background id
 * setter.
 */
using Valdezo.Scene;
using UnityEngine;

public class EventScene : ValdezoSceneManagerBase
{
    public void SetBackgroundId(int id)
    {

    }
}
