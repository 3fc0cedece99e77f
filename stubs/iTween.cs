// Stand-in for the iTween tween library: MoveTo, ScaleTo and RotateTo take an object's local or
// world value from where it is to the target over "time" seconds after "delay", in scaled time or,
// with "ignoreTimeScale", in real time. A tween of one kind, when it starts, replaces the running
// one of that kind on the same object. Every ease type runs linear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear }

    class Tween
    {
        public GameObject target;
        public string kind;
        public Hashtable args;
        public float time, delay, elapsed;
        public bool local, unscaled, begun;
        public Vector3 from, to;
    }

    static readonly List<Tween> tweens = new List<Tween>();

    static iTween()
    {
        Engine.resets.Add(tweens.Clear);
        Engine.tickers.Add(Tick);
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

    /// <summary>Halts the running tweens of the given kind ("move", "scale", "rotate") on the object.</summary>
    public static void Stop(GameObject target, string type)
    {
        tweens.RemoveAll(t => t.target == target && t.kind == type.ToLowerInvariant());
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var tween = new Tween
        {
            target = target,
            kind = kind,
            args = args,
            time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f,
            delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f,
            local = args.ContainsKey("islocal") && (bool)args["islocal"],
            unscaled = args.ContainsKey("ignoreTimeScale") && (bool)args["ignoreTimeScale"],
        };
        tweens.Add(tween);
        if (tween.delay <= 0) Replace(tween);
    }

    /// <summary>Stops the tweens of the same kind on the same object that were started before this one.</summary>
    static void Replace(Tween t)
    {
        foreach (Tween other in tweens.Take(tweens.IndexOf(t)).Where(o => o.target == t.target && o.kind == t.kind).ToList()) tweens.Remove(other);
    }

    static Vector3 Read(Tween t)
    {
        Transform tr = t.target.transform;
        switch (t.kind)
        {
            case "move": return t.local ? tr.localPosition : tr.position;
            case "scale": return tr.localScale;
            default: return t.local ? tr.localRotation.eulerAngles : tr.rotation.eulerAngles;
        }
    }

    static void Write(Tween t, Vector3 value)
    {
        Transform tr = t.target.transform;
        switch (t.kind)
        {
            case "move": if (t.local) tr.localPosition = value; else tr.position = value; break;
            case "scale": tr.localScale = value; break;
            default: if (t.local) tr.localRotation = Quaternion.Euler(value); else tr.rotation = Quaternion.Euler(value); break;
        }
    }

    static void Begin(Tween t)
    {
        Replace(t);
        t.begun = true;
        t.from = Read(t);
        Hashtable a = t.args;
        if (t.kind == "move")
        {
            t.to = a.ContainsKey("position") ? (Vector3)a["position"] : t.from;
            if (a.ContainsKey("x")) t.to.x = Convert.ToSingle(a["x"]);
        }
        else
        {
            t.to = (Vector3)a[t.kind == "scale" ? "scale" : "rotation"];
        }
        if (t.kind == "rotate")
        {
            // Each angle turns the short way round, as iTween does.
            t.to = new Vector3(Near(t.from.x, t.to.x), Near(t.from.y, t.to.y), Near(t.from.z, t.to.z));
        }
    }

    static float Near(float from, float to)
    {
        float d = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + d;
    }

    static void Tick(float scaled, float unscaled)
    {
        foreach (Tween t in tweens.ToList())
        {
            if (t.target == null) { tweens.Remove(t); continue; }
            if (!t.target.activeInHierarchy) continue;
            float dt = t.unscaled ? unscaled : scaled;
            if (!tweens.Contains(t)) continue;
            if (t.delay > 0) { t.delay -= dt; if (t.delay > 0) continue; dt = -t.delay; }
            if (!t.begun) Begin(t);
            t.elapsed += dt;
            float f = t.time <= 0 ? 1f : Mathf.Clamp01(t.elapsed / t.time);
            Write(t, f >= 1 ? t.to : Vector3.Lerp(t.from, t.to, f));
            if (f >= 1) tweens.Remove(t);
        }
    }
}
