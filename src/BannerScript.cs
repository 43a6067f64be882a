/*
 * Destroys its own game object on Awake. ResizeBanner lays out a 6.4:1 banner, letting height
 * drive width or width drive height depending on whether the screen is wider than tall.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform), typeof(Image), typeof(AspectRatioFitter))]
[ExecuteInEditMode]
public class BannerScript : MonoBehaviour
{
	private RectTransform rectTransform;
	private AspectRatioFitter arf;

	private bool isHorizontal = true;

	private void Awake()
	{
		Destroy(gameObject);
	}

	private void ResizeBanner()
	{
		arf.aspectRatio = 640f / 100f;
		rectTransform.pivot = 0.5f * Vector2.right;

		isHorizontal = Screen.width > Screen.height;
		if (isHorizontal)
		{
			arf.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
			rectTransform.anchorMin = 0.5f * Vector2.right;
			// Landscape anchors span the bottom 50/320 of the parent's height at the center, so a
			// 720-high parent gives a 112.5-high, 720-wide banner.
			rectTransform.anchorMax = 0.5f * Vector2.right + 50f / 320f * Vector2.up;
			rectTransform.offsetMin = Vector2.zero;
			rectTransform.offsetMax = Vector2.zero;
			rectTransform.anchoredPosition = Vector2.zero;
		}
		else
		{
			arf.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
			rectTransform.anchorMin = Vector2.zero;
			rectTransform.anchorMax = Vector2.right;
			rectTransform.offsetMin = Vector2.zero;
			rectTransform.offsetMax = Vector2.zero;
			rectTransform.anchoredPosition = Vector2.zero;
		}
	}
}
