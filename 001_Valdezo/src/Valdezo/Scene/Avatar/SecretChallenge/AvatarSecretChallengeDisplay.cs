using UnityEngine;
using Valdezo.Master;
using Valdezo.Common;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.NGUIExtendTools;
using Valdezo.Sound;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.SceneDebugLog;
using Valdezo.Scene.Avatar.VoiceLibrary;

using Valdezo.Scene.MensHeartMusicSelect;//MensHeart情報。

namespace Valdezo.Scene.Avatar.SecretChallenge
{
	/// <summary>
	/// Holds no members; the challenge screen has no behaviour yet.
	/// </summary>
	public class AvatarSecretChallengeDisplay : MonoBehaviour
	{
	}
}
