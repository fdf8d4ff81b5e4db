// Stand-in for LeanTween, the Unity tween library (no registry serves it), written from the game's
// calls. A tween runs in game time, starts from the value its object has when it starts, follows
// its ease, ends exactly on its target (at once for a time of 0) and then calls its completion
// once; cancel stops tweens without completing them; a tween whose object is gone ends quietly.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only the eases the game uses are listed here; LeanTween's own enum has many more, such as linear
/// and easeOutQuad.
/// </summary>
public enum LeanTweenType
{
    easeInSine,
    easeOutSine,
    easeInOutSine,
    easeInBack,
    easeOutBack,
    easeOutElastic,
    easeOutCubic,
    easeOutBounce,
    easeInExpo
}

/// <summary>
/// Only setEase and setOnComplete are offered here, while LeanTween's LTDescr has many other
/// setters, such as setDelay and setLoopPingPong.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal Action<float> apply;
    internal float start, time;
    internal LeanTweenType? ease;
    internal Action onComplete;
    internal bool done;

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

/// <summary>As in Unity, the tweens are run each frame by a LeanTween script on an object of its own.</summary>
public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween runner;

    public static LTDescr moveX(GameObject go, float to, float time) => Move(go, 0, to, time, false);
    public static LTDescr moveY(GameObject go, float to, float time) => Move(go, 1, to, time, false);
    public static LTDescr moveLocalX(GameObject go, float to, float time) => Move(go, 0, to, time, true);
    public static LTDescr moveLocalY(GameObject go, float to, float time) => Move(go, 1, to, time, true);

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.localScale;
        return Add(go, time, k => go.transform.localScale = new Vector3(Lerp(from.x, to.x, k), Lerp(from.y, to.y, k), Lerp(from.z, to.z, k)));
    }

    public static LTDescr scaleX(GameObject go, float to, float time)
    {
        float from = go.transform.localScale.x;
        return Add(go, time, k => go.transform.localScale = new Vector3(Lerp(from, to, k), go.transform.localScale.y, go.transform.localScale.z));
    }

    public static LTDescr scaleY(GameObject go, float to, float time)
    {
        float from = go.transform.localScale.y;
        return Add(go, time, k => go.transform.localScale = new Vector3(go.transform.localScale.x, Lerp(from, to, k), go.transform.localScale.z));
    }

    /// <summary>Turns the short way round, as LeanTween does.</summary>
    public static LTDescr rotateZ(GameObject go, float to, float time)
    {
        float from = go.transform.eulerAngles.z;
        float target = from + ((((to - from) % 360f) + 540f) % 360f - 180f);
        return Add(go, time, k => go.transform.eulerAngles = new Vector3(0f, 0f, Lerp(from, target, k)));
    }

    public static LTDescr alpha(RectTransform rect, float to, float time)
    {
        Image image = rect.GetComponent<Image>();
        float from = image.color.a;
        return Add(rect.gameObject, time, k => image.color = new Color(image.color.r, image.color.g, image.color.b, Lerp(from, to, k)));
    }

    public static LTDescr textAlpha(RectTransform rect, float to, float time)
    {
        Text text = rect.GetComponent<Text>();
        float from = text.color.a;
        return Add(rect.gameObject, time, k => text.color = new Color(text.color.r, text.color.g, text.color.b, Lerp(from, to, k)));
    }

    public static LTDescr color(RectTransform rect, Color to, float time)
    {
        Image image = rect.GetComponent<Image>();
        Color from = image.color;
        return Add(rect.gameObject, time, k => image.color = new Color(Lerp(from.r, to.r, k), Lerp(from.g, to.g, k), Lerp(from.b, to.b, k), Lerp(from.a, to.a, k)));
    }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(go, time, k => callOnUpdate(Lerp(from, to, k)));
    }

    public static void cancel(GameObject go)
    {
        foreach (LTDescr tween in tweens.FindAll(t => ReferenceEquals(t.target, go)))
        {
            tween.done = true;
            tweens.Remove(tween);
        }
    }

    public static void cancelAll()
    {
        tweens.ForEach(t => t.done = true);
        tweens.Clear();
    }

    private static LTDescr Move(GameObject go, int axis, float to, float time, bool local)
    {
        float from = Axis(local ? go.transform.localPosition : go.transform.position, axis);
        return Add(go, time, k =>
        {
            Vector3 at = local ? go.transform.localPosition : go.transform.position;
            if (axis == 0) at.x = Lerp(from, to, k); else at.y = Lerp(from, to, k);
            if (local) go.transform.localPosition = at; else go.transform.position = at;
        });
    }

    private static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : v.y;

    private static float Lerp(float from, float to, float k) => k == 1f ? to : from + (to - from) * k;

    private static LTDescr Add(GameObject go, float time, Action<float> apply)
    {
        if (runner == null)
        {
            runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { target = go, apply = apply, start = Time.time, time = time };
        tweens.Add(tween);
        if (time <= 0f)
        {
            apply(1f);
        }
        return tween;
    }

    private void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.done)
            {
                continue;
            }
            if (tween.target == null)
            {
                tween.done = true;
                tweens.Remove(tween);
            }
            else if (Time.time >= tween.start + tween.time)
            {
                tween.done = true;
                tweens.Remove(tween);
                tween.apply(1f);
                tween.onComplete?.Invoke();
            }
            else
            {
                tween.apply(Ease(tween.ease, (Time.time - tween.start) / tween.time));
            }
        }
    }

    private static float Ease(LeanTweenType? ease, float t)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
            case LeanTweenType.easeInBack: return t * t * ((back + 1f) * t - back);
            case LeanTweenType.easeOutBack: return 1f + (t - 1f) * (t - 1f) * ((back + 1f) * (t - 1f) + back);
            case LeanTweenType.easeOutElastic: return t <= 0f ? 0f : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
            case LeanTweenType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
            default: return t;
        }
    }

    private static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
        if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
        return n * (t -= 2.625f / d) * t + 0.984375f;
    }
}
