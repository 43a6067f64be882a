/*
 * Animates a wobbling distortion over the camera image. A timer, advanced each frame or set by
 * another script, and a line scale are fed to the shader.
 */
using UnityEngine;

/// <summary>
/// Colorful : Wiggle
/// Simulates a corrupt video camera distortion effect.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Wiggle")]
public class CC_Wiggle : CC_Base
{
	/// <summary>
	/// Used to animate the shader effect uniformally.
	/// </summary>
	public float timer;

	/// <summary>
	/// Controls how fast the shader's animation appears and runs.
	/// </summary>
	public float speed = 1.0f;

	/// <summary>
	/// Controls the overall line spacing or thickness within the shader.
	/// </summary>
	public float scale = 12.0f;

	/// <summary>
	/// Optional option to apply wigglify without having to animate within script.
	/// </summary>
	public bool autoTimer = true;

	/// <summary>
	/// Advances the timer when autoTimer is enabled.
	/// </summary>
	void Update()
	{
		if (autoTimer)
		{
			// Scaled by frame time, so with speed 1 the timer grows by one per second. With
			// autoTimer off, it changes only when written from outside.
			timer += speed * Time.deltaTime;
		}
	}

	/// <summary>
	/// Sets the various variables to use with the shader and processes the image by applying the timer pass.
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="destination">Destination.</param>
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// The timer is sent as is and never wrapped, so it keeps growing while the effect runs.
		material.SetFloat("_Timer", timer);
		material.SetFloat("_Scale", scale);
		Graphics.Blit(source, destination, material);
	}
}
