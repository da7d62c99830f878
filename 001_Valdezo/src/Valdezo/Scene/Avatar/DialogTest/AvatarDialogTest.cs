using Valdezo.Scene.Avatar.DialogTest;
using UnityEngine;

namespace Valdezo.Scene.Avatar.DialogTest {
	/// <summary>
	/// アバターシーンデバッグ画面のコントローラ
	/// </summary>
	public class AvatarDialogTest : MonoBehaviour {
	}
}
