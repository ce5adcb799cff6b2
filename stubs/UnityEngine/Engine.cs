// Stand-in for the Unity engine: the player loop (host's part: scenes, frame step, reset), messages, Instantiate, physics events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine // host's part
    {
        public static readonly List<(string name, Action build)> Scenes = new List<(string name, Action build)>();
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static bool building, inFrame;
        internal static int scene = -1;
        static int pending = -1;
        static AsyncOperation pendingOp;
        internal class Inv { public MonoBehaviour b; public Object o; public string m; public double at; public float rate; public bool off; }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                // Every Frame advances time by exactly timeScale/60 seconds, whereas Unity's
                // deltaTime follows how long each real frame took.
                Time.t += Time.deltaTime = Time.timeScale / 60f;
                var bs = new List<MonoBehaviour>();
                foreach (var g in objects) foreach (var c in g.comps) if (c is MonoBehaviour b) bs.Add(b);
                foreach (var b in bs) if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
                Pass(bs, "Update");
                foreach (var c in routines.ToArray()) if (!c.done && Ready(c)) Step(c);
                foreach (var i in invokes.ToArray())
                {
                    if (i.off || Time.t < i.at - 1e-5) continue;
                    if (i.rate > 0 && !i.b.dead) i.at += i.rate; else { i.off = true; invokes.Remove(i); }
                    if (i.b is null) Destroy(i.o, 0); else if (!i.b.dead) Send(i.b, i.m);
                }
                Pass(bs, "LateUpdate");
                foreach (var g in objects.ToArray())
                    if (g.activeInHierarchy) foreach (var c in g.comps.ToArray()) if (c is Animator a && a.enabled && !a.dead) a.Tick();
                // Contact messages come here, after LateUpdate and animator movement; Unity runs
                // physics and its contact callbacks in the fixed step before Update.
                Physics();
                if (pending >= 0) DoLoad(pending, pendingOp);
            }
            finally { Input.down.Clear(); inFrame = false; }
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.dead = true; foreach (var c in g.comps) c.dead = true; }
            objects.Clear(); routines.Clear(); invokes.Clear(); contacts.Clear(); Errors.Clear();
            building = inFrame = false;
            scene = pending = -1;
            pendingOp = null;
            PlayerPrefs.DeleteAll();
            Input.down.Clear();
            Input.axes.Clear();
            Time.t = Time.deltaTime = Time.frameCount = 0;
            Time.timeScale = 1;
            Random.InitState(12345);
            Application.quit = false;
        }

        public static GameObject Asset(GameObject g)
        {
            bool was = g.activeInHierarchy;
            g.asset = true;
            ActiveChanged(g, was);
            return g;
        }

        static void Pass(List<MonoBehaviour> bs, string m) { foreach (var b in bs) if (b.live && b.started) Send(b, m); }

        internal static bool Send(MonoBehaviour b, string m, object arg = null)
        {
            var t = b.GetType();
            if (!methods.TryGetValue((t, m), out var mi))
            {
                for (var k = t; mi == null && k != typeof(MonoBehaviour); k = k.BaseType)
                    mi = Array.Find(k.GetMethods(All), x => x.Name == m && x.GetParameters().Length <= 1);
                methods[(t, m)] = mi;
            }
            if (mi == null) return false;
            var ps = mi.GetParameters();
            try
            {
                if (ps.Length > 0 && arg is IConvertible && !ps[0].ParameterType.IsInstanceOfType(arg))
                    arg = Convert.ChangeType(arg, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                if (mi.Invoke(b, ps.Length == 0 ? null : new[] { arg }) is IEnumerator e) Run(b, e);
            }
            catch (Exception e) { Err(e is TargetInvocationException ? e.InnerException : e); }
            return true;
        }

        internal static void Err(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        internal static void ActiveChanged(GameObject g, bool was) { if (g.activeInHierarchy != was) Walk(g, !was); }

        static void Walk(GameObject g, bool on)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) { if (on) Wake(b); else Sleep(b, true); }
            foreach (var k in g.transform.kids.ToArray()) if (k.gameObject.self) Walk(k.gameObject, on);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.dead || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                if (building) return;
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.live && b.gameObject.activeInHierarchy) { b.live = true; Send(b, "OnEnable"); }
        }

        internal static void Sleep(MonoBehaviour b, bool stop)
        {
            if (stop) Stop(b, c => true);
            if (b.live) { b.live = false; Send(b, "OnDisable"); }
        }

        internal static void Destroy(Object o, float t)
        {
            if (o == null || o is Transform) return;
            if (t > 0) { invokes.Add(new Inv { o = o, at = Time.t + t }); return; }
            // A zero delay destroys during the call, marking everything dead and sending OnDisable
            // and OnDestroy at once, whereas Unity defers destruction to the end of the frame.
            var all = new List<Component>();
            if (o is GameObject g)
            {
                g.transform.p?.kids.Remove(g.transform);
                g.transform.p = null;
                Tree(g, all);
            }
            else if (o is Component c)
            {
                c.gameObject.comps.Remove(c);
                all.Add(c);
            }
            o.dead = true;
            foreach (var c in all) c.dead = true;
            foreach (var c in all) if (c is MonoBehaviour b) Gone(b);
        }
        static void Gone(MonoBehaviour b) { Sleep(b, true); if (b.awoken) Send(b, "OnDestroy"); }
        static void Tree(GameObject g, List<Component> l)
        {
            g.dead = true;
            objects.Remove(g);
            l.AddRange(g.comps);
            foreach (var k in g.transform.kids) Tree(k.gameObject, l);
        }

        internal static Coroutine Run(MonoBehaviour b, IEnumerator e)
        {
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { b = b, e = e };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try { if (!c.e.MoveNext()) { End(c); return; } }
            catch (Exception x) { Err(x); End(c); return; }
            if (c.done) return;
            var y = c.e.Current;
            c.y = y is IEnumerator n ? Run(c.b, n) : y;
            c.f = Time.frameCount;
            if (y is WaitForSeconds w) c.at = Time.t + w.s;
        }

        static bool Ready(Coroutine c) => Time.frameCount > c.f && c.y switch
        {
            Coroutine n => n.done,
            AsyncOperation o => o.isDone,
            WaitForSeconds _ => Time.t >= c.at - 1e-5,
            _ => true
        };

        static void End(Coroutine c) { c.done = true; routines.Remove(c); }

        internal static void Stop(MonoBehaviour b, Predicate<Coroutine> p)
        {
            foreach (var c in routines.ToArray()) if (ReferenceEquals(c.b, b) && p(c)) End(c);
        }

        internal static void Load(int i, AsyncOperation op)
        {
            // Outside a frame and a scene build, a non-async load switches scenes during the call;
            // Unity's LoadScene always completes on a later frame.
            if (inFrame || building || op != null) { pending = i; pendingOp = op; }
            else DoLoad(i, null);
        }

        static void DoLoad(int i, AsyncOperation op)
        {
            pending = -1;
            pendingOp = null;
            if (i < 0 || i >= Scenes.Count) { Debug.LogError("Scene " + i + " couldn't be loaded"); return; }
            foreach (var g in objects.ToArray()) if (g.transform.p is null && !g.ddol && !g.asset) Destroy(g, 0);
            scene = i;
            building = true;
            try { Scenes[i].build(); }
            finally { building = false; }
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) Wake(b);
            op?.Done();
        }

        internal static T Clone<T>(T o, (Vector3 p, Quaternion r)? at) where T : Object
        {
            if (!(o is GameObject) && !(o is Component)) return (T)o.Copy();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var src = o as GameObject ?? (o as Component).gameObject;
            var g = CloneGo(src, map);
            g.name = src.name + "(Clone)";
            foreach (var v in map.Values)
                if (v is Component c && !(c is Transform))
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(All))
                        {
                            var x = f.GetValue(c);
                            var y = Map(x, map);
                            if (!ReferenceEquals(x, y)) f.SetValue(c, y);
                        }
            if (at != null) { g.transform.position = at.Value.p; g.transform.rotation = at.Value.r; }
            if (g.activeInHierarchy) Walk(g, true);
            return (T)map[o];
        }

        static GameObject CloneGo(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, self = s.self };
            g.comps.Clear();
            map[s] = g;
            foreach (var c in s.comps)
            {
                var k = (Component)c.Copy();
                k.gameObject = g;
                k.Fresh();
                g.comps.Add(k);
                map[c] = k;
                if (k is Transform t) g.transform = t;
            }
            foreach (var kt in s.transform.kids)
            {
                var k = CloneGo(kt.gameObject, map).transform;
                k.p = g.transform;
                g.transform.kids.Add(k);
            }
            return g;
        }

        static object Map(object v, Dictionary<object, object> map)
        {
            object M(object x) => x is Object && map.TryGetValue(x, out var y) ? y : x;
            switch (v)
            {
                case Object: return M(v);
                case Events.UnityEventBase e: return e.Copy(map);
                case Array a when a.Rank == 1:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(M(na.GetValue(i)), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(M(x));
                    return nl;
            }
            return v;
        }

        static bool Valid(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void Physics()
        {
            var cs = new List<Collider>();
            // Only enabled BoxColliders on active objects take part. Overlap is tested on
            // axis-aligned bounds even for rotated boxes, and solid contacts never push bodies
            // apart, unlike Unity's physics.
            foreach (var g in objects) if (g.activeInHierarchy) foreach (var c in g.comps) if (c is BoxCollider b && b.enabled) cs.Add(b);
            var bs = cs.ConvertAll(c => c.bounds);
            var rb = cs.ConvertAll(c => c.GetComponent<Rigidbody>() != null);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (a.gameObject == b.gameObject || !rb[i] && !rb[j] || !bs[i].Intersects(bs[j]) || !Valid(a) || !Valid(b)) continue;
                    var k = (a, b);
                    now.Add(k);
                    bool trig = a.isTrigger || b.isTrigger;
                    if (contacts.TryAdd(k, trig)) Hit(a, b, trig, "Enter");
                    else Hit(a, b, contacts[k], "Stay");
                }
            foreach (var kv in new List<KeyValuePair<(Collider, Collider), bool>>(contacts))
                if (!now.Contains(kv.Key) && contacts.Remove(kv.Key) && Valid(kv.Key.Item1) && Valid(kv.Key.Item2))
                    Hit(kv.Key.Item1, kv.Key.Item2, kv.Value, "Exit");
        }

        static void Hit(Collider a, Collider b, bool trig, string m)
        {
            To(a, b, trig, m);
            if (b) To(b, a, trig, m);
        }

        static void To(Collider a, Collider other, bool trig, string m)
        {
            // Collision messages get a Collision carrying only the other collider, without the
            // contact points, impulse or relative velocity that Unity supplies.
            object arg = trig ? other : new Collision { collider = other };
            if (a.gameObject.activeInHierarchy)
                foreach (var c in a.gameObject.comps.ToArray()) if (c is MonoBehaviour mb && !mb.dead) Send(mb, (trig ? "OnTrigger" : "OnCollision") + m, arg);
        }
    }
}
