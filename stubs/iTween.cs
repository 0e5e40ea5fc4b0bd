// Stand-in for the iTween tweening plug-in: each call adds one tween component to the object. It
// waits out "delay", runs over "time" in scaled time with the "easetype" easing, then sends
// "oncomplete" (with "oncompleteparams") to "oncompletetarget", or to its own object, and removes
// itself. Disabled it waits; destroyed it stops.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeInBack, easeOutQuart, easeOutSine }

    enum Kind { MoveTo, MoveBy, ScaleTo, FadeTo, RotateBy }

    Kind kind;
    Hashtable args;
    float elapsed;
    bool running, finished;
    Vector3 from, to;
    Vector3[] path;
    List<(Action<float> set, float from)> fades;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd count silently drops the last key here, while iTween logs an error for it and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.MoveTo, args);
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, Kind.MoveBy, args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.ScaleTo, args);
    public static void FadeTo(GameObject target, Hashtable args) => Launch(target, Kind.FadeTo, args);
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, Kind.RotateBy, args);

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
    }

    float Number(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    void Update()
    {
        if (finished) return;
        elapsed += Time.deltaTime;
        float delay = Number("delay", 0), time = Number("time", 1);
        if (elapsed < delay) return;
        if (!running)
        {
            running = true;
            Begin();
        }
        float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
        Apply(Ease(t));
        if (t < 1) return;
        finished = true;
        Destroy(this);
        if (args["oncomplete"] is string message)
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message, args["oncompleteparams"]);
    }

    void Begin()
    {
        from = kind == Kind.ScaleTo ? transform.localScale : kind == Kind.RotateBy ? transform.localEulerAngles : transform.position;
        if (kind == Kind.MoveTo && args.ContainsKey("path"))
        {
            Vector3[] nodes = args["path"] as Vector3[] ?? new Vector3[0];
            path = new[] { from }.Concat(nodes).ToArray();
        }
        else if (kind == Kind.MoveTo) to = (Vector3)args["position"];
        else if (kind == Kind.MoveBy) to = from + new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
        else if (kind == Kind.ScaleTo) to = (Vector3)args["scale"];
        else if (kind == Kind.RotateBy) to = from + (Vector3)args["amount"] * 360;
        else
        {
            // Every GUITexture, GUIText and renderer colour of the object and its children.
            fades = new List<(Action<float>, float)>();
            foreach (GUITexture g in GetComponentsInChildren<GUITexture>())
                fades.Add((a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), g.color.a));
            foreach (GUIText g in GetComponentsInChildren<GUIText>())
                fades.Add((a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), g.color.a));
            foreach (Renderer r in GetComponentsInChildren<Renderer>())
                fades.Add((a => r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, a), r.material.color.a));
        }
    }

    void Apply(float e)
    {
        if (path != null) transform.position = PointOnPath(Mathf.Clamp01(e));
        else if (kind == Kind.ScaleTo) transform.localScale = Vector3.LerpUnclamped(from, to, e);
        else if (kind == Kind.RotateBy) transform.localEulerAngles = Vector3.LerpUnclamped(from, to, e);
        else if (kind == Kind.FadeTo) foreach ((Action<float> set, float start) in fades) set(start + (Number("a", 0) - start) * e);
        else transform.position = Vector3.LerpUnclamped(from, to, e);
    }

    // The point at share t of the path's length; with "orienttopath" the object faces along it.
    Vector3 PointOnPath(float t)
    {
        float length = 0;
        // The path is walked as straight segments between its points, where iTween curves through
        // them.
        for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
        float left = t * length;
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (left > segment && i < path.Length - 1)
            {
                left -= segment;
                continue;
            }
            if (args["orienttopath"] is bool orient && orient && segment > 0)
                transform.rotation = Quaternion.LookRotation(path[i] - path[i - 1]);
            return segment > 0 ? Vector3.Lerp(path[i - 1], path[i], left / segment) : path[i];
        }
        return path[path.Length - 1];
    }

    float Ease(float t)
    {
        const float s = 1.70158f;
        // With no easetype the motion is linear here, while iTween's default ease is easeOutExpo,
        // which this enum lacks.
        EaseType ease = args["easetype"] is EaseType e ? e : EaseType.linear;
        if (ease == EaseType.easeOutBack) return (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
        if (ease == EaseType.easeInBack) return t * t * ((s + 1) * t - s);
        if (ease == EaseType.easeOutQuart) return 1 - (t - 1) * (t - 1) * (t - 1) * (t - 1);
        if (ease == EaseType.easeOutSine) return (float)Math.Sin(t * Math.PI / 2);
        return t;
    }
}
