/*
 * An empty Unity component with no fields or behavior of its own.
 */
using UnityEngine;


namespace Valdezo.Scene.Avatar.AvatarDetail
{
    public class AvatarDetail : MonoBehaviour
    {

    }
}
