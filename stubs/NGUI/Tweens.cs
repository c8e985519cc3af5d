// Stands in for NGUI, the UI library the game used: its tweens (as customised by the game: ignoreStop, IgnoreZ).
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Moves a value of its own GameObject from "from" to "to" over duration seconds, one step each frame.
/// When done it turns itself off and sends callWhenFinished to eventReceiver.
/// While the game's Pause.isStop is set it stands still, unless ignoreStop.
/// </summary>
public abstract class UITweener : MonoBehaviour {
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method = Method.Linear;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public bool ignoreStop = false;
    public GameObject eventReceiver;
    public string callWhenFinished;
    private float mFactor;
    private bool mForward = true;

    private static FieldInfo mStopField;
    private static bool mStopLooked;

    /// <summary>
    /// The game's static Pause.isStop, found once by name (the stand-ins cannot see the game's code).
    /// </summary>
    static bool IsStopped() {
        if (!mStopLooked) {
            mStopLooked = true;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
                Type t = asm.GetType("Pause");
                FieldInfo f = t == null ? null : t.GetField("isStop", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (f != null && f.FieldType == typeof(bool)) {
                    mStopField = f;
                    break;
                }
            }
        }
        return mStopField != null && (bool)mStopField.GetValue(null);
    }

    /// <summary>
    /// Gets (or adds) the tween of type T on go and starts it again from the beginning, forward,
    /// with no receiver; from/to and the other settings stay as they were.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mForward = true;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    public void Play() {
        Play(true);
    }

    public void PlayReverse() {
        Play(false);
    }

    void Play(bool forward) {
        mForward = forward;
        enabled = true;
    }

    void Update() {
        if (!ignoreStop && IsStopped()) return;
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float step = duration > 0f ? delta / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        Sample(mFactor);
        if (mFactor == (mForward ? 1f : 0f)) {
            // Off before the message, so that a receiver may start this tween again.
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
                eventReceiver.SendMessage(callWhenFinished);
            }
        }
    }

    void Sample(float factor) {
        float f = factor;
        switch (method) {
            case Method.EaseIn: f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - factor)); break;
            case Method.EaseOut: f = Mathf.Sin(0.5f * Mathf.PI * factor); break;
            case Method.EaseInOut: f = factor - Mathf.Sin(2f * Mathf.PI * factor) / (2f * Mathf.PI); break;
        }
        OnUpdate(f);
    }

    /// <summary>
    /// Sets the target to the value at f (0 = from, 1 = to).
    /// </summary>
    protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener {
    public Vector3 from;
    public Vector3 to;
    /// <summary>
    /// Tween x and y only; z stays as it is.
    /// </summary>
    public bool IgnoreZ = false;

    public static TweenPosition Begin(GameObject go, float duration) {
        return Begin<TweenPosition>(go, duration);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.transform.localPosition;
        comp.to = pos;
        return comp;
    }

    protected override void OnUpdate(float f) {
        Vector3 pos = Vector3.Lerp(from, to, f);
        if (IgnoreZ) pos.z = transform.localPosition.z;
        transform.localPosition = pos;
    }
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public static TweenScale Begin(GameObject go, float duration) {
        return Begin<TweenScale>(go, duration);
    }

    protected override void OnUpdate(float f) {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

/// <summary>
/// Tweens the Euler angles, so a turn from 350 to 370 goes the short way through 360.
/// </summary>
public class TweenRotation : UITweener {
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
    }
}

/// <summary>
/// Tweens the alpha of the widget on its GameObject.
/// </summary>
public class TweenAlpha : UITweener {
    public float from = 1f;
    public float to = 1f;

    public static TweenAlpha Begin(GameObject go, float duration) {
        return Begin<TweenAlpha>(go, duration);
    }

    protected override void OnUpdate(float f) {
        float a = Mathf.Lerp(from, to, f);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = a;
    }
}
