using UnityEngine;

namespace Valdezo.NGUIExtendTools
{
	/// <summary>
	/// Makes the renderers placed under this object (effects, meshes) draw in the given render
	/// queue, so they show above or below the NGUI panels around them.
	/// </summary>
	public class UIForcingRender : MonoBehaviour
	{
		[SerializeField]
		private int renderQueue_ = 3000;

		private Transform cachedTransform_;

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

		/// <summary>
		/// Sets the render queue of every material of every renderer under this object.
		/// </summary>
		public void ForceAll()
		{
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
			{
				foreach (Material material in renderer.materials)
				{
					if (material != null)
					{
						material.renderQueue = renderQueue_;
					}
				}
			}
		}
	}
}
