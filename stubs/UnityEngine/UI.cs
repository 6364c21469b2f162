// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events: UI components that
// hold text, colour, sprite and value, and the events that their clicks and changes raise. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) => listeners.Add(call);
        public void Invoke(T arg) { foreach (var l in listeners.ToArray()) l(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
    }

    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        /// <summary>
        /// Empty in this stub; Unity's SetNativeSize resizes the RectTransform to the sprite's
        /// pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>onClick is raised by the start's or a test's click.</summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public float minValue, maxValue = 1;
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged { get; } = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>
    /// A horizontal scroll view: a drag moves the content by the pointer's delta; the normalized
    /// position is the content's x over its scrollable width (sizeDelta.x).
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public RectTransform content;

        public float horizontalNormalizedPosition
        {
            // Unity compares the content's bounds with the viewport; this stub divides the
            // content's negated x by sizeDelta.x alone, so x -50 over width 200 gives 0.25.
            get => content.sizeDelta.x == 0 ? 0 : -content.anchoredPosition.x / content.sizeDelta.x;
            set => SetContentAnchoredPosition(new Vector2(-value * content.sizeDelta.x, content.anchoredPosition.y));
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        /// <summary>
        /// Unity moves the content from the drag's start position and clamps or springs it by its
        /// movement type; this stub just adds the delta, with no bound.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) => SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);
        protected virtual void SetContentAnchoredPosition(Vector2 position) => content.anchoredPosition = position;
    }
}
