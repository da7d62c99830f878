/*
 * Forwards the start-button animation request to an OpeningMovie component, which Awake finds once
 * on the assigned GameObject and caches.
 */
using UnityEngine;
using DG.Tweening;

public class DownloadNotification : MonoBehaviour
{
    [SerializeField] private GameObject   opningMovie_              = null;

    private OpeningMovie            openingMovieScript_     = null;

    
    //★Aky[ VZ
    void Awake()
    {
        // The lookup runs only while nothing is cached and the object is assigned, and
        // GameStartButtonAnimation relies on it having found the component.
        if ( openingMovieScript_ == null ) {
            if ( opningMovie_ != null ) {
                openingMovieScript_ = opningMovie_.GetComponent<OpeningMovie>();
            }
        }
    }

    //★Q[X^[g{^Aj
    public void GameStartButtonAnimation()
    {
        openingMovieScript_.GameStartButtonAnimation();
    }

    
    //★SAb`Aj
    private void OnCompleteAction()
    {
    }

}
