// Stand-in for the engine's UI layer (UnityEngine.UI, UnityEngine.Events) and the text mesh
// package (TMPro): graphics keep their colour, sprite and text; buttons keep their listeners.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _listeners.Remove(call);
        }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
                listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : Graphic
    {
        public string text { get; set; }
        public TextAnchor alignment { get; set; }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        /// <summary>
        /// A clone starts with no click listeners at all, whereas Unity's Instantiate keeps
        /// listeners set up in the inspector and drops only those added with AddListener.
        /// </summary>
        internal override void OnCloned()
        {
            onClick = new ButtonClickedEvent();
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text { get; set; }
    }
}
