/*
 * On awake, after the base setup, releases the avatar held by the shared render-texture camera and
 * restores that camera's default field of view; Start is empty.
 */
#define SYSLOG_INFO

using Valdezo.Scene.CommonUI;
using Valdezo.Scene;
using Valdezo.Utility;
using UnityEngine;
using Valdezo.AvatarRenderTexture;

namespace Valdezo.Scene.TitleScene
{
	/// <summary>
	/// タイトルの管理
	/// </summary>
	public class TitleScene : ValdezoSceneManagerBase
	{
        protected override void OnAwake()
        {
            base.OnAwake();

            AvatarRenderTextureManager.Instance.avatarCameraManger_.ReleaseAvatarObject();
            AvatarRenderTextureManager.Instance.avatarCameraManger_.ReSetDefaultFOVSetting();
        }

		protected void Start()
		{
		}
		
	}
}
