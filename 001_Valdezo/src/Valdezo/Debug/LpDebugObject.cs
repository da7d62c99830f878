/*
 * Debug panel with three number-pad inputs and a close button; it survives scene loads until
 * CloseButton destroys it.
 */
using UnityEngine;



namespace Valdezo.Debug
{
	/// <summary>
	/// Lp debug object.
	/// </summary>
	public class LpDebugObject : MonoBehaviour
	{
		[SerializeField]
		UIInput lpInput_, maxLpInput_, countdownLpInput_;
		[SerializeField]
		GameObject closeButton_;


		void Awake()
		{
			// Passing the component keeps its whole game object alive across scene loads.
			DontDestroyOnLoad( this );

			lpInput_.keyboardType = UIInput.KeyboardType.NumberPad;
			maxLpInput_.keyboardType = UIInput.KeyboardType.NumberPad;
			countdownLpInput_.keyboardType = UIInput.KeyboardType.NumberPad;
		}

		public void OnGetLpButton()
		{
		}

		public void OnSetLpButton()
		{
		}

		public void OnPlayEffectButton()
		{
		}

		public void CloseButton()
		{
			Destroy(this.gameObject);
		}



	}

}
