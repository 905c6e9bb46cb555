// A plain stand-in for the Unity engine's UI, written from what the game's scripts call: texts,
// images and buttons. Not Unity's own code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";

        internal override string Show()
        {
            return "text \"" + text + "\"";
        }
    }

    public class Image : Component
    {
        public Color color = Color.white;

        internal override string Show()
        {
            return "colour " + color;
        }
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
