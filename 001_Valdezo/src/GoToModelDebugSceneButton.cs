/*
 * Button handler that starts a black fade to the model preview display.
 */
using UnityEngine;

public class GoToModelDebugSceneButton : MonoBehaviour
{
    public void GoToModelDebugScene()
    {
        Valdezo.Scene.GameManager.Instance_.FadeTransitionDisplay(Valdezo.Scene.GameManager.Displays.ModelPreview, Color.black, false);
    }
}
