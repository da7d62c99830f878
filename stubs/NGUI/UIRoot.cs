// Stand-in for NGUI: UIRoot, the top of a UI hierarchy with the virtual screen height it is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1080;

    public int activeHeight { get { return manualHeight; } }
}
