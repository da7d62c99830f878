/*
 * Scrolls the texture offset of one material on this object's Renderer every frame, so the texture
 * appears to slide. Start runs as a coroutine that searches the parent chain once per frame until
 * it finds an InGameManagerBase, and until then Update does nothing. Once the manager is found,
 * Update skips every frame in which the game is in one of the four Pause states. On other frames
 * it adds speed times deltaTime times 0.1 to each offset axis and wraps the result back toward the
 * 0..1 range.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Scene.InGame;

/// <summary>
/// UVアニメーションを実現
/// Material[materialNumber]のUVを変化させます
/// speedの値を負にすればスクロール方向が逆向きになります
/// </summary>
public class UVtest2 : MonoBehaviour {
	/// <summary>
	/// Materialの番号
	/// 1つ目は0から
	/// 2つめは1
	/// </summary>
	public int materialNumber;
	public float speedX = 1.0F;
	public float speedY = 1.0F;

    /// <summary>
    /// ゲーム状態保持オブジェクト
    /// </summary>
    private InGameManagerBase ingameManager_ = null;

    IEnumerator Start()
    {
        while ( ingameManager_ == null )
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
		// The offset grows by one tenth of speed per second: with speedX 1 it advances 0.1 per
		// second, so one full scroll of the texture takes ten seconds.
		GetComponent<Renderer>().materials[materialNumber].mainTextureOffset = new Vector2(
			GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.x+(speedX * Time.deltaTime * 0.1f),
			GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.y+(speedY * Time.deltaTime * 0.1f));

		// Each axis is wrapped by a single step of one. With offset.x 0.98, speedX 1 and deltaTime
		// 0.5, x becomes 1.03 and then 0.03. A value of exactly 0 or 1 is left as it is.
		if(GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.x > 1) {
			GetComponent<Renderer>().materials[materialNumber].mainTextureOffset = new Vector2(
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.x-1,
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.y);
		}
		if(GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.y > 1) {
			GetComponent<Renderer>().materials[materialNumber].mainTextureOffset = new Vector2(
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.x,
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.y-1);
		}
		if(GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.x < 0) {
			GetComponent<Renderer>().materials[materialNumber].mainTextureOffset = new Vector2(
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.x+1,
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.y);
		}
		if(GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.y < 0) {
			GetComponent<Renderer>().materials[materialNumber].mainTextureOffset = new Vector2(
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.x,
				GetComponent<Renderer>().materials[materialNumber].mainTextureOffset.y+1);
		}
	}
}
