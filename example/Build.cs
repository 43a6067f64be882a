using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers that make scene objects as the editor would: a named object under a parent, with components,
/// labels whose text is a translation key, buttons with their onClick wired, windows hidden at start.
/// </summary>
public static class Build
{
    public static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 40)
    {
        GameObject go = new GameObject(name);
        RectTransform rt = (RectTransform)go.transform;
        if (parent != null) rt.SetParent(parent, false);
        rt.localPosition = new Vector3(x, y, 0);
        rt.sizeDelta = new Vector2(w, h);
        return go;
    }

    public static T Make<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    public static Image Image(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 40)
    {
        return Make(name, parent, x, y, w, h).AddComponent<Image>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Make<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A label whose text is a key of the translation table, translated at Start.</summary>
    public static TransScript Label(string name, Transform parent, string key)
    {
        Text t = Text(name, parent, key);
        return t.gameObject.AddComponent<TransScript>();
    }

    public static Button Button(string name, Transform parent, UnityAction onClick, string labelKey = null)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        if (labelKey != null) Label(name + " label", go.transform, labelKey);
        return b;
    }

    /// <summary>A window: a CanvasGroup at alpha 0, inactive until it is shown.</summary>
    public static T Window<T>(string name, Transform parent) where T : WindowsGame
    {
        GameObject go = Make(name, parent, 0, 0, 1600, 900);
        go.AddComponent<CanvasGroup>().alpha = 0;
        T window = go.AddComponent<T>();
        go.SetActive(false);
        return window;
    }

    public static GameObject Camera()
    {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<CC_AnalogTV>();
        cam.AddComponent<CC_HueSaturationValue>();
        cam.AddComponent<CC_Grayscale>();
        cam.AddComponent<CC_Vibrance>();
        return cam;
    }

    /// <summary>The canvas: pixels of a 1920x1080 screen, a hundredth of a world unit each.</summary>
    public static Transform Canvas()
    {
        GameObject canvas = Make("Canvas", null, 0, 0, 1920, 1080);
        canvas.AddComponent<Canvas>();
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        return canvas.transform;
    }

    public static T Prefab<T>(string name, Action<GameObject> children = null) where T : Component
    {
        GameObject go = Host.MakePrefab(Make(name, null, 0, 0, 10, 10));
        T c = go.AddComponent<T>();
        if (children != null) children(go);
        return c;
    }
}
