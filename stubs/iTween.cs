// Stand-in for iTween (tweening plugin): Hash and ScaleTo, run as a component stepped by the engine's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutElastic }
    Vector3 from, to;
    float time, t;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        foreach (var old in target.GetComponents<iTween>()) Destroy(old);
        var s = target.transform.localScale;
        var tw = target.AddComponent<iTween>();
        tw.from = s;
        tw.to = new Vector3(F(args, "x", s.x), F(args, "y", s.y), F(args, "z", s.z));
        tw.time = F(args, "time", 1f);
        // Without an EaseType enum value, a name string included, the ease is linear, whereas
        // iTween falls back to easeOutExpo and also accepts names.
        tw.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
    }

    static float F(Hashtable h, string k, float d) => h.ContainsKey(k) ? Convert.ToSingle(h[k]) : d;

    void Update()
    {
        t += Time.deltaTime;
        float p = time <= 0 ? 1 : Mathf.Clamp01(t / time);
        float e = ease == EaseType.linear || p >= 1 ? p : Mathf.Pow(2, -10 * p) * Mathf.Sin((p - 0.075f) * (2 * Mathf.PI) / 0.3f) + 1;
        transform.localScale = p >= 1 ? to : from + (to - from) * e;
        if (p >= 1) Destroy(this);
    }
}
