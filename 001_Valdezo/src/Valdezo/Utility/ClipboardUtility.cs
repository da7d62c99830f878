/*
 * Static pass-through that forwards clipboard writes and reads to ClipboardPlugin.
 */
namespace Valdezo.Utility
{
    public static class ClipboardUtility
    {
        public static void SetClipboardText(string text)
        {
            ClipboardPlugin.SetClipboardText(text);
        }

        public static string GetClipboardText()
        {
            return ClipboardPlugin.GetClipboardText();
        }
    }
}
