/*
 * Applies the Inspector's sorting layer and order to this object's SpriteRenderer at Start, in
 * edit mode too. SetAboveParent copies the parent's layer with an order one higher.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OrderAndLayer : MonoBehaviour {

    public int Layer;
    public int Order;

    void Start()
    {
        GetComponent<SpriteRenderer>().sortingOrder = Order;
        GetComponent<SpriteRenderer>().sortingLayerID = Layer;
    }

    void OnValidate()
    {
    }

    [ContextMenu("SetAboveParent")]
    public void SetAboveParent()
    {
        // Needs a parent; if it has no SpriteRenderer, nothing changes.
        SpriteRenderer parent = transform.parent.GetComponent<SpriteRenderer>();
        if (parent)
        {
            Layer = parent.sortingLayerID;
            Order = parent.sortingOrder + 1;
            OnValidate();
        }
    }


}
