/*
 * Empty MonoBehaviour in the avatar Secret namespace that declares no fields or behaviour.
 */
using UnityEngine;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.Avatar.Secret
{
    public class AvatarSecret : MonoBehaviour
    {
    }
}
