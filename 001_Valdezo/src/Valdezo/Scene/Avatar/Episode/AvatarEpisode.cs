/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using Valdezo.Data;
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Avatar.Episode {
    public class AvatarEpisode : MonoBehaviour {

    }
}
