/*
 * Empty MonoBehaviour for the secret challenge display; unlike the secret display, it extends no
 * display base and adds no members.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Avatar.VoiceLibrary;


namespace Valdezo.Scene.Avatar.SecretChallenge
{
	public class AvatarSecretChallengeDisplay : MonoBehaviour
	{
	}
}
