/*
 * Keeps this debug object alive across scene loads by marking it in Awake, and only once; the
 * scene-change click handler does nothing.
 */
using UnityEngine;

public class GameManagerDebug : MonoBehaviour
{
    [SerializeField]
    public int effectIndex = 0;
    bool isAwaked = false;

    void Awake()
    {
        if (isAwaked == false)
        {
            isAwaked = true;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void OnButtonClickChangeScene()
    {
    }

}
