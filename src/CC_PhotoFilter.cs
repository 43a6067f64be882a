/*
 * Tints the camera image as if a coloured filter covered the lens. The shader is skipped entirely
 * when density is zero.
 */
using UnityEngine;

/// <summary>
/// Colorful : Photo Filter
/// Simulates the effect of photographing the subject with a colored filter frame covers the lens.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Photo Filter")]
public class CC_PhotoFilter : CC_Base
{
	/// <summary>
	/// The RGB filter color.
	/// </summary>
	public Color color = new Color(1.0f, 0.5f, 0.2f, 1.0f);

	/// <summary>
	/// Maximum = 1, Minimum = 0 Range Slider
	/// </summary>
	[Range(0f, 1f)]
	public float density = 0.35f;

	/// <summary>
	/// Applies the photo filter pass if density is greater than zero.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// With zero density the image is copied as is. Color and density are then not pushed to
		// the material this frame.
		if (density == 0.0f)
		{
			Graphics.Blit(source, destination);
			return;
		}

		// Both values are re-sent every frame, so Inspector or script changes show up on the next
		// render.
		material.SetColor("_RGB", color);
		material.SetFloat("_Density", density);

		Graphics.Blit(source, destination, material);
	}
}
