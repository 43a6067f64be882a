/*
 * Reduces each colour channel to a fixed number of levels, sending the count to the shader every
 * frame.
 */
using UnityEngine;

/// <summary>
/// Colorful : Posterize
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Posterize")]
public class CC_Posterize : CC_Base
{
	/// <summary>
	/// Maximum = 255, Minimum = 2
	/// </summary>
	[Range(2, 255)]
	public int levels = 4;

	/// <summary>
	/// Applies the posterize pass
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// The integer slider, limited to 2 to 255, is passed as a float.
		material.SetFloat("_Levels", (float)levels );
		Graphics.Blit(source, destination, material);
	}
}
