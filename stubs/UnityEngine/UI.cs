// Plain stand-in for the Unity engine's UI and event system, not Unity's code: the controls keep
// their values, and a host calls the handlers as the event system would.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Button : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
