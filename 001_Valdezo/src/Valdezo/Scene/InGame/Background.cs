/*
 * Loads one background texture into a hidden MeshRenderer through the texture cache's "Background"
 * container, swaps in a blurred copy, builds a flat quad, and draws that quad each LateUpdate to
 * one camera. Initialize must run as a coroutine; LateUpdate draws nothing until it finishes with
 * a loaded texture. OnDestroy frees the mesh and material it created.
 */
using Valdezo.Utility;
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using cache=Valdezo.Common.TextureCacher;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// メッシュで3D空間に受ける背景の描画クラス
	/// </summary>
	public class Background : MonoBehaviour
	{
		#region public
		
		/// <summary>
		/// The coroutine finishes when the texture loads or fails; drawing stays off unless it loaded.
		/// </summary>
		public System.Collections.IEnumerator Initialize(string resourceId, Camera camera, float z)
		{
			camera_ = camera;

			// The renderer only receives the loaded texture and holds the material; it stays
			// disabled so the quad is drawn only through Graphics.DrawMesh.
			var meshRender_ = gameObject.AddComponent<MeshRenderer>();
			meshRender_.enabled = false;

			var isLoaded = false;
			var isFailed = false;
			Singleton<cache>.Instance.GetContainer("Background").LoadTexture
			(
				meshRender_,
				Valdezo.Common.Point.zero,
				loadEndCallback: (x) =>
				{
					isLoaded = true;
				},
				loadFailedCallback: () =>
				{
					Debug.Log.Error("error");
					isFailed = true;
				},
				format: Format.Background,
				idString: new string[] { resourceId }
			);
			// The failure callback sets isFailed, so a failed load ends the coroutine without
			// initializing.
			while (true)
			{
				if (isFailed)
				{
					yield break;
				}
				if (isLoaded)
				{
					break;
				}
				// Waits one frame between checks of the flags set by the load callbacks.
				yield return null;
			}

			var tex = meshRender_.material.mainTexture;
			// Reading material gives this renderer its own material instance, so the blurred
			// texture does not touch a shared material.
			meshRender_.material.mainTexture = ValdezoBlurTexture.Create(tex, tex.width, tex.height, 0.2f, 0.7f);
			mat_ = meshRender_.material;

			// The quad is centred on the origin: for z = 5 its corners run from (-9.6, -5.4, 5) to
			// (9.6, 5.4, 5).
			CreateMesh(new Vector3(19.2f, 10.8f, z));

			isInitialized_ = true;
		}

		#endregion

		#region private

		/// <summary>
		/// 初期化済みであれば、指定されたカメラに背景のメッシュを描画する
		/// </summary>
		private void LateUpdate()
		{
			if (!isInitialized_)
			{
				return;
			}
			// Drawn at the world origin on layer 0, only for camera_, with no shadow casting or
			// receiving.
			Graphics.DrawMesh(mesh_, Vector3.zero, Quaternion.identity, mat_, 0, camera_, 0, null, false, false);
		}

		/// <summary>
		/// 背景に使うメッシュの作成
		/// </summary>
		/// <param name="size"></param>
		private void CreateMesh(Vector3 size)
		{
			mesh_ = new Mesh();

			mesh_.vertices = new Vector3[]{
				new Vector3(-size.x * 0.5f, -size.y * 0.5f, size.z),
				new Vector3( size.x * 0.5f, -size.y * 0.5f, size.z),
				new Vector3(-size.x * 0.5f,  size.y * 0.5f, size.z),
				new Vector3( size.x * 0.5f,  size.y * 0.5f, size.z)
			};
			// Two triangles share the edge between vertices 1 and 2 to cover the quad.
			mesh_.triangles = new int[] { 0, 2, 1, 1, 2, 3 };
			mesh_.colors = new Color[ ]{ Color.white, Color.white, Color.white, Color.white };
			// UV (0,0) sits on the bottom-left vertex, so the whole texture spans the quad once.
			mesh_.uv = new Vector2[]{
				new Vector2 (0, 0),
				new Vector2 (1, 0),
				new Vector2 (0, 1),
				new Vector2 (1, 1),
			};
		}

		void OnDestroy()
		{
			if (mesh_ != null)
			{
				Object.Destroy(mesh_);
				mesh_ = null;
			}
			if (mat_ != null)
			{
				mat_.mainTexture = null;
				Object.Destroy(mat_);
				mat_ = null;
			}
		}

		Mesh mesh_;
		Material mat_;
		bool isInitialized_;
		Camera camera_;

		#endregion
	}
}
