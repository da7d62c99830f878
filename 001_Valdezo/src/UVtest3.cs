/*
 * Moves the main material's texture offset by one frame each time interval seconds of unpaused
 * play have passed, treating the texture as a strip of step equal frames. As in UVtest2, Start
 * polls the parents each frame for the InGameManagerBase, and Update stays idle until the manager
 * is found and while a Pause state is current.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Scene.InGame;
/// <summary>
/// 一定間隔ごとにUVを1コマ分移動させるアニメーション
/// </summary>
public class UVtest3 : MonoBehaviour {
	/// <summary>
	/// 経過時間
	/// </summary>
	private float timer = 0;
	/// <summary>
	/// 更新間隔
	/// </summary>
	public float interval = 1.0F;
	/// <summary>
	/// アニメ分割数
	/// </summary>
	public float step = 8.0F;
    /// <summary>
    /// ゲーム状態保持オブジェクト
    /// </summary>
    private InGameManagerBase ingameManager_ = null;

    IEnumerator Start()
    {
        while (ingameManager_ == null)
        {
            ingameManager_ = NGUITools.FindInParents<InGameManagerBase>( gameObject );
            yield return null;
        }
    }

	void Update () {
        if ( ingameManager_ == null ) { return; }
        switch ( ingameManager_.GameStateCurrent_ )
        {
            case GameState.PauseMotion:
            case GameState.PauseSoundMotion:
            case GameState.PauseSound:
            case GameState.PauseNone:
                return;
        }
		//1回のu移動値
		float moveU = 1.0F / step;
		//u移動の開始値
		float startU = 1.0F - moveU;
		timer += Time.deltaTime;
		if (timer >= interval) {
			// With step 8, moveU is 0.125 and startU is 0.875. So x goes 0, 0.125 … 0.875, then
			// reaches 1.0, which exceeds startU and resets to 0. y is always forced to 0.
			GetComponent<Renderer>().material.mainTextureOffset = new Vector2(
				GetComponent<Renderer>().material.mainTextureOffset.x+moveU,
				0);
			//テクスチャの端まで移動したら、開始位置に戻す
			if(GetComponent<Renderer>().material.mainTextureOffset.x > startU) {
				GetComponent<Renderer>().material.mainTextureOffset = new Vector2(
					0,
					0);
			}
			// Resetting the timer to zero, instead of subtracting interval, drops any overshoot,
			// so a long frame never produces extra steps.
			timer = 0;
		}
	}
}
