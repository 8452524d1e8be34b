// Stand-in for DOTween (not the real library): a small tween engine driven by UnityEngine.EngineLoop.Tick.
// Every live tween that is not inside a sequence is advanced once a frame by Time.deltaTime
// (Time.unscaledDeltaTime after SetUpdate(true)); a finished tween is killed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only four eases exist here, where real DOTween offers dozens (Sine, Cubic, Elastic and
    /// more); Evaluate gives OutQuad for any ease it does not name.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, OutBack }
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// Only Normal exists here; real DOTween also has Late, Fixed and Manual updates, while every
    /// tween here runs from EngineLoop.Tick.
    /// </summary>
    public enum UpdateType { Normal }
    public enum LogBehaviour { ErrorsOnly }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static UpdateType defaultUpdateType = UpdateType.Normal;
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        sealed class Settings : IDOTweenInit
        {
            /// <summary>
            /// Only grows the one shared list's room to the sum of both counts; real DOTween sizes
            /// its separate tweener and sequence pools.
            /// </summary>
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
            {
                tweens.Capacity = Math.Max(tweens.Capacity, tweenersCapacity + sequencesCapacity);
                return this;
            }
        }

        // Recycling, safe mode and logging have no meaning here; Init only hooks the frame loop.
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            Hook();
            return new Settings();
        }

        static void Hook()
        {
            if (hooked)
                return;
            hooked = true;
            EngineLoop.Tick += Update;
        }

        internal static void Add(Tween t)
        {
            Hook();
            tweens.Add(t);
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !t.playing || t.parent != null)
                    continue;
                t.Goto(t.elapsed + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
                if (t.completed)
                    t.KillNow(false);
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(null, getter, setter, endValue, duration, LerpF, AddF);

        // Kills the live tweens whose target or id is the given object; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
            => targetOrId == null ? 0 : Each(t => t.target == targetOrId || targetOrId.Equals(t.id), t => t.KillNow(complete));

        public static int KillAll(bool complete = false) => Each(t => true, t => t.KillNow(complete));
        public static int PauseAll() => Each(t => t.playing, t => t.playing = false);
        public static int PlayAll() => Each(t => !t.playing, t => t.playing = true);

        static int Each(Func<Tween, bool> match, Action<Tween> action)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.parent == null && match(t))
                {
                    action(t);
                    count++;
                }
            }
            return count;
        }

        // A tweener on any value type: the start is read when the tween starts; f is the eased position
        // (0 start, 1 end; beyond for OutBack overshoot).
        internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var tween = new Tweener { target = target, duration = duration };
            T from = default, to = endValue;
            tween.startup = () =>
            {
                from = getter();
                to = tween.isRelative ? add(from, endValue) : endValue;
            };
            tween.apply = f => setter(lerp(from, to, f));
            return tween;
        }

        internal static float LerpF(float a, float b, float f) => a + (b - a) * f;
        internal static float AddF(float a, float b) => a + b;
        internal static Vector3 LerpV(Vector3 a, Vector3 b, float f)
            => new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
        internal static Vector3 AddV(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        internal static float Evaluate(Ease ease, float t)
        {
            float u = 1 - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutBack: return 1 - u * u * (2.70158f * u - 1.70158f);
                default: return 1 - u * u;
            }
        }
    }
}
