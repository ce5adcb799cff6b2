// Stand-in for the Unity engine: built-in components and assets (Camera, Animator, physics, renderers, audio, sprites).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main =>
            Engine.objects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>()?.enabled == true)?.GetComponent<Camera>();
    }

    public struct AnimatorStateInfo { public int fullPathHash; }

    public class Animator : Behaviour
    {
        Dictionary<string, float> f = new Dictionary<string, float>();
        Dictionary<string, bool> b = new Dictionary<string, bool>();
        string state = "Base Layer.Idle";
        public float speed = 1f;
        public static int StringToHash(string s) { int h = 0; foreach (char c in s) h = h * 31 + c; return h; }
        public void SetFloat(string n, float v) => f[n] = v;
        public float GetFloat(string n) => f.TryGetValue(n, out var v) ? v : 0f;
        public void SetBool(string n, bool v) => b[n] = v;
        public bool GetBool(string n) => b.TryGetValue(n, out var v) && v;
        /// <summary>
        /// Stored as a bool that stays true; Unity clears a trigger when a transition consumes it.
        /// </summary>
        public void SetTrigger(string n) => b[n] = true;
        public bool IsInTransition(int layer) => false;
        /// <summary>
        /// Always reports Base Layer.Idle because no controller runs here, whereas Unity's Animator
        /// moves through its controller's states.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { fullPathHash = StringToHash(state) };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;
        internal void Tick()
        {
            // Moves the object itself, 4 units a second forward per unit of Speed and 120 degrees
            // a second per unit of Direction; Unity would take any motion from the animation
            // clips.
            float dt = Time.deltaTime * speed, v = GetFloat("Speed") * 4f * dt, yaw = GetFloat("Direction") * 120f * dt;
            var t = transform;
            if (v != 0) t.position += t.forward * v;
            if (yaw != 0) t.rotation = Quaternion.Euler(0, yaw, 0) * t.rotation;
        }
        internal override void Fresh()
        {
            f = new Dictionary<string, float>(f);
            b = new Dictionary<string, bool>(b);
        }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;
        public override Bounds bounds
        {
            get
            {
                var t = transform;
                var h = Vector3.Scale(size, t.lossyScale) * 0.5f;
                Vector3 a = t.rotation * new Vector3(h.x, 0, 0), b = t.rotation * new Vector3(0, h.y, 0), c = t.rotation * new Vector3(0, 0, h.z);
                return new Bounds(t.TransformPoint(center), 2 * new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x),
                    Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z)));
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Material() { }
        public Material(Material m) { name = m.name; color = m.color; }
    }

    public class Renderer : Component
    {
        Material m;
        bool own;
        public Material material
        {
            get { if (!own) { m = m is null ? new Material() : new Material(m); own = true; } return m; }
            set { m = value; own = true; }
        }
        internal override void Fresh() => own = false;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        Vector2 pv;
        internal Sprite() : this(new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100) { }
        Sprite(Rect r, Vector2 p, float ppu) { rect = r; pv = p; pixelsPerUnit = ppu; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite(rect, pivot, pixelsPerUnit);
        public Bounds bounds => new Bounds(new Vector3((0.5f - pv.x) * rect.width, (0.5f - pv.y) * rect.height, 0) / pixelsPerUnit, new Vector3(rect.width, rect.height, 0) / pixelsPerUnit);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying follows only Play, Stop and Pause, and PlayOneShot plays nothing; in Unity a
        /// non-looping clip stops by itself.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
    }
}
