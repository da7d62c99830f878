/*
 * Plays eight frames along U: each interval the texture offset moves one eighth and wraps to zero,
 * and the renderer shows only while isRender_ is true.
 */
using UnityEngine;

/// <summary>
/// 一定間隔ごとにUVを1コマ分移動させるアニメーション
/// isRender_ が false の間は描画しない
/// </summary>
public class UVtest : MonoBehaviour {
	private const float STEP = 8.0F;
	private float timer = 0;
	public float interval = 1.0F;
	public bool isRender_ = true;

	void Update () {
		Renderer target = GetComponent<Renderer>();
		target.enabled = isRender_;
		timer += Time.deltaTime;
		if (timer >= interval) {
			float nextU = target.material.mainTextureOffset.x + 1.0F / STEP;
			// After 0.875 the next value, 1.0, wraps to 0.
			target.material.mainTextureOffset = new Vector2(nextU > 1.0F - 1.0F / STEP ? 0 : nextU, 0);
			timer = 0;
		}
	}
}
