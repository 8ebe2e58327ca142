// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): graphics with a colour, text,
// buttons with their click event, and the layout group's padding.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
        /// <summary>
        /// Reads the Image on this same object, unlike Unity, where Button.image is the target
        /// graphic cast to Image, which can sit on another object.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right;
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();
    }
}
