// Stand-in for the iTween asset: MoveTo and ScaleFrom as plain linear tweens. A tween ends after
// its time (unscaled with ignoretimescale) at its end value, then sends its oncomplete message
// to its oncompletetarget. A new tween of the same kind on an object stops the old one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    bool scale, local, unscaled, stopped;
    Vector3 from, to;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.scale == scale) { old.stopped = true; Destroy(old); }
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.scale = scale;
        t.local = args["islocal"] is true;
        t.unscaled = args["ignoretimescale"] is true;
        t.time = Convert.ToSingle(args["time"] ?? 1f);
        Vector3 now = t.Current();
        Vector3 given = new Vector3(Value(args, "x", now.x), Value(args, "y", now.y), Value(args, "z", now.z));
        t.from = scale ? given : now;
        t.to = scale ? now : given;
        t.Apply(t.from);
    }

    static float Value(Hashtable args, string key, float otherwise) { return args[key] == null ? otherwise : Convert.ToSingle(args[key]); }

    Vector3 Current() { return scale ? transform.localScale : local ? transform.localPosition : transform.position; }

    void Apply(Vector3 v)
    {
        if (scale) transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }

    void Update()
    {
        if (stopped) return;
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        float k = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        Apply(Vector3.Lerp(from, to, k));
        if (k < 1) return;
        stopped = true;
        Destroy(this);
        if (args["oncomplete"] is string message) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message);
    }
}
