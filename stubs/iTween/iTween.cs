// Stand-in of the iTween tweening plug-in: MoveTo, FadeTo and FadeFrom with linear easing, each
// calling its oncomplete method when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    Action<float> apply;
    float duration, delay, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.duration = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        return tween;
    }

    /// <summary>Moves to a Vector3 or a Transform's position, by time or speed, turning to face the way over looktime.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        Transform t = target.transform;
        Vector3 from = Vector3.zero, to = Vector3.zero;
        Quaternion turnFrom = Quaternion.identity, turnTo = Quaternion.identity;
        float looktime = Number(args, "looktime", 0);
        tween.apply = progress =>
        {
            if (progress == 0)
            {
                from = t.position;
                to = args["position"] is Transform ? ((Transform)args["position"]).position : (Vector3)args["position"];
                if (args.Contains("speed")) tween.duration = Vector3.Distance(from, to) / Number(args, "speed", 1);
                turnFrom = t.rotation;
                turnTo = Quaternion.LookRotation(to - from);
                return;
            }
            t.position = Vector3.Lerp(from, to, progress);
            if (looktime > 0) t.rotation = Quaternion.Slerp(turnFrom, turnTo, tween.elapsed / looktime);
        };
    }

    /// <summary>Fades the alpha of the object's renderer material to the given alpha.</summary>
    public static void FadeTo(GameObject target, Hashtable args) { Fade(target, args, false); }

    /// <summary>Fades the alpha of the object's renderer material from the given alpha to its current one.</summary>
    public static void FadeFrom(GameObject target, Hashtable args) { Fade(target, args, true); }

    static void Fade(GameObject target, Hashtable args, bool reverse)
    {
        iTween tween = Launch(target, args);
        Material material = target.GetComponent<Renderer>().material;
        float alpha = Number(args, "alpha", 0), current = material.color.a;
        float from = reverse ? alpha : current, to = reverse ? current : alpha;
        tween.apply = progress =>
        {
            Color c = material.color;
            c.a = from + (to - from) * progress;
            material.color = c;
        };
    }

    void Update()
    {
        if (apply == null) return;
        if (delay > 0) { delay -= Time.deltaTime; return; }
        if (elapsed == 0) apply(0);
        elapsed += Time.deltaTime;
        float progress = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        apply(progress);
        if (progress < 1) return;
        enabled = false;
        apply = null;
        GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        if (args.Contains("oncomplete"))
            target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
    }
}
