// Stand-in for Unity's UI package (UnityEngine.UI): the members that the game's scripts call, and
// Invoke, with which example/ plays a tap.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void RemoveAllListeners() => listeners.Clear();
            public void Invoke()
            {
                foreach (var call in listeners.ToArray()) call();
            }
        }
    }
}
