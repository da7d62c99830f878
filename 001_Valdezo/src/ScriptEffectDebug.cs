/*
 * UI button handlers for trying effects: each one passes effectIndex to PlayEffect or StopEffect
 * on the 3D or 2D script character singleton, and the object survives scene loads.
 */
using UnityEngine;
using Valdezo.EventScript;

public class ScriptEffectDebug : MonoBehaviour {
	[SerializeField]
	public int effectIndex = 0;
	private bool isAwaked = false;

	private void Awake()
	{
		if (!this.isAwaked)
		{
			this.isAwaked = true;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	public void OnButtonClickPlay3D()
	{
		ScriptCharacter.Instance.PlayEffect(effectIndex);
	}
	public void OnButtonClickStop3D()
	{
		ScriptCharacter.Instance.StopEffect(effectIndex);
	}
	public void OnButtonClickPlay2D()
	{
		ScriptCharacter2d.Instance.PlayEffect(effectIndex);
	}
	public void OnButtonClickStop2D()
	{
		ScriptCharacter2d.Instance.StopEffect(effectIndex);
	}
}
