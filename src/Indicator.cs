/*
 * Text label on a stretchable background made of child sprites _left, _mid and _right plus a
 * _textM TextMesh. OnValidate writes the text and widens the middle piece by text length. It then
 * butts the side pieces against the middle according to the anchor and applies the sorting
 * settings, drawing the text one order higher. SetText runs the same layout at runtime.
 */
using UnityEngine;

/// <summary>
/// Класс индикатора.
/// </summary>
public class Indicator : MonoBehaviour {

    public string Text;
    //Базовый размер текста
    public float BaseScaleX;
    //множитель для ширины индикатора
    public float WidthMultipler;
    /// <summary>
    /// Added to the text's computed local position in every anchor mode.
    /// </summary>
    public Vector2 TextOffset;
    public Anchor anchor;
    public int SortingLayer;
    public int SortingOrder;

    /// <summary>
    /// Found by name in Awake; if a child is missing, OnValidate fails with a null reference.
    /// </summary>
    private Transform left, mid, right;
    private TextMesh textM;

    void Awake()
    {
        left = transform.FindChild("_left");
        mid = transform.FindChild("_mid");
        right = transform.FindChild("_right");
        textM = transform.FindChild("_textM").GetComponent<TextMesh>();
    }

    public enum Anchor { left, mid, right}

    void OnValidate()
    {
        // OnValidate can run in the editor before Awake, so the child references are fetched here
        // when needed.
        if (textM == null)
            Awake();
        //Меняем текст
        textM.text = Text;
        //Увеличиваем середину
        mid.localScale = new Vector3(BaseScaleX + WidthMultipler * Text.Length, mid.localScale.y, mid.localScale.z);
        // The middle piece is centered and each side piece is placed so its inner edge meets the
        // middle's world bounds. Width example: BaseScaleX 1, WidthMultipler 0.5 and a 4-letter
        // text give the middle an x scale of 3.
        if (anchor == Anchor.mid)
        {
            textM.anchor = TextAnchor.MiddleCenter;
            textM.transform.localPosition = Vector2.zero + TextOffset;
            mid.localPosition = Vector3.zero;
            left.position = new Vector3(mid.position.x - mid.GetComponent<SpriteRenderer>().bounds.size.x / 2 - left.GetComponent<SpriteRenderer>().bounds.size.x / 2, left.position.y, left.position.z);
            right.position = new Vector3(mid.position.x + mid.GetComponent<SpriteRenderer>().bounds.size.x / 2 + right.GetComponent<SpriteRenderer>().bounds.size.x / 2, right.position.y, right.position.z);
        }
        else if (anchor == Anchor.left)
        {
            textM.anchor = TextAnchor.MiddleLeft;
            // Left anchor: the text starts after the left piece, the left piece's outer edge sits
            // at the origin, and the middle and right pieces are chained to the right.
            textM.transform.localPosition = new Vector2(left.GetComponent<SpriteRenderer>().bounds.size.x, 0) + TextOffset;
            left.localPosition = new Vector3(left.GetComponent<SpriteRenderer>().bounds.size.x / 2, left.localPosition.y, left.localPosition.z);
            mid.position = new Vector3(mid.GetComponent<SpriteRenderer>().bounds.size.x / 2 + left.GetComponent<SpriteRenderer>().bounds.size.x / 2 + left.position.x, mid.position.y, mid.position.z);
            right.position = new Vector3(mid.GetComponent<SpriteRenderer>().bounds.size.x / 2 + mid.position.x + right.GetComponent<SpriteRenderer>().bounds.size.x / 2, right.position.y, right.position.z);
        }
        else if (anchor == Anchor.right)
        {
            textM.anchor = TextAnchor.MiddleRight;
            // Right anchor: the right piece's outer edge sits at the origin, and the middle and
            // left pieces are chained to the left.
            textM.transform.localPosition = new Vector2(-left.GetComponent<SpriteRenderer>().bounds.size.x, 0) + TextOffset;
            right.localPosition = new Vector3(-right.GetComponent<SpriteRenderer>().bounds.size.x / 2, right.localPosition.y, right.localPosition.z);
            mid.position = new Vector3(right.position.x - mid.GetComponent<SpriteRenderer>().bounds.size.x / 2 - right.GetComponent<SpriteRenderer>().bounds.size.x / 2, mid.position.y, mid.position.z);
            left.position = new Vector3(mid.position.x - mid.GetComponent<SpriteRenderer>().bounds.size.x / 2 - left.GetComponent<SpriteRenderer>().bounds.size.x / 2, left.position.y, left.position.z);
        }
        SetOrderAndLayer(mid.GetComponent<SpriteRenderer>(), SortingLayer, SortingOrder);
        SetOrderAndLayer(left.GetComponent<SpriteRenderer>(), SortingLayer, SortingOrder);
        SetOrderAndLayer(right.GetComponent<SpriteRenderer>(), SortingLayer, SortingOrder);
        // One order above the background so the text draws on top.
        SetOrderAndLayer(textM.GetComponent<Renderer>(), SortingLayer, SortingOrder + 1);
    }

    /// <summary>
    /// Layout runs only through OnValidate, so runtime text changes call it directly.
    /// </summary>
    public void SetText(string txt)
    {
        Text = txt;
        OnValidate();
    }

    void SetOrderAndLayer(Renderer obj, int l, int o)
    {
        obj.sortingOrder = o;
        obj.sortingLayerID = l;
    }
}
