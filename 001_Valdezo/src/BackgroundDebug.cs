/*
 * Keeps this object alive across scene loads and, on a button click, tells the shared background
 * to show the background whose id is set in backgroundIndex.
 */
using UnityEngine;

public class BackgroundDebug : MonoBehaviour {

    [SerializeField]
    public int backgroundIndex = 0;

    private bool isAwaked = false;

    private void Awake()
    {
        if (!isAwaked)
        {
            isAwaked = true;

            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void OnButtonClickLoad()
    {
        Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Background_.SetById(backgroundIndex);
    }

}
