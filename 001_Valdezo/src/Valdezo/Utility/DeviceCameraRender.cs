/*
 * Shows a device camera feed as a texture on a quad placed in front of a given camera, scaled so
 * it fills that camera's view. Initialize must run first: it records the device list and camera,
 * fixes the aspect ratio through SetAspect and sets the first scale. StartCameraDevice then plays
 * a WebCamTexture, and a coroutine rescales once real frame sizes arrive. Width, Height and
 * aspectRatio_ are shared by SetAspect, ApplyCameraSize and SetScaleByFov, and the flip methods
 * mirror the image by rewriting the quad's four UVs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Utility
{
	[RequireComponent(typeof(MeshRenderer))]
	public class DeviceCameraRender : MonoBehaviour
	{
		/// <summary>
		/// None derives the ratio from the measured width and height; the others fix it to the
		/// named ratio.
		/// </summary>
		public enum AspectMode
		{
			None,
			Ratio_3_2,
			Ratio_4_3,
			Ratio_16_9,
		}

		public Camera targetCamera_;
		WebCamDevice[] cameraDevices_;
		WebCamTexture webcamTexture_;
		MeshFilter quad_;

		/// <summary>
		/// These start at the screen size, then are replaced by SetAspect and by the camera
		/// texture's real size.
		/// </summary>
		private float Width = Screen.width;
		private float Height = Screen.height;
		private const int FPS = 30;

		private readonly float lengthToCamera_ = 10.0f;
		private bool isFlipX_ = true;
		private bool isFlipY_ = false;
		private bool isSwap_ = false;

		public List<Vector2> uvs_;
		private AspectMode currentAspectMode_;
		private float aspectRatio_;

		public bool isPortrait_ { get; set; }

		void Awake()
		{
			quad_ = this.GetComponent<MeshFilter> ();
			if (isFlipX_ && quad_ != null) {
				uvs_ = new List<Vector2>();
				quad_.mesh.GetUVs(0, uvs_);

				// The two toggles return isFlipY_ to false but leave the y values written as
				// 1,0,1,0 on the mesh.
				FlipY();
				FlipY();
			}
		}

		public void FlipX()
		{
			setUvs(true);
		}

		public void FlipY()
		{
			setUvs(false);
		}

		private void setFlipXUvValue()
		{
			// Toggles first, so the first FlipX after Awake sets x to 0,1,1,0, since isFlipX_
			// starts true.
			isFlipX_ = !isFlipX_;
			if (isFlipX_)
			{
				uvs_[0] = new Vector2(1, uvs_[0].y);
				uvs_[1] = new Vector2(0, uvs_[1].y);
				uvs_[2] = new Vector2(0, uvs_[2].y);
				uvs_[3] = new Vector2(1, uvs_[3].y);
			}
			else
			{
				uvs_[0] = new Vector2(0, uvs_[0].y);
				uvs_[1] = new Vector2(1, uvs_[1].y);
				uvs_[2] = new Vector2(1, uvs_[2].y);
				uvs_[3] = new Vector2(0, uvs_[3].y);
			}
		}

		private void setFlipYUvValue()
		{
			isFlipY_ = !isFlipY_;
			if (isFlipY_)
			{
				uvs_[0] = new Vector2(uvs_[0].x, 0);
				uvs_[1] = new Vector2(uvs_[1].x, 1);
				uvs_[2] = new Vector2(uvs_[2].x, 0);
				uvs_[3] = new Vector2(uvs_[3].x, 1);
			}
			else
			{
				uvs_[0] = new Vector2(uvs_[0].x, 1);
				uvs_[1] = new Vector2(uvs_[1].x, 0);
				uvs_[2] = new Vector2(uvs_[2].x, 1);
				uvs_[3] = new Vector2(uvs_[3].x, 0);
			}
		}

		public void setUvs(bool isFlipTargetX)
		{
			// Only a four-vertex quad is handled; any other UV count makes the flip a no-op.
			if (this.uvs_ != null && this.uvs_.Count == 4)
			{
				if (isFlipTargetX)
				{
					setFlipXUvValue();
				}
				else
				{
					setFlipYUvValue();
				}
				quad_.mesh.SetUVs(0, uvs_);
			}
		}

		public bool Initialize(Camera cameraValue)
		{
			// カメラデバイスの一覧を取得
			cameraDevices_ = WebCamTexture.devices;
			if (cameraDevices_ == null || cameraDevices_.Length <= 0)
			{
				return false;
			}

			targetCamera_ = cameraValue;
			if (targetCamera_ == null)
			{
				return false;
			}

			// アスペクト比をセット
			this.SetAspect(currentAspectMode_);

			Vector3 localPos = this.transform.localPosition;
			localPos.x = 0.0f;
			localPos.y = 0.0f;
			localPos.z = this.lengthToCamera_;
			transform.localPosition = localPos;

			// 一枚絵描画用のスケールをセット
			this.SetScaleByFov();

			return true;
		}

		/// <summary>
		/// カメラデバイスの数を取得
		/// </summary>
		/// <returns>The device number.</returns>
		public int GetDeviceNumber()
		{
			if (cameraDevices_ == null) { return 0; }
			return cameraDevices_.Length;
		}

		/// <summary>
		/// カメラテクスチャの破棄
		/// </summary>
		public void DestoryCameraTexture()
		{
			if (webcamTexture_ == null)
			{
				return;
			}

			GetComponent<Renderer>().material.mainTexture = null;

			webcamTexture_.Stop();
			Destroy(this.webcamTexture_);
			webcamTexture_ = null;

			gameObject.layer = 10;
		}

		/// <summary>
		/// カメラ開始
		/// </summary>
		public void StartCameraDevice(int deviceIndex)
		{
			// cameraDevices_ is filled by Initialize, which must run first.
			if (deviceIndex < 0 || cameraDevices_.Length <= deviceIndex) { return; }

			// アウトカメラ反転
			if (1 == deviceIndex)
			{
				// Device index 1 is turned 180 degrees about the view axis; every other index is
				// unrotated.
				transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.forward);
			}
			else
			{
				transform.localRotation = Quaternion.identity;
			}

			this.gameObject.layer = 15;

			// カメラデバイスのセット
			webcamTexture_ = new WebCamTexture(cameraDevices_[deviceIndex].name);
			webcamTexture_.requestedFPS = FPS;
			GetComponent<Renderer>().material.mainTexture = webcamTexture_;

			// カメラ開始
			webcamTexture_.Play();

			// The coroutine is handed this texture so it can stop if a later start or destroy
			// replaces it.
			StartCoroutine(ApplyCameraSize(webcamTexture_));
		}

		private IEnumerator ApplyCameraSize(WebCamTexture texture)
		{
			// The texture reports a placeholder size until its first frame arrives.
			while (texture != null && texture == webcamTexture_ && texture.width <= 16)
			{
				yield return null;
			}
			if (texture == null || texture != webcamTexture_)
			{
				yield break;
			}

			Width = webcamTexture_.width;
			Height = webcamTexture_.height;

			if (AspectMode.None == this.currentAspectMode_)
			{
				// For example, a 1280x720 feed gives about 1.78.
				aspectRatio_ = Width / Height;
			}

			// 一枚絵描画用のスケールをセット
			this.SetScaleByFov();
		}

		/// <summary>
		/// FOVに合わせて、カメラの画面サイズを変更する
		/// </summary>
		public void SetScaleByFov()
		{
			// Visible height at distance d is 2·d·tan(fov/2): fov 60 at 10 gives about 11.55, and
			// a 16:9 camera then gives a width of about 20.53.
			float quadHeight = Mathf.Abs(Mathf.Tan(targetCamera_.fieldOfView * 0.5f * Mathf.Deg2Rad) * lengthToCamera_) * 2.0f;
			float quadWidth = quadHeight * targetCamera_.aspect;

			float targetAspect = aspectRatio_;
			float minWidth = targetAspect * quadHeight;
			// The quad grows, never shrinks, to keep targetAspect while covering the view; with
			// targetAspect 4/3 the example's minWidth of 15.4 is below 20.53, so height becomes
			// 15.4 and the top and bottom overflow.
			if (minWidth >= quadWidth)
			{
				quadWidth = minWidth;
			}
			else
			{
				quadHeight = quadWidth / targetAspect;
			}

			transform.localScale = new Vector3(quadWidth, quadHeight, 1f);
		}

		public void SetAspect(AspectMode value)
		{
			this.currentAspectMode_ = value;

			this.Width = GetDeviceWidth();
			this.Height = ((this.Width) / targetCamera_.aspect);
			// Swapping keeps Width the longer side, so a portrait width of 750 with camera aspect
			// 0.5625 gives 1333 by 750, a ratio of about 1.78.
			if (Width < Height)
			{
				this.isSwap_ = true;
				float old = this.Width;
				this.Width = this.Height;
				this.Height = old;
			}

			if (AspectMode.None == this.currentAspectMode_)
			{
				aspectRatio_ = Width / Height;
			}
			else if (AspectMode.Ratio_16_9 == this.currentAspectMode_)
			{
				aspectRatio_ = 16.0f / 9.0f;
			}
			else if (AspectMode.Ratio_3_2 == this.currentAspectMode_)
			{
				aspectRatio_ = 3.0f / 2.0f;
			}
			else if (AspectMode.Ratio_4_3 == this.currentAspectMode_)
			{
				aspectRatio_ = 4.0f / 3.0f;
			}
		}

		private int GetDeviceWidth()
		{
			int value = 0;
			value = UniWebViewPlugin.ValdezoUniWebViewGetBoundWidth();
			return value;
		}
	}
}
