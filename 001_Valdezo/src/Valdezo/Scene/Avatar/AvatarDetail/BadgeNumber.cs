using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Data;


namespace Valdezo.Scene.Avatar.AvatarDetail
{
	///	<summary>
	///	Badge number.
	///	</summary>
	[DisallowMultipleComponent]
	public class BadgeNumber : MonoBehaviour
	{
        #region members

		///	<summary>
		///	The number.
		///	</summary>
		[SerializeField] protected int number = 0;
			
		///	<summary>
		///	The label.
		///	</summary>
		[SerializeField] private UILabel label = null;		
		
		///	<summary>
		///	The base object.
		///	</summary>
		[SerializeField] private GameObject baseGameObject = null;

        #endregion // member


        #region validate

		///	<summary>
		///	Gets or sets the number.
		///	</summary>
		///	<value>
		///	The number.
		///	</value>
		public int Number {
			get {
				return number;
			}
			// Setting the value refreshes the label right away, so callers need no separate
			// refresh.
			set {
				number = value;
				SetUp ();
			}
		}

		///	<summary>
		///	Valid this instance.
		///	</summary>
		protected virtual bool Valid() 
		{
			if (label == null) {
				Valdezo.Debug.Log.Error ("label is not set.");
				return false;
			}

			return true;
		}

		///	<summary>
		///	Raises the validate event.
		///	</summary>
		protected virtual void OnValidate()
		{
			// Gives an editor preview while the number is edited in the Inspector.
			if (Application.isPlaying == false && NGUITools.GetActive(this) == true) {
				if(Valid () == true)
				{
					SetUp ();
				}
			}
		}
        #endregion // validate


        #region mono

		///	<summary>
		///	Start this instance.
		///	</summary>
		private void Start()
		{
			SetUp ();
		}

		///	<summary>
		///	Sets up.
		///	</summary>
		protected void SetUp()
		{
			// baseGameObject is not checked by Valid, so it must be assigned or this throws.
			if (number <= 0) {
				this.baseGameObject.SetActive (false);
			} else {
				// Only the label is updated here; visibility is set by the following line.
				label.text = string.Empty + number;
				this.baseGameObject.SetActive (true);
			}
		}
        #endregion // mono
}
}
