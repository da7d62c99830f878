namespace Valdezo.Game.NoteData
{
    public class NoteDataFileManager : UnityEngine.MonoBehaviour
    {
        public static string SelectedString;
    }
}
