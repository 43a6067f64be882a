/*
 * Blurs the camera image outward from a centre point given in screen fractions. The sample quality
 * selects the shader pass, and a zero amount bypasses it.
 */
using UnityEngine;

/// <summary>
/// Colorful : Radial Blur v1.1
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Radial Blur")]
public class CC_RadialBlur : CC_Base
{
	/// <summary>
	/// Maximum = 1, Minimum = 0 Range Slider
	/// </summary>
	[Range(0.0f, 1.0f)]
	public float amount = 0.1f;

	/// <summary>
	/// Origin to blur out from on the image in percentages
	/// </summary>
	public Vector2 center = new Vector2 (0.5f, 0.5f);

	/// <summary>
	/// Drop down option between using a low or high sampleing method.
	/// </summary>
	public int quality = 1;

	/// <summary>
	/// Applies the radial blur pass
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// These are set before the zero check, so the material holds current values even on frames
		// that skip it.
		material.SetFloat("_Amount", amount);
		material.SetVector("_Center", center);

		if (amount == 0.0f)
		{
			Graphics.Blit(source, destination);
		}
		else
		{
			// quality is used directly as the pass index. The default of 1 selects the second
			// pass.
			Graphics.Blit(source, destination, material, quality);
		}
	}
}
