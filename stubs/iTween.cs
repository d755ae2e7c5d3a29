// Stand-in for the iTween tween library, which can't be had here, written from this game's calls
// alone. A running tween is an iTween component on its object that removes itself when it ends;
// every ease is a plain linear interpolation.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInOutBack, easeOutBack }

    Action<float> apply;
    float delay, time, elapsed;

    /// <summary>Key, value pairs into a table.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    static Vector3 Get(Hashtable args, Vector3 fallback) => new Vector3(Get(args, "x", fallback.x), Get(args, "y", fallback.y), Get(args, "z", fallback.z));

    static void Launch(GameObject target, Hashtable args, Action<float> apply)
    {
        var tween = target.AddComponent<iTween>();
        tween.time = Get(args, "time", 1);
        tween.delay = Get(args, "delay", 0);
        tween.apply = apply;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
        apply(t);
        if (t >= 1) Destroy(this);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position, to = Get(args, from);
        Launch(target, args, t => target.transform.position = Vector3.Lerp(from, to, t));
    }

    /// <summary>Jumps to the given place and moves back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.position, from = Get(args, to);
        target.transform.position = from;
        Launch(target, args, t => target.transform.position = Vector3.Lerp(from, to, t));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.eulerAngles, to = Get(args, from);
        Launch(target, args, t => target.transform.eulerAngles = new Vector3(Turn(from.x, to.x, t), Turn(from.y, to.y, t), Turn(from.z, to.z, t)));
    }

    /// <summary>The shorter way round from one angle to the other.</summary>
    static float Turn(float from, float to, float t) => from + ((to - from + 540) % 360 - 180) * t;

    /// <summary>Starts at the given scale and grows back to its own after the delay.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.localScale, from = Get(args, to);
        target.transform.localScale = from;
        Launch(target, args, t => target.transform.localScale = Vector3.Lerp(from, to, t));
    }

    /// <summary>The scale swings out by the given amount and comes back to where it was.</summary>
    public static void PunchScale(GameObject target, Hashtable args)
    {
        Vector3 rest = target.transform.localScale, amount = Get(args, Vector3.zero);
        Launch(target, args, t => target.transform.localScale = rest + amount * (t < 1 ? (float)Math.Sin(Math.PI * t) : 0));
    }

    /// <summary>Each frame sends the current value to the named method on the target object.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        float from = Get(args, "from", 0), to = Get(args, "to", 1);
        var receiver = (GameObject)args["onupdatetarget"];
        string method = (string)args["onupdate"];
        Launch(target, args, t => receiver.SendMessage(method, from + (to - from) * t));
    }
}
