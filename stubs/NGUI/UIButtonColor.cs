// Stand-in for NGUI: UIButtonColor, the colours a button shows in each state; the state is held.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color defaultColor { get; set; } = Color.white;
    public Color disabledColor { get; set; } = Color.gray;
    public State state { get; set; }

    public virtual void SetState(State state, bool instant)
    {
        this.state = state;
    }
}
