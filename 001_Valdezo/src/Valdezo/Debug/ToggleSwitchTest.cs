/*
 * On Awake, sets up the referenced ToggleSwitch with the inspector's starting state and a callback
 * that flips the switch to the opposite of its current state whenever it fires; a null argument is
 * ignored.
 */
using UnityEngine;

using Valdezo.Utility;
using Valdezo.Scene;
using Valdezo.Scene.Common.UI;

namespace Valdezo.Debug
{
	public class ToggleSwitchTest : MonoBehaviour 
	{

		/// <summary>
		/// The toggle switch.
		/// </summary>
		[SerializeField]
		ToggleSwitch toggleSwitch_;

		/// <summary>
		/// The is starting toggle.
		/// </summary>
		[SerializeField]
		bool isStartingToggle_;


		void Awake()
		{
			toggleSwitch_.SetUp(this.isStartingToggle_, (toggleObj) =>
			                     {
									if(toggleObj == null)
										return;

									toggleObj.Change(!toggleObj.IsSwitchState_);
								
			                     });
		}
	}
}
