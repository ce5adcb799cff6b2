// Stand-in for the Unity engine: Behaviour, MonoBehaviour, coroutines and yield instructions.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour b) { if (value) Engine.Wake(b); else Engine.Sleep(b, false); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        public Coroutine StartCoroutine(IEnumerator e) => Engine.Run(this, e);
        public void StopCoroutine(IEnumerator e) => Engine.Stop(this, c => c.e == e);
        public void InvokeRepeating(string m, float t, float rate) => Engine.invokes.Add(new Engine.Inv { b = this, m = m, at = Time.t + t, rate = rate });
        public void CancelInvoke(string m = null) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.b, this) && (m == null || i.m == m) && (i.off = true));
        public static void print(object m) => Debug.Log(m);
        internal override void Fresh() => awoken = started = live = false;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour b;
        internal IEnumerator e;
        internal object y;
        internal int f;
        internal double at;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float s;
        public WaitForSeconds(float seconds) { s = seconds; }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Only isDone is provided, set when the scene load finishes; Unity's AsyncOperation also
        /// has progress, allowSceneActivation and a completed event.
        /// </summary>
        public bool isDone { get; private set; }
        internal void Done() { isDone = true; }
    }
}
