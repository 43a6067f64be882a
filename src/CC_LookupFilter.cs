/*
 * Colour-grades the camera image by looking each colour up in a reference texture. When no texture
 * is assigned, the image is copied through unchanged.
 */
using UnityEngine;

/// <summary>
/// Colorful : Lookup Filter (Color Grading) - v1.0
/// 
/// Allows you to create quick Color Grade effects using an image as a reference for Color look-up.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Lookup Filter (Color Grading)")]
public class CC_LookupFilter : CC_Base
{
	/// <summary>
	/// The base grading texture to apply to the camera.
	/// </summary>
	public Texture lookupTexture;

	/// <summary>
	/// Processes the image using the lookup shader.
	/// Passes the image through unchanged when no lookup texture is set.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) 
	{
		if (lookupTexture == null) 
		{
			// A plain copy that skips the material, so no lookup texture needs to be bound.
			Graphics.Blit(source, destination);
			return;
		}
		
		material.SetTexture("_LookupTex", lookupTexture);
		// Pass 1 is used when IsLinear is true and pass 0 otherwise.
		Graphics.Blit(source, destination, material, IsLinear ? 1 : 0);
	}
}
