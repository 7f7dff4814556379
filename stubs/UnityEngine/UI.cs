// Stand-in for Unity's UI, events and event system (not Unity's code): the controls hold their
// state; nothing is drawn. A tap is the host calling Button.Press.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// Stays null until it is set from outside; Unity's EventSystem makes itself current when
        /// it is enabled.
        /// </summary>
        public static EventSystem current { get; set; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = string.Empty;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Interactable, and no canvas group above it turns interaction off.
        /// </summary>
        public bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                {
                    return false;
                }
            }
            return interactable;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// A finger's tap: clicks when the button is shown and can be used; says whether it did.
        /// </summary>
        public bool Press()
        {
            if (!isActiveAndEnabled || !IsInteractable())
            {
                return false;
            }
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : Selectable
    {
        float _value;

        public float maxValue { get; set; } = 1;
        public bool wholeNumbers { get; set; }

        public float value
        {
            get { return _value; }
            // The lower bound is always 0, as there is no minValue, and changing maxValue or
            // wholeNumbers does not reclamp the stored value, unlike Unity's Slider.
            set { _value = System.Math.Clamp(wholeNumbers ? (float)System.Math.Round(value) : value, 0, maxValue); }
        }
    }

    public class Scrollbar : Selectable
    {
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }
}
