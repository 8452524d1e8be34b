// Stand-in for DOTween (not the real library): the settings, control and shortcut extension methods.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// On a Sequence the ease is stored but never used, as its timeline plays linearly here;
        /// DOTween eases a whole Sequence.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : System.Math.Max(1, loops); return t; }
        /// <summary>
        /// On a Sequence every loop plays as Restart here, Yoyo included, whereas DOTween plays the
        /// Yoyo loops of a Sequence backwards.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.duration, t, null);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.lastStart, t, null);
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence PrependInterval(this Sequence s, float interval) => s.Prepend(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.duration, null, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s.Add(atPosition, null, callback);
    }

    // Null-safe, as callers kill tweens they may never have made.
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.KillNow(complete);
        public static bool IsActive(this Tween t) => t != null && t.active;
    }

    // Each shortcut records the transform as its target (for DOKill); single-axis moves tween only that axis.
    public static class ShortcutExtensions
    {
        static Tweener V(Transform t, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => DOTween.Make(t, getter, setter, endValue, duration, DOTween.LerpV, DOTween.AddV);

        static Tweener F(Transform t, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => DOTween.Make(t, getter, setter, endValue, duration, DOTween.LerpF, DOTween.AddF);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => V(t, () => t.localScale, v => t.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration)
            => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
            => V(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
            => F(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
            => F(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
            => F(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
