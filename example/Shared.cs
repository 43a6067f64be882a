using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// What both scenes share: the music object and the prefabs (made once, never awake themselves).
/// </summary>
public static class Shared
{
    public static Popup Popup;
    public static GameObject Point;
    public static GameObject SelectFrame;

    /// <summary>Makes the prefabs and registers those that scripts load by path, then the two scenes.</summary>
    public static void Register()
    {
        Popup = Prefab<Popup>("Popup", go =>
        {
            go.AddComponent<Image>();
            go.GetComponent<Popup>().part = Make<ParticleSystem>("Popup particles", go.transform);
        });
        Point = Prefab<PointInfected>("Point", go => go.AddComponent<Image>()).gameObject;
        SelectFrame = Prefab<Image>("Selection frame").gameObject;
        Resources.Register("Prefab/airplane", Prefab<airplane>("Airplane", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.GetComponent<airplane>().particle = Make<ParticleSystem>("Airplane trail", go.transform);
        }).gameObject);
        Resources.Register("Prefab/ship", Prefab<ship>("Ship", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.GetComponent<ship>().particles = new[] { Make<ParticleSystem>("Ship wake", go.transform) };
        }).gameObject);
        Host.RegisterScene("Menu", MenuScene.Load);
        Host.RegisterScene("Game", GameScene.Load);
    }

    public static void Music()
    {
        GameObject music = new GameObject("Music player");
        AudioSource source = music.AddComponent<AudioSource>();
        source.loop = true;
        music.AddComponent<MMusic>();
    }
}
