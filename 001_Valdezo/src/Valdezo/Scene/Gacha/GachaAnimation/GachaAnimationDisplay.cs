/*
 * Plays the gacha draw animation between a top or result screen and its result screen. Activation
 * instantiates the animation prefab hidden under this display and lowers the BGM volume.
 * Completion disables the background camera, deactivates the modal, registers
 * TouchAnimationDisplay with the sequencer and reveals the animation. A touch fades to the pay,
 * ticket or free result screen according to GachaType, which callers set before transitioning
 * here. Deactivation restores full BGM volume and destroys the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Dialog;

namespace Valdezo.Scene.Gacha.GachaAnimation {
	public class GachaAnimationDisplay : DisplayBase
	{
		protected override GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.GachaAnimation;
			}
		}

		public enum GType{
			PayOnce,
			PayEleven,
			FreeAny,
			FreeTen,
			TicketOnce,
			TicketEleven,
			Tutorial,
			Non
		};
		/// <summary>
		/// Callers set this before fading here; if it is never set it keeps the enum default,
		/// PayOnce.
		/// </summary>
		public GType GachaType { get; set; }

		[SerializeField] GameObject GachaAnimePrefab;
		GachaAnimationSequencer Sequencer = null;

		//--------------------------------------------------
		// Activate method
		//--------------------------------------------------
		GameObject Animate = null;

		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}
		public override IEnumerator OnDeactivateComplete()
		{
			MainSoundManager.Instance_.SetBGMVolumeOption (1.0f);
			// Every activation instantiates a new copy, so destroying it here keeps copies from
			// piling up under this display.
			if( Animate != null ) {
				GameObject.Destroy( Animate );
			}

			yield break;
		}
		public override IEnumerator OnActivateStart()
		{
			Animate = GameObject.Instantiate (GachaAnimePrefab) as GameObject;
			Animate.transform.SetParent (transform);

			// Stays inactive until OnActivateComplete has registered the touch callback.
			Animate.SetActive( false );
			MainSoundManager.Instance_.SetBGMVolumeOption (0.56f);
			yield break;
		}
		public override IEnumerator OnActivateComplete()
		{
			Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Background_.BackgroundCamera.enabled = false;
			Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Modal_.Deactivate ();
			// The prefab must carry a GachaAnimationSequencer, since the touch callback is
			// registered on it next.
			Sequencer = Animate.GetComponent <GachaAnimationSequencer> ();

			Sequencer.SetTouchCallback (TouchAnimationDisplay);
			Animate.SetActive( true );

			yield break;
		}

		//----------------------------------------------
		// 戻るキーへの振る舞いを記述
		//----------------------------------------------
		void OnBackButton () {
			GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.PayGachaTop, Color.black );
		}

		//----------------------------------------------
		// アニメーターの代わり
		//----------------------------------------------
		public void TouchAnimationDisplay () {
			if (GachaType == GType.PayOnce || GachaType == GType.PayEleven) {		// ガチャ一回・11回
				GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.PayGachaResult, Color.black);
			}else if(GachaType == GType.TicketOnce || GachaType == GType.TicketEleven) {
				GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.TicketGachaResult, Color.black);
			}else{		// フリーガチャ一回・11回
				GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.FreeGachaResult, Color.black);
			}
		}
	}
}
