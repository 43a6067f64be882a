/*
 * Applies one sprite and RGB color to several sprite renderers, each with its own alpha, and
 * scales each from its starting scale by localSizeSprite.
 */
using UnityEngine;

public class SetColor : MonoBehaviour 
{
	public Sprite sprite;
	[Range(0,1)]
	public float localSizeSprite;
	public Color color;
	[Range(0,1)]
	public float[] alpha;

	public SpriteRenderer[] sprits;
	Vector3[] SizeSprits;

	void Start()
	{
		SizeSprits = new Vector3[sprits.Length];
		for (int i = 0; i < sprits.Length; i++)
		{
			SizeSprits[i] = sprits[i].transform.localScale;
		}
		UpdateColor ();
	}

	void Update()
	{
	
	}

	void OnValidate()
	{
	
	}

	void UpdateColor()
	{
		for (int i = 0; i < sprits.Length; i++) 
		{
			sprits[i].sprite = sprite;
			// alpha is read by the same index as sprits, so it needs at least as many entries. A
			// starting scale of 2 with localSizeSprite 0.5 gives 1.
			sprits[i].color = new Color(color.r,
			                            color.g, 
			                            color.b, 
			                            alpha[i]);
			if (SizeSprits != null)
			{
				sprits[i].transform.localScale = SizeSprits[i]*localSizeSprite;
			}
		}
	}
}
