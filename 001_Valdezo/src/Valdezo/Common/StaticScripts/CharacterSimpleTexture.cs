using UnityEngine;

namespace Valdezo.Common.StaticScripts
{
	/// <summary>
	/// Draws a character image on a mesh: the main texture with an optional difference texture
	/// (the closed eyes or another face) laid over it.
	/// </summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class CharacterSimpleTexture : MonoBehaviour
	{
		private Transform cachedTransform_;
		private MeshRenderer cachedMeshRenderer_;
		private EasyScale cachedEasyScale_;
		private float alpha_ = 1f;

		public Transform CachedTransform
		{
			get
			{
				if (cachedTransform_ == null)
				{
					cachedTransform_ = transform;
				}
				return cachedTransform_;
			}
		}

		public MeshRenderer CachedMeshRenderer
		{
			get
			{
				if (cachedMeshRenderer_ == null)
				{
					cachedMeshRenderer_ = GetComponent<MeshRenderer>();
				}
				return cachedMeshRenderer_;
			}
		}

		public EasyScale CachedEasyScale
		{
			get
			{
				if (cachedEasyScale_ == null)
				{
					cachedEasyScale_ = GetComponent<EasyScale>();
				}
				return cachedEasyScale_;
			}
		}

		public Texture MainTex
		{
			get { return Mat.GetTexture("_MainTex"); }
			set { Mat.SetTexture("_MainTex", value); }
		}

		public Texture DiffTex
		{
			get { return Mat.GetTexture("_DiffTex"); }
			set { Mat.SetTexture("_DiffTex", value); }
		}

		/// <summary>
		/// Whether the difference texture is drawn over the main one.
		/// </summary>
		public bool DiffOn
		{
			set { Mat.SetFloat("_DiffOn", value ? 1f : 0f); }
		}

		public float alpha
		{
			get { return alpha_; }
			set
			{
				alpha_ = value;
				Color color = Mat.color;
				color.a = value;
				Mat.color = color;
			}
		}

		public bool Visible
		{
			set { CachedMeshRenderer.enabled = value; }
		}

		private Material Mat
		{
			get
			{
				if (CachedMeshRenderer.material == null)
				{
					CachedMeshRenderer.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				}
				return CachedMeshRenderer.material;
			}
		}
	}
}
