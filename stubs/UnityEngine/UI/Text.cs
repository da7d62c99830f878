// Stand-in for the Unity engine: UnityEngine.UI.Text, a plain text component that keeps its text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
