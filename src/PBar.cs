/*
 * Sprite progress bar with children _Fill and _Back. ShowValue draws a fixed fraction. StartTimer
 * runs a coroutine that raises Tick each second, redraws the fill as currentTime over totalTime,
 * and raises Ended at the end. Each redraw destroys the old fill sprite and creates a cropped one
 * from the Fill texture.
 */
using UnityEngine;
using System.Collections;

public class PBar : MonoBehaviour
{

    public event EmptyEvent Tick;
    public event EmptyEvent Ended;

    public Sprite Fill;
    public Sprite Back;

    public int SortingLayer;
    public int SortingOrder;

    SpriteRenderer fillRender;
    SpriteRenderer backRender;

    float totalTime;
    float currentTime;
    float fillWidth;
    float fillHeight;


    /// <summary>
    /// Start is also called from OnValidate and the public methods, so this flag makes the children
    /// lookup run once.
    /// </summary>
    bool started = false;
    void Start()
    {
        if (started)
            return;
        fillRender = gameObject.transform.FindChild("_Fill").GetComponent<SpriteRenderer>();
        backRender = gameObject.transform.FindChild("_Back").GetComponent<SpriteRenderer>();

        Validate();
        started = true;

    }

    void OnValidate()
    {
        Start();
        Validate();
    }

    void Validate()
    {
        fillRender.sprite = Fill;
        backRender.sprite = Back;

        SetOrderAndLayer(ref fillRender, SortingLayer, SortingOrder + 1);
        SetOrderAndLayer(ref backRender, SortingLayer, SortingOrder);

        fillWidth = fillRender.sprite.rect.width;
        fillHeight = fillRender.sprite.rect.height;
        // At 100 pixels per unit, width / 200 is half the sprite width, which puts the fill's left
        // edge at the bar's left edge.
        fillRender.transform.localPosition = new Vector2(-fillWidth / 200, 0);
        Rect rect = new Rect(0, 0, fillWidth, fillHeight);
        // Pivot (0, 0.5) anchors the sprite on its left, so a narrower rect shortens it from the
        // right.
        fillRender.sprite = Sprite.Create(Fill.texture, rect, new Vector2(0, 0.5f));
    }

    public int TotalTime
    {
        get { return (int)totalTime; }
    }

    public int CurrentTime
    {
        get { return (int)currentTime; }
    }

    public void StartTimer(float start, float end)
    {
        if (!started)
            Start();
        // Cancels any running timer so only one Timer coroutine is active.
        StopAllCoroutines();
        totalTime = end;
        currentTime = start;
        StartCoroutine(Timer());
    }

    public void StartTimer(float end)
    {
        StartTimer(0, end);
    }

    public void ShowValue(float start, float end)
    {
        if (!started)
            Start();
        StopAllCoroutines();
        totalTime = end;
        currentTime = start;
        // Example: start 3 and end 10 with a 200-pixel fill give a 60-pixel fill.
        Rect rect = new Rect(0, 0, (currentTime) / (totalTime) * fillWidth, fillHeight);
        Destroy(fillRender.sprite);
        fillRender.sprite = Sprite.Create(Fill.texture, rect, new Vector2(0, 0.5f));
    }

    IEnumerator Timer()
    {
        // Runs while currentTime is at most totalTime: from 0 to 5 it ticks six times, the last
        // showing a full bar, and Ended fires about a second later.
        while (currentTime < totalTime + 1)
        {
            if (Tick != null)
                Tick();
            Rect rect = new Rect(0, 0, (currentTime) / (totalTime) * fillWidth, fillHeight);
            Destroy(fillRender.sprite);
            fillRender.sprite = Sprite.Create(Fill.texture, rect, new Vector2(0, 0.5f));
            currentTime++;
            yield return new WaitForSeconds(1);
        }
        if (Ended != null)
            Ended();
    }

    public void SetOrderAndLayer(ref SpriteRenderer pic, int layer, int order)
    {
        pic.sortingLayerID = layer;
        pic.sortingOrder = order;
    }
}
