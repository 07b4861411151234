// Stand-in for the engine's UI module: Text, Image, Button with its onClick event, ScrollRect and
// GridLayoutGroup, each kept on a RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }

        // Instantiate keeps the listeners that call a method of an object, as a scene file's
        // entries are kept, pointed at that object's clone; lambdas added at run time are not kept.
        internal UnityEvent CopyFor(Func<Object, object> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var call in listeners)
                if (call.Target is Object target)
                    copy.listeners.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), remap(target), call.Method));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public override string Describe() { return "text \"" + text + "\""; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        public override string Describe()
        {
            return (enabled ? "" : "disabled, ") + "sprite " + (sprite ? sprite.name : "none") + ", color " + color + ", fill " + fill;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public override string Describe() { return interactable ? "interactable" : "not interactable"; }
    }

    public class ScrollRect : Behaviour { }
    public class GridLayoutGroup : Behaviour { }
}
