using System;
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.Gacha.InvitationCenter
{
	/// <summary>
	/// The image of one center girl in the invitation list; tapping it runs Callback.
	/// </summary>
	public class CenterGirlImageObject : MonoBehaviour
	{
		/// <summary>
		/// Run when the image is tapped.
		/// </summary>
		public Action Callback;

		[SerializeField]
		private UITextureCacher girlTexture_;

		[SerializeField]
		private UIButton button_;

		private int characterId_;

		private void Awake()
		{
			if (button_ != null)
			{
				button_.onClick.Add(new EventDelegate(OnClickGirl));
			}
		}

		/// <summary>
		/// Shows the character's image (its id padded to three digits is the image key).
		/// </summary>
		public void DisplayGirlObject(int characterId)
		{
			characterId_ = characterId;
			girlTexture_.LoadTexture(string.Format("{0:000}", characterId));
		}

		private void OnClickGirl()
		{
			// The invitation popup reads the chosen girl from here.
			Singleton<GachaParameter>.Instance.SelectCharacterID = characterId_;
			if (Callback != null)
			{
				Callback();
			}
		}
	}
}
