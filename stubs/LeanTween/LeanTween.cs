// Stand-in for LeanTween (tweening): scale tweens run linearly over game time, updated by a runner object named "LeanTween".
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack, easeShake }

public class LTDescr
{
    internal GameObject go;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal int legs = 1;

    public LTDescr setFrom(Vector3 from)
    {
        this.from = from;
        return this;
    }

    /// <summary>
    /// The ease type is ignored in this stub, so tweens always run linearly; LeanTween itself
    /// applies the chosen easing curve.
    /// </summary>
    public LTDescr setEase(LeanTweenType ease) => this;

    public LTDescr setLoopPingPong(int loops)
    {
        legs = 2 * loops;
        return this;
    }

    // Returns true when done.
    internal bool Step()
    {
        if (go == null)
            return true;
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / time, legs);
        int leg = Math.Min((int)t, legs - 1);
        float f = leg % 2 == 0 ? t - leg : 1f - (t - leg);
        go.transform.localScale = Vector3.Lerp(from, to, f);
        return t >= legs;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        if (runner == null)
            runner = new GameObject("LeanTween").AddComponent<LeanTween>();
        var descr = new LTDescr { go = go, from = go.transform.localScale, to = to, time = time };
        runner.tweens.Add(descr);
        return descr;
    }

    public static void cancel(GameObject go)
    {
        if (runner != null)
            runner.tweens.RemoveAll(d => d.go == go);
    }

    void Update() => tweens.RemoveAll(d => d.Step());
}
