/*
 * Serializable holder of a single FilterMode, which is Bilinear unless the constructor or the
 * inspector sets another.
 */
using UnityEngine;

namespace Valdezo.Common
{
	[System.Serializable]
	public class TextureCacherLoadOption
	{
		[SerializeField]
		public FilterMode filterMode = FilterMode.Bilinear;

		public TextureCacherLoadOption ()
		{
		}

		public TextureCacherLoadOption (FilterMode filterMode)
		{
			this.filterMode = filterMode;
		}
	}
}
