// Stand-in for the Unity engine: UnityEvent and the uGUI components (Graphic, Text, Image, Button, Slider, Toggle).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> ls = new List<Delegate>();
        internal UnityEventBase Copy(Dictionary<object, object> map)
        {
            var c = (UnityEventBase)MemberwiseClone();
            c.ls = ls.ConvertAll(d => d.Target is Object o && map.TryGetValue(o, out var n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d);
            return c;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a) => ls.Add(a);
        public void Invoke(T0 v) { foreach (UnityAction<T0> a in ls.ToArray()) a(v); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }
    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        float v;
        /// <summary>
        /// Always clamped to 0..1 with no event, unlike Unity, whose Slider range is settable and
        /// which raises onValueChanged.
        /// </summary>
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    public class Toggle : MonoBehaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on;
        public bool isOn { set { if (on != (on = value)) onValueChanged.Invoke(on); } }
    }
}
