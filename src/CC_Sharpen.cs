/*
 * Sharpens the camera image, using a one-pixel step derived from the screen size. The shader is
 * skipped when strength is zero.
 */
using UnityEngine;
/// <summary>
/// Colorful : Sharpen
/// </summary>

[AddComponentMenu ("Colorful/Sharpen"), ExecuteInEditMode]
public class CC_Sharpen : CC_Base
{
	/// <summary>
	/// Maximum = 5, Minimum = 0
	/// </summary>
	[Range(0f, 5f)]
	public float strength = 0.6f;

	/// <summary>
	/// Maximum = 1, Minimum = 0
	/// </summary>
	[Range(0f, 1f)]
	public float clamp = 0.05f;

	/// <summary>
	/// Applies the sharpen pass.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (strength == 0f)
		{
			Graphics.Blit(source, destination);
		}
		else
		{
			// One pixel as a fraction of the screen. For example, a 1920-pixel-wide screen gives
			// about 0.00052.
			material.SetFloat("_PX", 1.0f/Screen.width);
			material.SetFloat("_PY", 1.0f/Screen.height);
			material.SetFloat("_Strength", strength);
			material.SetFloat("_Clamp", clamp);

			Graphics.Blit(source, destination, material);
		}
	}
}
