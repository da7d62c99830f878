namespace TalsaRa
{
    /// <summary>
    /// MonoBehaviourSingleton for managers that carry over between scenes (they call
    /// DontDestroyOnLoad in OnAwake).
    /// </summary>
    public class MonoBehaviourExtendSingleton<T> : MonoBehaviourSingleton<T> where T : MonoBehaviourExtendSingleton<T>
    {
    }
}
