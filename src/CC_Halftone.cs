/*
 * Renders a black-and-white halftone print effect. It picks one of six shader passes from the dot
 * mode and the anti-aliasing and show-original flags, then blits the camera image through the
 * material.
 */
using UnityEngine;

/// <summary>
/// Colorful : Halftone - v1.0
/// Black & White newspaper print effect.
/// Available modes: Square or Dot Pattern.
/// Also includes Anti-aliasing for edge smoothing.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Halftone")]
public class CC_Halftone : CC_Base
{
	/// <summary>
	/// Displays the original image in B&W rather than the halftone.
	/// Allows for seeing how result looks by itself without the original image.
	/// </summary>
	public bool showOriginal;

	/// <summary>
	/// The total number of dots that appear on a horizontal line of the screen.
	/// </summary>
	[Range(0f, 512f)]
	public float density = 64.0f;

	/// <summary>
	/// The shape of the dots. Options: Square or Round.
	/// </summary>
	public int mode = 1;

	/// <summary>
	/// Produces a smoother edges. Fixes aliasing effect that often occurs on the round mode.
	/// </summary>
	public bool antialiasing = true;

	/// <summary>
	/// Applies the material passes based from the following order.
	/// Regular - AntiAliasing - Original - AntiAliasing + Original -- DotPattern - DotPattern + AntiAliasing
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		material.SetFloat("_Density", density);
		
		// Any mode other than 0 or 1 keeps pass 0.
		int pass = 0;
		
		if (mode == 0)
		{
			// Square mode maps the two flags to passes 0 to 3. For example, antialiasing on with
			// showOriginal off gives pass 1, and both on gives pass 3.
			if (antialiasing && showOriginal)
				pass = 3;
			else if (antialiasing)
				pass = 1;
			else if (showOriginal)
				pass = 2;
		}
		else if (mode == 1)
		{
			// Round mode ignores showOriginal and uses pass 5 with anti-aliasing, 4 without.
			pass = antialiasing ? 5 : 4;
		}

		Graphics.Blit(source, destination, material, pass);
	}
}
