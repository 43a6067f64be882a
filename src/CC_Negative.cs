/*
 * Inverts the camera image's colours, blending toward the full negative by amount.
 */
using UnityEngine;

/// <summary>
/// Colorful : Negative
/// Inverts the color output.
/// </summary>

[ExecuteInEditMode, AddComponentMenu("Colorful/Negative")]
public class CC_Negative : CC_Base
{
	/// <summary>
	/// Full Negative = 1, No Negative = 0
	/// </summary>
	[Range(0f, 1f)]
	public float amount = 1.0f;

	/// <summary>
	/// Applies the negative pass if an amount is greater than zero.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Only an exact zero skips the shader. Any positive amount, however small, still runs the
		// material pass.
		if (amount == 0.0f)
		{
			Graphics.Blit(source, destination);
		}
		else
		{
			material.SetFloat("_Amount", amount);
			Graphics.Blit(source, destination, material);
		}
	}
}
