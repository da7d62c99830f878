// Stand-in for the Unity engine: WWW, its URL unescaping.
namespace UnityEngine
{
    public class WWW
    {
        public static string UnEscapeURL(string s) { return System.Uri.UnescapeDataString(s.Replace('+', ' ')); }
    }
}
