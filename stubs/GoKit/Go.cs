// Stand-in for the GoKit tween library (Go): not the library, a plain replacement so the game's scripts run here.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub has only these six ease types; GoKit's GoEaseType lists many more.
/// </summary>
public enum GoEaseType { Linear, BackIn, BackOut, ExpoIn, ExpoInOut, BounceOut }

public enum GoLoopType { RestartFromBeginning, PingPong }

/// <summary>
/// This stub has only two update types; GoKit also offers LateUpdate and FixedUpdate.
/// </summary>
public enum GoUpdateType { Update, TimeScaleIndependentUpdate }

public class GoTweenConfig {
    /// <summary>
    /// Only these four properties can be tweened in this stub; GoKit's config also covers
    /// rotations, material colours and more.
    /// </summary>
    internal enum Prop { Position, LocalPosition, Scale, LocalEulerAngles }
    internal readonly List<(Prop prop, Vector3 value, bool relative)> props = new List<(Prop, Vector3, bool)>();
    internal float delay;
    internal int iterations = 1;
    internal GoLoopType loopType;
    internal GoEaseType easeType;
    internal GoUpdateType updateType;
    internal Action<GoTween> onCompleteHandler;

    public GoTweenConfig position(Vector3 end, bool isRelative = false) { props.Add((Prop.Position, end, isRelative)); return this; }
    public GoTweenConfig localPosition(Vector3 end, bool isRelative = false) { props.Add((Prop.LocalPosition, end, isRelative)); return this; }
    public GoTweenConfig scale(Vector3 end, bool isRelative = false) { props.Add((Prop.Scale, end, isRelative)); return this; }
    public GoTweenConfig localEulerAngles(Vector3 end, bool isRelative = false) { props.Add((Prop.LocalEulerAngles, end, isRelative)); return this; }
    public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
    public GoTweenConfig setIterations(int count, GoLoopType type) { iterations = count; loopType = type; return this; }
    public GoTweenConfig setEaseType(GoEaseType type) { easeType = type; return this; }
    public GoTweenConfig setUpdateType(GoUpdateType type) { updateType = type; return this; }
    public GoTweenConfig onComplete(Action<GoTween> handler) { onCompleteHandler = handler; return this; }
}

public class GoTween {
    internal readonly Transform target;
    readonly float duration;
    readonly GoTweenConfig config;
    Vector3[] from, to;
    float elapsed;
    internal bool done;
    internal GoUpdateType UpdateType { get { return config.updateType; } }

    internal GoTween(Transform target, float duration, GoTweenConfig config) {
        this.target = target;
        this.duration = duration;
        this.config = config;
        elapsed = -Math.Max(0f, config.delay);
    }

    // Advances the tween; returns false once it has ended.
    internal bool Step(float dt) {
        if (done) return false;
        if (target == null) { done = true; return false; }
        elapsed += dt;
        if (elapsed < 0) return true;
        if (from == null) {
            from = new Vector3[config.props.Count];
            to = new Vector3[config.props.Count];
            for (int i = 0; i < from.Length; i++) {
                var p = config.props[i];
                from[i] = Get(p.prop);
                to[i] = p.relative ? from[i] + p.value : p.value;
            }
        }
        int iterations = config.iterations;
        // Here any iteration count of zero or less repeats without end, as -1 does in GoKit,
        // unless the duration is zero or less.
        bool finished = iterations > 0 && elapsed >= duration * iterations;
        int iteration;
        float t;
        if (finished || duration <= 0) {
            iteration = Math.Max(iterations, 1) - 1;
            t = 1;
            finished = true;
        } else {
            iteration = (int)(elapsed / duration);
            t = (elapsed - iteration * duration) / duration;
        }
        if (config.loopType == GoLoopType.PingPong && iteration % 2 == 1) t = 1 - t;
        float e = (t == 0 || t == 1) ? t : Ease(config.easeType, t);
        for (int i = 0; i < from.Length; i++) Set(config.props[i].prop, from[i] + (to[i] - from[i]) * e);
        if (finished) {
            done = true;
            if (config.onCompleteHandler != null) config.onCompleteHandler(this);
        }
        return !done;
    }

    Vector3 Get(GoTweenConfig.Prop p) {
        switch (p) {
            case GoTweenConfig.Prop.Position: return target.position;
            case GoTweenConfig.Prop.LocalPosition: return target.localPosition;
            case GoTweenConfig.Prop.Scale: return target.localScale;
            default: return target.localEulerAngles;
        }
    }

    void Set(GoTweenConfig.Prop p, Vector3 v) {
        switch (p) {
            case GoTweenConfig.Prop.Position: target.position = v; break;
            case GoTweenConfig.Prop.LocalPosition: target.localPosition = v; break;
            case GoTweenConfig.Prop.Scale: target.localScale = v; break;
            default: target.localEulerAngles = v; break;
        }
    }

    static float Ease(GoEaseType type, float t) {
        const float s = 1.70158f;
        switch (type) {
            case GoEaseType.BackIn: return t * t * ((s + 1) * t - s);
            case GoEaseType.BackOut: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case GoEaseType.ExpoIn: return (float)Math.Pow(2, 10 * (t - 1));
            case GoEaseType.ExpoInOut:
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
            case GoEaseType.BounceOut:
                const float n = 7.5625f, d = 2.75f;
                if (t < 1 / d) return n * t * t;
                if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
                if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
                t -= 2.625f / d; return n * t * t + 0.984375f;
            default: return t;
        }
    }
}

public static class Go {
    static readonly List<GoTween> tweens = new List<GoTween>();

    static Go() {
        // In this stub, tweens advance after each EngineHost update, not from the component GoKit
        // runs them on.
        EngineHost.AfterUpdate += Advance;
        EngineHost.Resetting += tweens.Clear;
    }

    public static GoTween to(Transform target, float duration, GoTweenConfig config) {
        var tween = new GoTween(target, duration, config);
        tweens.Add(tween);
        return tween;
    }

    public static void killAllTweensWithTarget(object target) {
        foreach (var tween in tweens)
            if (ReferenceEquals(tween.target, target)) tween.done = true;
        tweens.RemoveAll(t => t.done);
    }

    static void Advance() {
        foreach (var tween in tweens.ToArray()) {
            float dt = tween.UpdateType == GoUpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            try { tween.Step(dt); } catch (Exception e) { tween.done = true; Debug.LogException(e); }
        }
        tweens.RemoveAll(t => t.done);
    }
}
