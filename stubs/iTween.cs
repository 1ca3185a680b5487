// Stand-in for the iTween tween library, written from the game's calls: each tween is a component on
// its object that moves, turns or scales it in the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutSine, easeInOutSine, easeInOutBack }
    public enum LoopType { none, pingPong }

    string kind;
    bool local;
    Vector3 from, to;
    float time = 1, delay, elapsed;
    /// <summary>
    /// An unset easeType stays linear here, while iTween defaults to easeOutExpo.
    /// </summary>
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true); }
    /// <summary>Swells by the given amounts and comes back to the size it had.</summary>
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "punch", false); }

    static void Launch(GameObject target, Hashtable args, string kind, bool backFrom)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easeType")) tween.ease = (EaseType)args["easeType"];
        if (args.ContainsKey("loopType")) tween.loop = (LoopType)args["loopType"];
        Vector3 now = tween.value;
        Vector3 goal = args.ContainsKey("scale") ? (Vector3)args["scale"] : kind == "punch" ? new Vector3(0, 0, 0) : now;
        if (args.ContainsKey("x")) goal.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) goal.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) goal.z = Convert.ToSingle(args["z"]);
        if (kind == "punch") goal = now + goal;
        tween.from = backFrom ? goal : now;
        tween.to = backFrom ? now : goal;
        if (backFrom) tween.value = goal;
    }

    Vector3 value
    {
        get
        {
            if (kind == "move") return local ? transform.localPosition : transform.position;
            if (kind == "rotate") return local ? transform.localEulerAngles : transform.eulerAngles;
            return transform.localScale;
        }
        set
        {
            if (kind == "move" && local) transform.localPosition = value;
            else if (kind == "move") transform.position = value;
            else if (kind == "rotate" && local) transform.localEulerAngles = value;
            else if (kind == "rotate") transform.eulerAngles = value;
            else transform.localScale = value;
        }
    }

    void Update()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        elapsed += Time.deltaTime;
        float p = Math.Min(elapsed / time, 1);
        if (kind == "punch")
        {
            // A punch here is one sine swell that ends on the start value, reaching the full
            // amount at p = 0.5; iTween's punch shakes back and forth and dies away instead.
            value = from + (to - from) * (float)Math.Sin(Math.PI * p);
            if (p >= 1) value = from;
        }
        else
        {
            value = p >= 1 ? to : from + (to - from) * Ease(p);
        }
        if (p < 1) return;
        if (loop == LoopType.pingPong)
        {
            Vector3 back = from;
            from = to;
            to = back;
            elapsed = 0;
        }
        else
        {
            Destroy(this);
        }
    }

    float Ease(float p)
    {
        switch (ease)
        {
            case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
            case EaseType.easeInOutSine: return (float)(1 - Math.Cos(p * Math.PI)) / 2;
            case EaseType.easeInOutBack:
                double s = 1.70158 * 1.525, q = p * 2;
                return (float)(q < 1 ? q * q * ((s + 1) * q - s) / 2 : ((q - 2) * (q - 2) * ((s + 1) * (q - 2) + s) + 2) / 2);
            default: return p;
        }
    }
}
