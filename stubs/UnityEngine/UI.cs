/*
 * Unity stand-in: UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems, as far as the
 * scripts call them. Graphics keep their colour, sprite, fill and text; nothing is drawn. Pointer
 * events come from the host, which hits an object at the middle of its rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        private static readonly EventSystem instance = new EventSystem();
        public static EventSystem current { get { return instance; } }

        /// <summary>Every active graphic whose rectangle holds the point, the one drawn last (on top) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            var hits = new List<RaycastResult>();
            foreach (GameObject root in Host.Roots())
                foreach (UI.Graphic g in root.GetComponentsInChildren<UI.Graphic>())
                {
                    RectTransform rt = g.transform as RectTransform;
                    if (rt != null && RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, null, out Vector2 local) && rt.rect.Contains(local))
                        hits.Add(new RaycastResult { gameObject = g.gameObject });
                }
            hits.Reverse();
            raycastResults.AddRange(hits);
        }
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : Behaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>The host's screen is the world plane, so a screen point maps into a rectangle by its position and scale.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Unity casts the point through the camera onto the rectangle's plane and can return
            // false; this stub ignores the camera and rotation and always returns true.
            Vector3 s = rect.lossyScale, d = (Vector3)screenPoint - rect.position;
            localPoint = new Vector2(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y);
            return true;
        }

        /// <summary>
        /// Unity snaps the rectangle to the canvas's pixel grid; this stub ignores the canvas and
        /// returns the rectangle unchanged.
        /// </summary>
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) { return rectTransform.rect; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f;
        public float maxValue = 1f;
        private float current;

        /// <summary>Clamped to the range; onValueChanged runs only when the value changes.</summary>
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : Events.UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public string text = string.Empty;
    }

    public class AspectRatioFitter : Behaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth }
        public AspectMode aspectMode;
        /// <summary>
        /// Unity's AspectRatioFitter resizes its RectTransform to keep the ratio; this stub only
        /// stores the mode and ratio and changes no size.
        /// </summary>
        public float aspectRatio = 1f;
    }
}
