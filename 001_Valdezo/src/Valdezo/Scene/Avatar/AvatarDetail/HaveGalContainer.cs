using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Data;


namespace Valdezo.Scene.Avatar.AvatarDetail
{
	///	<summary>
	///	Haveガルを表示
	///	</summary>
	public class HaveGalContainer : MonoBehaviour
	{

        #region members

		///	<summary>
		///	The have number text.
		///	</summary>
		[SerializeField] private UILabel haveNumText = null;
	
        #endregion // nember


        #region validate
		///	<summary>
		///	バリデート
		///	</summary>
		protected virtual bool Valid() 
		{
			if (haveNumText == null) {
				Valdezo.Debug.Log.Error ("haveNumText is not set.");
				return false;
			}

			return true;
		}

		///	<summary>
		///	Raises the validate event.
		///	</summary>
		protected virtual void OnValidate()
		{
			if (Application.isPlaying == false && NGUITools.GetActive(this) == true) {
				Valid ();
			}
		}
        #endregion // validate


        #region mono
		///	<summary>
		///	Start this instance.
		///	</summary>
		private void Start()
		{
			// The value is read once at start, so after a purchase or a level-up SetUp must be
			// called again to update it.
			SetUp ();
		}
	
		///	<summary>
		///	セットアップ
		///	</summary>
		public void SetUp()
		{
			SetNumber (DataManager.PlayerData.PlayerInfo.GalCount);
		}

		///	<summary>
		///	数フォーマッティング
		///	</summary>
		private void SetNumber(int number)
		{
			// The "#,0" format adds group separators, for example 1500000 shows as "1,500,000".
			haveNumText.text = string.Format ("{0:#,0}", number);
		}
        #endregion // mono
	}
}
