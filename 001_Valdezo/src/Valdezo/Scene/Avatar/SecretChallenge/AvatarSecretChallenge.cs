/*
 * Empty MonoBehaviour in the avatar SecretChallenge namespace that declares no fields or
 * behaviour.
 */
using UnityEngine;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.Avatar.SecretChallenge
{
    public class AvatarSecretChallenge : MonoBehaviour
    {
    }
}
