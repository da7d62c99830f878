/*
 * Places a loaded character's head, body, shoes and accessories under a given parent for out-game
 * display. SetParent always activates the parts. With a parent, it also moves the head, body and
 * shoes under it and copies the parent's layer to every part. It then attaches an
 * OutGameCharacterScriptSetter filled from avatarIdModelInfomation_ and adds a CSwingCharacter to
 * the body.
 */
using UnityEngine;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;


namespace Valdezo.ModelAssetBundleLoader.OutGame
{
	public class OutGameCharacterModelObjectLoader : BaesCharacterModelObjectLoader
	{
		public OutGameCharacterScriptSetter scriptSetter_ { get; private set; }

		#region function

		/// <summary>
		/// OutGameにて他キャラクターをロードするときの方法
		/// </summary>
		public override void SetParent(GameObject parent)
		{
			this.headObject_.SetActive(true);
			this.bodyObject_.SetActive(true);
			this.shoseObject_.SetActive(true);

			// Accessories are activated and relayered but not reparented here.
			foreach (var acce in this.acceList_)
			{
				acce.SetActive(true);

				if (parent != null)
				{
					NGUITools.SetLayer(acce, parent.layer);
				}
			}

			// With no parent, the parts stay active where they are, and no script setter or
			// CSwingCharacter is attached.
			if (parent == null)
			{
				return;
			}

			var parentTransform = parent.transform;

			// Passing false for worldPositionStays keeps each part's local position, rotation and
			// scale, now relative to the parent.
			this.headObject_.transform.SetParent(parentTransform, false);
			NGUITools.SetLayer(this.headObject_, parent.layer);

			this.bodyObject_.transform.SetParent(parentTransform, false);
			NGUITools.SetLayer(this.bodyObject_, parent.layer);

			this.shoseObject_.transform.SetParent(parentTransform, false);
			NGUITools.SetLayer(this.shoseObject_, parent.layer);

			this.scriptSetter_ = parent.GetComponent<OutGameCharacterScriptSetter>();
			// Fields are filled only when the setter is newly added; an existing setter on the
			// parent keeps the values it already has.
			if (this.scriptSetter_ == null)
			{
				this.scriptSetter_ = parent.AddComponent<OutGameCharacterScriptSetter>();
				this.scriptSetter_.headObject_ = headObject_;
				this.scriptSetter_.bodyObject_ = bodyObject_;
				this.scriptSetter_.shoesObject_ = shoseObject_;
				this.scriptSetter_.accessoryList_ = acceList_;

				this.scriptSetter_.accessoryBiasList_ = accessoryBiasList_;

				// A new ScriptableObject receives copies of four fields, so the setter does not
				// share the avatar data object.
				var modelInfoData = CharacterModelInfomation.CreateInstance<CharacterModelInfomation>();

				modelInfoData.addedBias_ = this.avatarIdModelInfomation_.addedBias_;
				modelInfoData.bodyHabitusType_ = this.avatarIdModelInfomation_.bodyHabitusType_;
				modelInfoData.bodyHeightType_ = this.avatarIdModelInfomation_.bodyHeightType_;
				modelInfoData.skinColor_ = this.avatarIdModelInfomation_.skinColor_;
				this.scriptSetter_.modelInfomation_ = modelInfoData;

				// GuardParameter
				this.scriptSetter_.bodyScaleGpValue_ = this.avatarIdModelInfomation_.bodyScaleGpValue_;
				this.scriptSetter_.headScaleGpValue_ = this.avatarIdModelInfomation_.headScaleGpValue_;

				// CameraPosition
				this.scriptSetter_.inGameCameraPosition_ = new Vector3(this.avatarIdModelInfomation_.inGameCameraPositionX_,
																	   this.avatarIdModelInfomation_.inGameCameraPositionY_,
																	   this.avatarIdModelInfomation_.inGameCameraPositionZ_);

				// CameraFovBias
				this.scriptSetter_.inGameCameraFovValue_ = this.avatarIdModelInfomation_.inGameCameraFovBias_;
				this.scriptSetter_.targetShaderNameList_.Add("Costume/CH_ADDMask_Unlit");
				this.scriptSetter_.targetShaderNameList_.Add("Costume/CH_ADDMask_Unlit_Face");
			}

			// Runs on every call that has a parent, whether or not the setter already existed.
			Valdezo.CSwing.CSwingCharacter character = this.bodyObject_.gameObject.AddComponent<Valdezo.CSwing.CSwingCharacter>();
			character.avatarId = this.avatarIdModelInfomation_.avatarId_;
			character.musicId = -1;
		}

		#endregion

	}
}
