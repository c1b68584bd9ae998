// Replacement of the LeanTween tween library, written from its callers in this project.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class LTDescr
{
    internal GameObject gameObject;
    internal bool hasObject;
    internal float delay;
    internal float time;
    internal float passed;
    internal bool started;
    internal bool cancelled;
    internal Action begin;
    internal Action<float> apply;
    internal Action onComplete;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    // Returns true once the tween has reached its end.
    internal bool Advance(float deltaTime)
    {
        if (delay > 0)
        {
            delay -= deltaTime;
            if (delay > 0)
            {
                return false;
            }

            deltaTime = -delay;
            delay = 0;
        }

        if (!started)
        {
            started = true;
            begin?.Invoke();
        }

        passed += deltaTime;
        var t = time > 0 ? passed / time : 1;
        apply?.Invoke(t >= 1 ? 1 : t);
        return t >= 1;
    }
}

public static class LeanTween
{
    private class Updater : MonoBehaviour
    {
        private void Update()
        {
            Tick(Time.deltaTime);
        }
    }

    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static Updater updater;

    public static LTDescr alphaCanvas(CanvasGroup canvas, float to, float time)
    {
        var from = 0f;
        var d = Create(canvas.gameObject, time);
        d.begin = () => from = canvas.alpha;
        d.apply = t => canvas.alpha = t >= 1 ? to : from + (to - from) * t;
        return Add(d);
    }

    public static LTDescr move(GameObject gameObject, Transform target, float time)
    {
        var from = Vector3.zero;
        var to = Vector3.zero;
        var d = Create(gameObject, time);
        d.begin = () =>
        {
            from = gameObject.transform.position;
            to = target.position;
        };
        d.apply = t => gameObject.transform.position = t >= 1 ? to : Vector3.Lerp(from, to, t);
        return Add(d);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var from = Vector3.zero;
        var d = Create(gameObject, time);
        d.begin = () => from = gameObject.transform.localPosition;
        d.apply = t => gameObject.transform.localPosition = t >= 1 ? to : Vector3.Lerp(from, to, t);
        return Add(d);
    }

    public static LTDescr delayedCall(float time, Action callback)
    {
        var d = Create(null, time);
        d.onComplete = callback;
        return Add(d);
    }

    public static LTDescr delayedCall(GameObject gameObject, float time, Action callback)
    {
        var d = Create(gameObject, time);
        d.onComplete = callback;
        return Add(d);
    }

    public static void cancel(GameObject gameObject, bool callOnComplete)
    {
        DropIfUpdaterGone();

        var matched = tweens.FindAll(d => d.hasObject && ReferenceEquals(d.gameObject, gameObject));
        foreach (var d in matched)
        {
            Remove(d);
        }

        if (callOnComplete)
        {
            foreach (var d in matched)
            {
                d.onComplete?.Invoke();
            }
        }
    }

    public static void cancelAll()
    {
        foreach (var d in tweens)
        {
            d.cancelled = true;
        }

        tweens.Clear();
    }

    private static LTDescr Create(GameObject gameObject, float time)
    {
        return new LTDescr { gameObject = gameObject, hasObject = gameObject != null, time = time };
    }

    private static LTDescr Add(LTDescr d)
    {
        DropIfUpdaterGone();

        if (updater == null)
        {
            var go = new GameObject("LeanTween");
            Object.DontDestroyOnLoad(go);
            updater = go.AddComponent<Updater>();
        }

        tweens.Add(d);
        return d;
    }

    // Engine.Reset destroys the updater with every other object: its tweens go with it.
    private static void DropIfUpdaterGone()
    {
        if (updater == null)
        {
            cancelAll();
        }
    }

    private static void Remove(LTDescr d)
    {
        d.cancelled = true;
        tweens.Remove(d);
    }

    private static void Tick(float deltaTime)
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.cancelled)
            {
                continue;
            }

            if (d.hasObject && d.gameObject == null)
            {
                Remove(d);
                continue;
            }

            if (d.Advance(deltaTime))
            {
                Remove(d);
                d.onComplete?.Invoke();
            }
        }
    }
}
