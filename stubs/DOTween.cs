// Replaces DOTween (DG.Tweening), which no registry serves: own code with only the members that
// Basics and Sequences call. Tweens advance in the engine's frames on scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum LogBehaviour { ErrorsOnly }

/// <summary>
/// LoopType has only Yoyo here, so SetLoops always turns on yoyo. DOTween also has Restart and
/// Incremental.
/// </summary>
public enum LoopType { Yoyo }

public static class DOTween
{
    public static bool recycleAllByDefault, useSafeMode;
    public static LogBehaviour logBehaviour;
    static TweenRunner runner;

    /// <summary>
    /// The three settings are only stored and nothing here reads them, whereas DOTween applies them
    /// to its tweens.
    /// </summary>
    public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
    {
        DOTween.recycleAllByDefault = recycleAllByDefault;
        DOTween.useSafeMode = useSafeMode;
        DOTween.logBehaviour = logBehaviour;
        Playing();
    }

    // The tweens that play by themselves, updated by an object in the current scene.
    internal static List<Tween> Playing() =>
        (runner ? runner : runner = new GameObject("[DOTween]").AddComponent<TweenRunner>()).tweens;

    public static Sequence Sequence() => new Sequence();

    public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
        new Tween(duration, relative =>
        {
            Vector3 from = target.position, to = relative ? from + endValue : endValue;
            return f => target.position = from + (to - from) * f;
        });

    public static Tween DOMoveX(this Transform target, float endValue, float duration) =>
        Float(endValue, duration, () => target.position.x, x => target.position.x = x);

    public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
        Float(endValue, duration, () => target.position.y, y => target.position.y = y);

    public static Tween DOScaleY(this Transform target, float endValue, float duration) =>
        Float(endValue, duration, () => target.localScale.y, y => target.localScale.y = y);

    public static Tween DORotate(this Transform target, Vector3 endValue, float duration) =>
        new Tween(duration, relative =>
        {
            Quaternion from = target.rotation, to = Quaternion.Euler(endValue.x, endValue.y, endValue.z);
            if (relative) to = from * to;
            return f => target.rotation = Quaternion.Lerp(from, to, f);
        });

    static Tween Float(float endValue, float duration, Func<float> get, Action<float> set) =>
        new Tween(duration, relative =>
        {
            float from = get(), to = relative ? from + endValue : endValue;
            return f => set(from + (to - from) * f);
        });
}

class TweenRunner : MonoBehaviour
{
    internal readonly List<Tween> tweens = new();

    void Update()
    {
        foreach (var t in tweens.ToArray())
            if (t.Step(Time.deltaTime)) tweens.Remove(t);
    }
}

public class Tween
{
    internal float duration;
    float elapsed;
    internal int loops = 1;
    internal bool yoyo, relative;
    // Reads the start value when the tween starts and gives what sets it at a fraction of the way.
    readonly Func<bool, Action<float>> start;
    internal Action<float> apply;

    internal Tween(float duration, Func<bool, Action<float>> start)
    {
        this.duration = duration;
        this.start = start;
        DOTween.Playing().Add(this);
    }

    public Tween SetRelative()
    {
        relative = true;
        return this;
    }

    public float Duration() => duration;

    internal virtual void Goto(float time) =>
        (apply ??= start(relative))(duration > 0 ? Math.Clamp(time / duration, 0, 1) : 1);

    // Advances by dt, every second loop backwards when yoyo; true once complete.
    internal bool Step(float dt)
    {
        elapsed += dt;
        int loop = duration > 0 ? Math.Min((int)(elapsed / duration), loops - 1) : loops - 1;
        float time = Math.Min(elapsed - loop * duration, duration);
        Goto(yoyo && loop % 2 == 1 ? duration - time : time);
        return elapsed >= duration * loops;
    }
}

public class Sequence : Tween
{
    readonly List<(float at, Tween tween)> parts = new();
    float last;

    internal Sequence() : base(0, null) { }

    public Sequence Append(Tween t) => Insert(duration, t);
    public Sequence Join(Tween t) => Insert(last, t);

    public Sequence Insert(float atPosition, Tween t)
    {
        DOTween.Playing().Remove(t);
        parts.Add((atPosition, t));
        last = atPosition;
        duration = Math.Max(duration, atPosition + t.duration);
        return this;
    }

    public Sequence SetLoops(int loops, LoopType loopType)
    {
        this.loops = loops;
        yoyo = loopType == LoopType.Yoyo;
        return this;
    }

    internal override void Goto(float time)
    {
        foreach (var (at, tween) in parts)
            if (time >= at || tween.apply != null) tween.Goto(time - at);
    }
}
