// Stand-in for DOTween (not the real library): tweens and sequences. A tween is put at a time since its
// start (delay included) by Goto; a sequence lays tweens and callbacks on a timeline and drives them itself.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object id;
        public object target;
        public TweenCallback onUpdate, onComplete;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool isRelative, unscaled, started, completed, playing = true, active = true;
        internal Sequence parent;

        internal Tween()
        {
            DOTween.Add(this);
        }

        // Delay and every loop; endless loops last for ever.
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        internal abstract void Startup();
        internal abstract void Render(float time);

        internal void Goto(float time)
        {
            float previous = elapsed;
            if (!active || (started && time == previous))
                return;
            elapsed = time;
            if (time < delay && !started)
                return;
            if (target is UnityEngine.Object obj && !obj)
            {
                KillNow(false);
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            Render(time - delay);
            onUpdate?.Invoke();
            bool done = time >= FullDuration;
            if (done && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
            completed = done;
        }

        internal void KillNow(bool complete)
        {
            if (!active)
                return;
            if (complete && loops >= 0)
                Goto(FullDuration);
            active = false;
        }
    }

    public sealed class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal override void Startup() => startup();

        internal override void Render(float time)
        {
            int loop = 0;
            float f = 1;
            if (time < 0)
                f = 0;
            else if (duration > 0 && (loops < 0 || time < duration * loops))
            {
                loop = (int)(time / duration);
                f = time / duration - loop;
            }
            else
                loop = Math.Max(loops, 1) - 1;
            // Only Yoyo changes a loop here; any other loop type restarts, so DOTween's
            // Incremental, which builds each loop on the last one's end value, plays as Restart.
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                f = 1 - f;
            apply(DOTween.Evaluate(ease, f));
        }
    }

    // The timeline is played linearly (no ease); every loop plays as Restart.
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        internal float lastStart;
        float position = -1;

        internal override void Startup()
        {
        }

        internal Sequence Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                tween.parent = this;
                if (tween.loops < 0)
                    tween.loops = 1;
                lastStart = at;
                duration = Math.Max(duration, at + tween.FullDuration);
            }
            else
                duration = Math.Max(duration, at);
            items.Add((at, tween, callback));
            return this;
        }

        internal Sequence Prepend(float interval)
        {
            for (int i = 0; i < items.Count; i++)
                items[i] = (items[i].at + interval, items[i].tween, items[i].callback);
            lastStart += interval;
            duration += interval;
            return this;
        }

        internal override void Render(float time)
        {
            time = Math.Max(0, Math.Min(time, loops < 0 ? float.PositiveInfinity : duration * loops));
            if (time < position)
            {
                Rewind();
                position = -1;
            }
            if (time == position)
                return;
            if (duration <= 0)
            {
                Segment(-1, 0);
                position = time;
                return;
            }
            int first = position < 0 ? 0 : Loop(position), last = Loop(time);
            for (int loop = first; loop <= last; loop++)
            {
                if (loop > first)
                    Rewind();
                // -1 lets a callback at the very start fire.
                float from = loop > first ? -1 : position < 0 ? -1 : position - loop * duration;
                float to = loop < last ? duration : time - loop * duration;
                Segment(from, to);
            }
            position = time;
        }

        int Loop(float time) => loops < 0 ? (int)(time / duration) : Math.Min((int)(time / duration), loops - 1);

        // Plays the timeline from `from` to `to` (loop time).
        void Segment(float from, float to)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var (at, tween, callback) = items[i];
                if (tween == null)
                {
                    if (at > from && at <= to)
                        callback?.Invoke();
                }
                else if (to >= at)
                    tween.Goto(Math.Min(to - at, tween.FullDuration));
            }
        }

        // Puts the started tweens back at their start, last first, for a new Restart loop.
        void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].tween != null && items[i].tween.started)
                    items[i].tween.Goto(0);
            }
        }
    }
}
