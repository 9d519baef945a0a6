// Stand-in for Unity, not the engine: events, UI images and TextMeshPro text.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent<T>
    {
        private readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();

        public void AddListener(UnityAction<T> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T arg)
        {
            listeners.ForEach(call => call(arg));
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        /// <summary>
        /// A plain field here, while TextMeshPro's text property also schedules a mesh rebuild.
        /// </summary>
        public string text;
        public Color color = new Color(1, 1, 1, 1);
        public bool overrideColorTags;

        public void SetText(string text)
        {
            this.text = text;
        }
    }
}
