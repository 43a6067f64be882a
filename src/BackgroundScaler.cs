/*
 * Scales a sprite at the origin so it covers the whole view of the main orthographic camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundScaler : MonoBehaviour
{
    bool started;
    void Start()
    {
        Fill();
    }

    [ContextMenu("Fill")]
    public void Fill()
    {
        Camera cam = Camera.main;
        // Scale and position are reset first so the sprite's bounds give its unscaled size.
        transform.localScale = Vector3.one;
        transform.position = Vector3.zero;
        Vector2 objSize = GetComponent<SpriteRenderer>().bounds.size;
        float aspect = (float)cam.pixelWidth / cam.pixelHeight;
        float halfOrtogonal = cam.orthographicSize * 2;
        Vector2 halfSize = new Vector2(aspect * halfOrtogonal, halfOrtogonal);
        // Scales evenly to fill the height, then stretches x alone if the width still falls short,
        // e.g. view 20x10 and sprite 4x5 give scale x 5, y 2.
        Vector2 objScale = new Vector2(halfSize.y / objSize.y, halfSize.y / objSize.y);
        if (objSize.x * objScale.x < halfSize.x)
        {
            objScale.x = halfSize.x / objSize.x;
        }
        transform.localScale = new Vector3(objScale.x, objScale.y, 1f);
        
    }
}
