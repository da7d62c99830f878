/*
 * Panel that shows one replay music entry. A serialized ViewContainer holds the jacket texture,
 * three labels and the element icon, and SetUp writes into them through its setters. The
 * container's Valid checks each reference in turn, and OnValidate runs that check in the editor.
 */
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Scene.Avatar.Replay
{

	public sealed class ReplayMusicImage : MonoBehaviour
	{

		#region 初期化処理
		
		[SerializeField]
		private ViewContainer viewContainer;

		/// <summary>
		/// Serializable so its fields show in the inspector under viewContainer; the outer class
		/// reaches them only through these methods.
		/// </summary>
		[Serializable]
		private class ViewContainer
		{

			[SerializeField]
			private Valdezo.Common.UITextureCacher jacketIcon;

			[SerializeField]
			UILabel titleLabel;

			[SerializeField]
			UILabel characterName;

			[SerializeField]
			UILabel cvName;

			[SerializeField]
			private Parts.ElementIcon elementIcon;

			/// <summary>
			/// Checks the fields in declaration order and returns false at the first null, logging
			/// that field's name.
			/// </summary>
			public bool Valid()
			{
				if (jacketIcon == null)
				{
					Debug.Log.Error("jacketIcon is not set.");
					return false;
				}

				if (titleLabel == null)
				{
					Debug.Log.Error("titleLabel is not set.");
					return false;
				}

				if (characterName == null)
				{
					Debug.Log.Error("characterName is not set.");
					return false;
				}

				if (cvName == null)
				{
					Debug.Log.Error("cvName is not set.");
					return false;
				}

				if (elementIcon == null)
				{
					Debug.Log.Error("elementIcon is not set.");
					return false;
				}


				return true;
			}

			public void SetJacketIcon()
			{

			}

			public void SetTitleLabel(string titleText)
			{
				this.titleLabel.text=titleText;
			}

			public void SetCharacterName(string characterNameText)
			{
				this.characterName.text=characterNameText;
			}

			public void SetCvName(string cvNameText)
			{
				this.cvName.text=cvNameText;
			}

			public void SetElementIcon(Utility.ValdezoAttribute attribute)
			{
				this.elementIcon.Attribute = attribute;
			}
			
		}

		/// <summary>
		/// The container logs the specific missing field first, then this method adds a summary
		/// error.
		/// </summary>
		private bool Valid()
		{
			if(!this.viewContainer.Valid())
			{
				Debug.Log.Error("viewContainer is not valid.");
				return false;
			}

			return true;
		}

		private void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this))
			{
				this.Valid();
			}
		}
		#endregion



		#region パブリックメソッド群

		/// <summary>
		/// Converts currentNo to text by string concatenation, e.g. 42 gives "42" for the title,
		/// character and CV labels; the element icon is set to Yellow whatever the input.
		/// </summary>
		public void SetUp(int currentNo)
		{
			this.viewContainer.SetTitleLabel("" + currentNo);
			this.viewContainer.SetCharacterName("" + currentNo);
			this.viewContainer.SetCvName("" + currentNo);
			this.viewContainer.SetElementIcon(Utility.ValdezoAttribute.Yellow);
		}

		#endregion
	}
}
