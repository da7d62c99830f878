// Stand-in for the Unity engine: UnityEngine.UI.InputField, a plain input field that keeps its text.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
