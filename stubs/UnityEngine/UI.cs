// Stand-in for the Unity engine's UI (UnityEngine.UI: Text, Image, RawImage, Button, Slider;
// RectTransform, Canvas, RectTransformUtility; the UnityEngine.EventSystems namespace), written
// from what the game's scripts call. Nothing is drawn: each element holds its state.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>The element's rectangle around its centre, sizeDelta wide and high.</summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y); } }
    }

    public class Canvas : Behaviour
    {
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
    }

    public class Button : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        float m_Value;

        public float minValue;
        public float maxValue = 1f;

        /// <summary>Kept within minValue and maxValue.</summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, minValue, maxValue); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
