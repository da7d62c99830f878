// Stand-in for NGUI: UIEventTrigger, delegate lists run by the touch events an object receives.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    /// <summary>The trigger whose delegates are running.</summary>
    public static UIEventTrigger current;

    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    protected void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
    protected void OnClick() { Run(onClick); }

    void Run(List<EventDelegate> list)
    {
        UIEventTrigger previous = current;
        current = this;
        EventDelegate.Execute(list);
        current = previous;
    }
}
