/*
 * Stretches this sprite to fill the main camera's view in width, height or both. Fill resets the
 * chosen axes to scale 1 and position 0, measures the sprite, then scales those axes to view size
 * over sprite size. Start runs this once.
 */
using UnityEngine;

public class Scaler : MonoBehaviour {
    public bool FillWidth;
    public bool FillHeight;
    Camera cam;

    bool started = false;
    // Use this for initialization
    void Start()
    {
        if (started)
            return;
        cam = Camera.main;
        started = true;
        Fill();
    }

    [ContextMenu("Fill")]
    public void Fill()
    {
        // Ensures cam is set when Fill is run from the context menu before Start.
        Start();
        Vector3 scaleTemp = transform.localScale;
        transform.localScale = new Vector3(FillWidth ? 1 : scaleTemp.x, FillHeight ? 1 : scaleTemp.y, scaleTemp.z);
        Vector3 posTemp = transform.position;
        transform.position = new Vector3(FillWidth ? 0 : posTemp.x, FillHeight ? 0 : posTemp.y, posTemp.z);

        // Measured after the reset, so filled axes are measured at scale 1.
        Vector2 ObjSize = GetComponent<SpriteRenderer>().bounds.size;

        float camRatio = (float)cam.pixelWidth / cam.pixelHeight;
        // Orthographic size is half the view height in world units, and the width follows from the
        // pixel aspect. Example: size 5 at 1920x1080 gives a view of about 17.8 by 10 units.
        float camSizeInPixels = cam.orthographicSize * 2;
        Vector2 camSize = new Vector2(camRatio * camSizeInPixels, camSizeInPixels);

        transform.localScale = new Vector3(FillWidth ? camSize.x / ObjSize.x : scaleTemp.x, FillHeight ? camSize.y / ObjSize.y : scaleTemp.y, scaleTemp.z);
    }

    public void Fill(bool fillWidth, bool fillHeight)
    {
        FillHeight = fillHeight;
        FillWidth = fillWidth;
        Fill();
    }

}
