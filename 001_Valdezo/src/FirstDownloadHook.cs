/*
 * Passes a character-change request to the FirstDownload component on the assigned object, looking
 * it up on each call.
 */
using UnityEngine;

public class FirstDownloadHook : MonoBehaviour
{
    [SerializeField] private GameObject    firstDownload_  = null;

    public void ChangeCharacter()
    {
        FirstDownload firstDown = firstDownload_.GetComponent<FirstDownload>();
        firstDown.ChangeCharacter();
    }

}
