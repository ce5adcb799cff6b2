// Stand-in for the Unity engine: Object, GameObject, Component, Transform and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.dead, bn = b is null || b.dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.dead;
        internal Object Copy() => (Object)MemberwiseClone();
        public static void Destroy(Object o, float t = 0) => Engine.Destroy(o, t);
        public static void DontDestroyOnLoad(Object o) { if (((o as Component)?.gameObject ?? o as GameObject) is GameObject g) g.ddol = true; }
        public static T Instantiate<T>(T o, Vector3 p, Quaternion r) where T : Object => Engine.Clone(o, (p, r));
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var l = new List<T>();
            foreach (var g in Engine.objects)
                if (g.activeInHierarchy)
                {
                    if (g is T x) l.Add(x);
                    foreach (var c in g.comps) if (c is T y) l.Add(y);
                }
            return l.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool self = true, ddol, asset;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            comps.Add(transform = new Transform { gameObject = this });
            Engine.objects.Add(this);
        }
        public bool activeSelf => self;
        public bool activeInHierarchy => !dead && self && (transform.p is null ? !asset : transform.p.gameObject.activeInHierarchy);
        public void SetActive(bool v)
        {
            if (self == v || dead) return;
            bool was = activeInHierarchy;
            self = v;
            Engine.ActiveChanged(this, was);
        }
        public bool CompareTag(string t) => tag == t;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            if (c is Transform n)
            {
                n.Take(transform);
                return comps[0] = transform = n;
            }
            comps.Add(c);
            if (c is MonoBehaviour b) Engine.Wake(b);
            return c;
        }
        public T GetComponent<T>() { foreach (var c in comps) if (c is T r) return r; return default; }
        public T[] GetComponents<T>() => GetAll<T>(false, true);
        public T GetComponentInChildren<T>(bool all = false) { var a = GetComponentsInChildren<T>(all); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool all = false) => GetAll<T>(all, false);
        T[] GetAll<T>(bool all, bool own)
        {
            var l = new List<T>();
            if (all || own || activeInHierarchy) foreach (var c in comps) if (c is T r) l.Add(r);
            if (!own) foreach (var k in transform.kids) l.AddRange(k.gameObject.GetAll<T>(all, false));
            return l.ToArray();
        }
        /// <summary>
        /// A name with slashes is not read as a path here, unlike Unity, which follows such a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string n) => Engine.objects.Find(g => g.name == n && g.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string t) => Engine.objects.FindAll(g => g.tag == t && g.activeInHierarchy).ToArray();
        public void SendMessage(string m, object v = null)
        {
            if (activeInHierarchy) foreach (var c in comps.ToArray()) if (c is MonoBehaviour b && !b.dead) Engine.Send(b, m, v);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool all = false) => gameObject.GetComponentInChildren<T>(all);
        public T[] GetComponentsInChildren<T>(bool all = false) => gameObject.GetComponentsInChildren<T>(all);
        internal virtual void Fresh() { }
    }

    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();
        /// <summary>
        /// Write-only here, unlike Unity, where localPosition can also be read.
        /// </summary>
        public Vector3 localPosition { set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles => lr.eulerAngles;
        public Vector3 position { get => p is null ? lp : p.TransformPoint(lp); set => lp = p is null ? value : p.InverseTransformPoint(value); }
        public Quaternion rotation { get => p is null ? lr : p.rotation * lr; set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 lossyScale => p is null ? ls : Vector3.Scale(p.lossyScale, ls);
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => kids.Count;
        public Transform GetChild(int i) => kids[i];
        public void SetParent(Transform np, bool stays = true)
        {
            if (ReferenceEquals(np, p)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale, s = np?.lossyScale ?? Vector3.one;
            Quaternion wr = rotation;
            p?.kids.Remove(this);
            (p = np)?.kids.Add(this);
            if (stays)
            {
                position = wp;
                rotation = wr;
                ls = new Vector3(s.x == 0 ? ls.x : ws.x / s.x, s.y == 0 ? ls.y : ws.y / s.y, s.z == 0 ? ls.z : ws.z / s.z);
            }
            Engine.ActiveChanged(gameObject, was);
        }
        public void LookAt(Transform t) => LookAt(t.position);
        public void LookAt(Vector3 w) { if (w != position) rotation = Quaternion.LookRotation(w - position); }
        public Vector3 TransformPoint(Vector3 v) => position + rotation * Vector3.Scale(lossyScale, v);
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (v - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }
        internal override void Fresh() { kids = new List<Transform>(); p = null; }
        internal void Take(Transform o)
        {
            lp = o.lp; lr = o.lr; ls = o.ls; p = o.p; kids = o.kids;
            if (p is not null) p.kids[p.kids.IndexOf(o)] = this;
            foreach (var k in kids) k.p = this;
            o.dead = true;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// anchorMin, anchorMax and pivot start at (0, 0) here, unlike Unity, where a new
        /// RectTransform has them at (0.5, 0.5).
        /// </summary>
        public Vector2 anchorMin, anchorMax, pivot, sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Writes the value straight into the local position, ignoring anchors and pivot, unlike
        /// Unity, where it is measured from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { set => localPosition = new Vector3(value.x, value.y, lp.z); }
        /// <summary>
        /// Built from sizeDelta and pivot alone, so stretched anchors add nothing, unlike Unity,
        /// which adds the parent's span between the anchors.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
