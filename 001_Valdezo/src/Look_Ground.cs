using UnityEngine;

/// <summary>
/// 常に地面（真下）を向かせる
/// </summary>
public class Look_Ground : MonoBehaviour {
	void LateUpdate () {
		transform.rotation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
	}
}
