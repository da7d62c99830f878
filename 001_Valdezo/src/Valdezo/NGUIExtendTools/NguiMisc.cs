using System.Runtime.CompilerServices;
using UnityEngine;

namespace Valdezo.NGUIExtendTools
{
	/// <summary>
	/// Helpers for NGUI objects: layers, depths and localised format texts.
	/// </summary>
	public static class NguiMisc
	{
		// The localisation key each formatted label was set up with in its prefab.
		private static readonly ConditionalWeakTable<UILabel, string> formatKeys_ = new ConditionalWeakTable<UILabel, string>();

		/// <summary>
		/// Sets the layer of the object and of its children (inactive ones too when includeInactive).
		/// </summary>
		public static void SetLayerRecursively(this GameObject gameObject, int layer, bool includeInactive = false)
		{
			if (gameObject == null)
			{
				return;
			}
			gameObject.layer = layer;
			foreach (Transform child in gameObject.transform)
			{
				if (includeInactive || child.gameObject.activeSelf)
				{
					SetLayerRecursively(child.gameObject, layer, includeInactive);
				}
			}
		}

		/// <summary>
		/// Moves every widget under root by the same amount, so that the widget whose depth is
		/// baseDepth gets depth and the others keep their order above or below it.
		/// </summary>
		public static void SetDepthRecursion(Transform root, int depth, int baseDepth)
		{
			int diff = depth - baseDepth;
			foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>(true))
			{
				widget.depth += diff;
			}
		}

		/// <summary>
		/// Shows the label's localised text (its prefab text is the key) formatted with args.
		/// </summary>
		public static void LocalizeTextByFormat(this UILabel label, params object[] args)
		{
			string key = formatKeys_.GetValue(label, l => l.text);
			label.text = string.Format(Localization.Get(key), args);
		}
	}
}
