/*
 * Copies, downsamples and box-blurs textures pixel by pixel on the CPU, using GetPixel and
 * SetPixel. Each method returns a new Texture2D that the caller owns. CreateBloomEffectTexture
 * checks its input and falls back to a plain copy when the input is bad. Otherwise it may shrink
 * the source with ResizeTexture, averages each pixel's neighbourhood into a new texture, and
 * destroys the temporary shrunk texture. Source textures must be readable on the CPU for GetPixel
 * to work.
 */
using UnityEngine;

namespace Valdezo.Common
{
	public class Texture2DMisc
	{
		public Texture2DMisc ()
		{
		}

		public static Texture2D CopyTexture (Texture2D texture)
		{
			if (texture == null)
			{
				return null;
			}
			var textureWidth = texture.width;
			var textureHeight = texture.height;

			var newTexture = new Texture2D (textureWidth, textureHeight);
			for (var x = 0; x < textureWidth; x++)
			{
				for (var y = 0; y < textureHeight; y++)
				{
					var c = texture.GetPixel (x, y);
					newTexture.SetPixel (x, y, new Color (c.r, c.g, c.b, c.a));
				}
			}
			// Apply uploads the SetPixel changes; without it they stay only on the CPU side.
			newTexture.Apply ();

			return newTexture;
		}

		public static Texture2D ResizeTexture (Texture2D texture, int width, int height, int reductionratio)
		{
			var textureWidth = texture.width;
			var textureHeight = texture.height;

			var newTexture = new Texture2D (width, height);
			for (var w = 0; w < width; w++)
			{
				for (var h = 0; h < height; h++)
				{
					// This is nearest-neighbour sampling: destination pixel (w, h) reads source
					// pixel (w*ratio, h*ratio), clamped to the last column and row. For example,
					// width 3 with ratio 3 reads x = 0, 3 and 6.
					var x = w * reductionratio;
					if (x > textureWidth - 1)
					{
						x = textureWidth - 1;
					}
					var y = h * reductionratio;
					if (y > textureHeight - 1)
					{
						y = textureHeight - 1;
					}
					var c = texture.GetPixel (x, y);
					newTexture.SetPixel (w, h, new Color (c.r, c.g, c.b, c.a));
				}
			}
			newTexture.Apply ();

			return newTexture;
		}

		public static Texture2D CreateBloomEffectTexture (Texture2D targetTexture, int degreePixel = 0, int reductionratio = 1)
		{
			if (degreePixel < 0)
			{
				Debug.Log.Error ("degree less 0, not supported.");
				// All of these error branches return a copy; for a null target, CopyTexture
				// returns null.
				return CopyTexture (targetTexture);
			}
			if (targetTexture == null)
			{
				Debug.Log.Error ("targetTexture is null.");
				return CopyTexture (targetTexture);
			}
			if (reductionratio <= 0)
			{
				Debug.Log.Error ("reductionratio under 0, not supported.");
				return CopyTexture (targetTexture);
			}
			// Integer division rounds down, so a 100x50 source with ratio 4 gives 25x12, and ratio
			// 200 gives 0x0, which the next check rejects.
			int width = targetTexture.width / reductionratio;
			int height = targetTexture.height / reductionratio;
			if (width == 0 || height == 0)
			{
				Debug.Log.Error ("targetTexture's height or width is 0.");
				return CopyTexture (targetTexture);
			}
			// No blur and no shrinking leaves nothing to compute, so a copy is enough.
			if (degreePixel == 0 && reductionratio == 1)
			{
				return CopyTexture (targetTexture);
			}

			// With ratio 1 this stays the caller's texture, which is only read here and never
			// destroyed.
			var copyTexture = targetTexture;
			if (reductionratio != 1)
			{
				copyTexture = ResizeTexture (targetTexture, width, height, reductionratio);
			}

			var newTexture = new Texture2D (width, height);
			for (var w = 0; w < width; w++)
			{
				for (var h = 0; h < height; h++)
				{
					var count = 0;
					var a = 0.0f;
					var r = a;
					var g = a;
					var b = a;
					// The window spans w-degree to w+max(degree,1)-1, clipped to the image. For
					// degree 2 at w=5, x runs from 3 to 6: two columns to the left and one to the
					// right.
					var xStart = w - degreePixel;
					if (xStart < 0)
					{
						xStart = 0;
					}
					// Max keeps at least the pixel's own column when degree is 0.
					var xEnd = w + Mathf.Max (degreePixel, 1);
					if (width < xEnd)
					{
						xEnd = width;
					}
					var yStart = h - degreePixel;
					if (yStart < 0)
					{
						yStart = 0;
					}
					var yEnd = h + Mathf.Max (degreePixel, 1);
					if (height < yEnd)
					{
						yEnd = height;
					}
					for (var x = xStart; x < xEnd; x++)
					{
						for (var y = yStart; y < yEnd; y++)
						{
							var pixelColor = copyTexture.GetPixel (x, y);
							r += pixelColor.r;
							g += pixelColor.g;
							b += pixelColor.b;
							a += pixelColor.a;
							count++;
						}
					}
					// count is always at least one. When degreePixel is zero the window holds
					// only the pixel itself.
					newTexture.SetPixel (w, h, new Color (r / count, g / count, b / count, a / count));
				}
			}
			newTexture.Apply ();
			// Only the temporary resized texture is destroyed; the caller's texture is left alone.
			if (copyTexture != targetTexture)
			{
				UnityEngine.Object.Destroy (copyTexture);
			}
			return newTexture;
		}
	}
}
