/*
 * Puts a rendered character image into this object's UITexture. Start disables BlinkCallbacker and
 * waits one frame at a time until MissionCharacterRender.ExistInstance is true. It then captures
 * the Default render, resets the callbacker's timer and re-enables it. RequestBlinkEnable and
 * RequestBlinkDisable capture the Blink or Default render into the same texture.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Valdezo.Parts;


namespace Valdezo.Character
{
	[RequireComponent (typeof(BlinkCallbacker))]
	[RequireComponent (typeof(UITexture))]
	public class MissionGirlImage : MonoBehaviour
	{
		UITexture myTexture;
		/// <summary>
		/// Looks up the component on first use and caches it, so it works even when called before
		/// Awake.
		/// </summary>
		private UITexture MyTexture
		{
			get
			{
				if(myTexture == null){
					myTexture = GetComponent<UITexture>();
				}
				return myTexture;
			}
		}

		BlinkCallbacker myBlinkCallbacker;
		private BlinkCallbacker MyBlinkCallbacker
		{
			get
			{
				if(myBlinkCallbacker == null){
					myBlinkCallbacker = GetComponent<BlinkCallbacker>();
				}
				return myBlinkCallbacker;
			}
		}

		protected virtual void Awake()
		{
		}

		protected virtual IEnumerator Start()
		{
			// While it is disabled, the callbacker's per-frame updates do not run before the
			// renderer exists.
			MyBlinkCallbacker.enabled = false;
			if(MissionCharacterRender.ExistInstance == false){
				do{
					yield return null;
				}while(MissionCharacterRender.ExistInstance == false);
			}

			RequestBlinkDisable ();
			MyBlinkCallbacker.ResetTimer ();
			MyBlinkCallbacker.enabled = true;
		}

		public void RequestBlinkEnable()
		{
			RequestBlink (true);
		}

		public void RequestBlinkDisable()
		{
			RequestBlink (false);
		}
		
		private void RequestBlink(bool enable)
		{
			if (enable) {
				MissionCharacterRender.Capture(MyTexture, MissionCharacterRender.Type.Blink, null);
			} else {
				MissionCharacterRender.Capture(MyTexture, MissionCharacterRender.Type.Default, null);
			}
		}
	}
}
