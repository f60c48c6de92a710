// Stand-in for the iTween plug-in: Hash and MoveTo only. It is not the real plug-in.
// MoveTo puts a small iTween component on the target that moves it linearly in LateUpdate
// (easetype is accepted and ignored); a newer MoveTo on the same object replaces the older one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    // Moves the given x/y/z of the world position there over "time" seconds (default 1) after "delay" (default 0).
    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
            return;
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
            tween = target.AddComponent<iTween>();
        tween.hasX = args.ContainsKey("x");
        tween.hasY = args.ContainsKey("y");
        tween.hasZ = args.ContainsKey("z");
        tween.to = new Vector3(
            tween.hasX ? Convert.ToSingle(args["x"]) : 0f,
            tween.hasY ? Convert.ToSingle(args["y"]) : 0f,
            tween.hasZ ? Convert.ToSingle(args["z"]) : 0f);
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.elapsed = 0f;
        tween.started = false;
        tween.moving = true;
    }

    private bool moving, started, hasX, hasY, hasZ;
    private float duration, delay, elapsed;
    private Vector3 from, to;

    private void LateUpdate()
    {
        if (!moving)
            return;
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!started)
        {
            started = true;
            from = transform.position;
        }
        float t = duration > 0f ? (elapsed - delay) / duration : 1f;
        if (t >= 1f)
        {
            t = 1f;
            moving = false;
        }
        Vector3 p = transform.position;
        if (hasX) p.x = t >= 1f ? to.x : from.x + (to.x - from.x) * t;
        if (hasY) p.y = t >= 1f ? to.y : from.y + (to.y - from.y) * t;
        if (hasZ) p.z = t >= 1f ? to.z : from.z + (to.z - from.z) * t;
        transform.position = p;
    }
}
