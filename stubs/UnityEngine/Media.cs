/*
 * Unity stand-in: camera, renderers, sprites and textures, particles, animators and sound. Nothing is
 * drawn; sprites keep their rectangles in their texture, and a sound that plays says so on the console.
 */
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject root in Host.Roots())
                    foreach (Camera c in root.GetComponentsInChildren<Camera>())
                        if (c.tag == "MainCamera" && c.enabled) return c;
                return null;
            }
        }
    }

    public class Canvas : Behaviour { }

    public class Renderer : Behaviour
    {
        public int sortingLayerID;
        public int sortingOrder;
        /// <summary>
        /// The size is just the transform's lossy scale, whatever sprite is shown, whereas Unity
        /// takes the bounds from the drawn sprite or mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

    public class TextMesh : Component
    {
        public string text;
        public TextAnchor anchor;
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>A blank texture: every pixel is opaque white, read clamped to its size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return Color.white;
        }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }

        /// <summary>The corners in texture space: [2] is the lower left, as for a tight quad in Unity.</summary>
        public Vector2[] uv
        {
            get
            {
                float w = texture.width, h = texture.height;
                return new[]
                {
                    new Vector2(rect.x / w, (rect.y + rect.height) / h), new Vector2((rect.x + rect.width) / w, (rect.y + rect.height) / h),
                    new Vector2(rect.x / w, rect.y / h), new Vector2((rect.x + rect.width) / w, rect.y / h)
                };
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, string name)
        {
            Sprite s = Create(texture, rect, pivot);
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        /// <summary>
        /// These setters, and Blit below, do nothing: no value is stored and no pixel is written to
        /// the destination, whereas in Unity they set shader properties and render into the target.
        /// </summary>
        public void SetFloat(string name, float value) { }
        public void SetColor(string name, Color value) { }
        public void SetVector(string name, Vector4 value) { }
        public void SetTexture(string name, Texture value) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1f;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        public void Rebind() { }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        private bool playing;

        /// <summary>A one-shot sound is over at once (the placeholders are silent); a looped one plays until stopped.</summary>
        public bool isPlaying { get { return playing && loop; } }

        public void Play()
        {
            playing = true;
            Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "[sound] {0} {1} (volume {2:0.##})",
                loop ? "loops" : "plays", clip != null ? clip.name : "nothing", volume));
        }

        public void Stop() { playing = false; }
    }
}

namespace UnityEngine
{
    /// <summary>Named by an editor-only helper's signature; the stand-in has no GUI.</summary>
    public class GUISkin : Object { }
}
