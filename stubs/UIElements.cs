// Stand-in for Unity's UI Toolkit (UIDocument, visual elements, UXML views, click events): not
// Unity's code. Nothing is drawn; a view is read from UXML with the elements VisualElement, Button and
// Label and the attributes name, text and style="display: none".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine.UIElements
{
    public enum DisplayStyle
    {
        Flex,
        None
    }

    public delegate void EventCallback<in TEventType>(TEventType evt);

    public class ClickEvent
    {
    }

    public struct StyleBackground
    {
        internal readonly Texture2D texture;

        public StyleBackground(Texture2D v) => texture = v;
    }

    public struct StyleColor
    {
        internal readonly Color color;

        public StyleColor(Color v) => color = v;
    }

    /// <summary>The inline style of an element, as far as the scripts set it.</summary>
    public class InlineStyle
    {
        public DisplayStyle display;
        public float opacity = 1f;
        public StyleBackground backgroundImage;
        public StyleColor backgroundColor;
    }

    public class VisualElement
    {
        private readonly List<Delegate> _callbacks = new List<Delegate>();
        internal readonly List<VisualElement> children = new List<VisualElement>();
        internal VisualElement parent;
        public string name;

        public InlineStyle style { get; } = new InlineStyle();

        internal bool visible => style.display == DisplayStyle.Flex && (parent == null || parent.visible);

        internal IEnumerable<VisualElement> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);

        public VisualElement Q(string name) => Q<VisualElement>(name);

        public T Q<T>(string name) where T : VisualElement => Tree().OfType<T>().FirstOrDefault(e => e.name == name);

        public void RegisterCallback<TEventType>(EventCallback<TEventType> callback) => _callbacks.Add(callback);

        /// <summary>
        /// Runs only this element's own ClickEvent callbacks; Unity's click events also reach
        /// ancestors' callbacks, and callbacks for other event types are stored here but never run.
        /// </summary>
        internal void Click()
        {
            foreach (var callback in _callbacks.OfType<EventCallback<ClickEvent>>().ToList())
            {
                Host.Guard(() => callback(new ClickEvent()));
            }
        }
    }

    public class Button : VisualElement
    {
        public string text;
    }

    public class Label : VisualElement
    {
        public string text;
    }

    /// <summary>A UXML view, as Host.LoadView reads it.</summary>
    public class VisualTreeAsset : Object
    {
        internal XElement xml;

        internal VisualElement CloneTree() => Build(xml);

        private static VisualElement Build(XElement xml)
        {
            VisualElement element = xml.Name.LocalName switch
            {
                "Button" => new Button { text = (string)xml.Attribute("text") },
                "Label" => new Label { text = (string)xml.Attribute("text") },
                _ => new VisualElement()
            };
            element.name = (string)xml.Attribute("name");
            if (((string)xml.Attribute("style") ?? "").Replace(" ", "").Contains("display:none"))
            {
                element.style.display = DisplayStyle.None;
            }
            foreach (XElement child in xml.Elements())
            {
                VisualElement built = Build(child);
                built.parent = element;
                element.children.Add(built);
            }
            return element;
        }
    }

    public class UIDocument : MonoBehaviour
    {
        [SerializeField] private VisualTreeAsset visualTreeAsset = null;
        private VisualElement _root;

        public VisualElement rootVisualElement => _root ??= visualTreeAsset ? visualTreeAsset.CloneTree() : new VisualElement();
    }
}
