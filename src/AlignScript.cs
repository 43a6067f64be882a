/*
 * Moves an object to a screen edge, corner or the centre of the main orthographic camera's view,
 * then shifts it by a local offset; it runs on Start, in the editor too, and from the context
 * menu.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignScript : MonoBehaviour
{

	public enum VerticalAlign
	{
		Bottom = -1,
		Mid = 0,
		Top = 1
	}
	public enum HorizontalAlign
	{
		Left = -1,
		Mid = 0,
		Right= 1
	}
	public VerticalAlign VerticalAnchor;
	public HorizontalAlign HorizontalAnchor;

	public Vector2 Offset;

	[ContextMenu("Replace")]
	public void Replace()
	{
		Camera cam = Camera.main;
		float aspect = (float)cam.pixelWidth / cam.pixelHeight;
		float halfOrtogonal = Camera.main.orthographicSize;
		Vector2 halfSize = new Vector2(aspect*halfOrtogonal ,halfOrtogonal);
		// Anchors are -1, 0 or 1 multiples of the half-extents, e.g. orthographicSize 5 at aspect
		// 2 puts Right/Top at camera + (10, 5).
		transform.position = new Vector3 (cam.transform.position.x + halfSize.x * (int)HorizontalAnchor, cam.transform.position.y + halfSize.y * (int)VerticalAnchor, transform.position.z);
		// Translate uses the object's local axes, so rotation changes the offset's direction.
		transform.Translate (Offset.x, Offset.y, 0f);
	}

	void Start ()
	{
		Replace ();
	}


}
