/*
 * Feeds a blur strength and the main texture's pixel size into the UITexture's material. Start and
 * Update re-read the texture size every frame, and each setter writes all three values to the
 * material.
 */
using UnityEngine;

namespace Valdezo.Common
{
    
	[RequireComponent(typeof(UITexture))]
	public class UIBlurController : MonoBehaviour {
		private UITexture cachedUITexture;
	    
		[SerializeField, ReadOnly] private float power = 0;
	    
		[SerializeField, ReadOnly] private float texXsize = 0;
		[SerializeField, ReadOnly] private float texYsize = 0;

		private UITexture CachedUITexture {
			get { 
				if (cachedUITexture == null) {
					cachedUITexture = GetComponent<UITexture>();
				}
				return cachedUITexture; }
			set { cachedUITexture = value; }
		}

		public float Power {
			get { return power; }
			set { 
				power = value;
				SetMaterialParameter();	
			}
		}

		public float TexXsize {
			get { return texXsize;}
			set { 
				texXsize = value;
				SetMaterialParameter();	}
		}

		public float TexYsize {
			get { return texYsize;}
			set { 
				texYsize = value;
				SetMaterialParameter();	}
		}

		private void Start () {
			FixSize();
		}

		private void Update () {
			FixSize();
		}

		private void UpdateSize() {
			FixSize();
		}

		private void FixSize() {
			var tex = CachedUITexture.mainTexture;
			// If no main texture is assigned, the last stored sizes are kept and still written to
			// the material.
			if (tex) {
			        TexXsize = tex.width;
			        TexYsize = tex.height;
			}

			SetMaterialParameter();	
		}

		/// <summary>
		/// Each shader property is set only if the material has it, so a material without these
		/// properties is left unchanged apart from SetDirty.
		/// </summary>
		private void SetMaterialParameter () {
			var mat = CachedUITexture.material;
			if (mat.HasProperty ("_RangePow")) {
				mat.SetFloat ("_RangePow", Power);
			}
			if (mat.HasProperty ("_AddU")) {
				mat.SetFloat ("_AddU", TexXsize);
			}
			if (mat.HasProperty ("_AddV")) {
				mat.SetFloat ("_AddV", TexYsize);
			}
			CachedUITexture.SetDirty();
		}
	}

}
