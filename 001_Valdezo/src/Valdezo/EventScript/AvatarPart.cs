/*
 * Calls Setup on the EventManager2 singleton when this component starts.
 */
using UnityEngine;

namespace Valdezo.EventScript
{
    public class AvatarPart : MonoBehaviour 
    {
	    void Start () 
        {
	        Singleton<EventManager2>.Instance.Setup();
        }
    }
}
