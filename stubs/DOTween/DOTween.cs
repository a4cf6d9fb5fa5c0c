// Stand-in for DOTween: the tweens the game uses, advanced each frame by scaled time (Time.deltaTime)
// from a hidden runner object. A tween reads its start value when it starts (after its delay), sets the
// exact end value at the end and then calls onComplete once. A tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
        OutBounce,
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal float elapsed;
        internal bool started;
        internal bool killed;
        internal Action begin;         // reads the start value
        internal Action<float> apply;  // sets the value for eased progress 0..1 (1 = exact end value)

        // Returns true when the tween is over (completed or its target is gone).
        internal bool Advance(float dt)
        {
            if (target == null)
            {
                return true;
            }
            elapsed += dt;
            if (elapsed < delay)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                begin();
            }
            float t = duration > 0 ? (elapsed - delay) / duration : 1;
            if (t < 1)
            {
                apply(Evaluate(ease, t));
                return false;
            }
            Complete();
            return true;
        }

        internal void Complete()
        {
            if (!started)
            {
                started = true;
                begin();
            }
            apply(1);
            killed = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2 / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t * (2 - t);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
    }

    // The hidden object whose Update advances every live tween.
    internal class DOTweenRunner : MonoBehaviour
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner instance;

        internal static T Add<T>(T tween, UnityEngine.Object target, float duration, Action begin, Action<float> apply) where T : Tween
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenRunner>();
            }
            tween.target = target;
            tween.duration = duration;
            tween.begin = begin;
            tween.apply = apply;
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(Component target, bool complete)
        {
            int count = 0;
            foreach (var tween in tweens.ToArray())
            {
                if (tween.killed || tween.target == null)
                {
                    continue;
                }
                var t = tween.target;
                // Besides tweens on the component itself, this stub also kills tweens whose target
                // is its Transform or GameObject, unlike DOTween, which matches only tweens whose
                // target or id is the object DOKill was called on.
                if (t == target || t == target.transform || t == target.gameObject)
                {
                    count++;
                    if (complete)
                    {
                        tween.Complete();
                    }
                    tween.killed = true;
                }
            }
            return count;
        }

        void Update()
        {
            // Tweens added during this loop (e.g. by an onComplete) start advancing next frame.
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
            {
                var tween = tweens[i];
                if (!tween.killed && tween.Advance(Time.deltaTime))
                {
                    tween.killed = true;
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        static float Snap(float f, bool snapping)
        {
            return snapping ? Mathf.Round(f) : f;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.position,
                t => target.position = Snap(start + (endValue - start) * t, snapping));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0;
            return DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.position.y,
                t =>
                {
                    var p = target.position;
                    p.y = Snap(start + (endValue - start) * t, snapping);
                    target.position = p;
                });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0;
            return DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.localPosition.x,
                t =>
                {
                    var p = target.localPosition;
                    p.x = Snap(start + (endValue - start) * t, snapping);
                    target.localPosition = p;
                });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0;
            return DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.localPosition.y,
                t =>
                {
                    var p = target.localPosition;
                    p.y = Snap(start + (endValue - start) * t, snapping);
                    target.localPosition = p;
                });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.localScale.y,
                t =>
                {
                    var s = target.localScale;
                    s.y = start + (endValue - start) * t;
                    target.localScale = s;
                });
        }

        // Moves to endValue in a straight line, plus numJumps parabolic hops of height jumpPower.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            int jumps = Math.Max(1, numJumps);
            return DOTweenRunner.Add(new Sequence(), target, duration,
                () => start = target.position,
                t =>
                {
                    float hop = t * jumps % 1;
                    var p = start + (endValue - start) * t;
                    p.y += jumpPower * 4 * hop * (1 - hop);
                    target.position = Snap(p, snapping);
                });
        }

        // vibrato random offsets per second in x and y, shrinking to nothing (fadeOut) over the duration;
        // ends at the start position.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            Vector2 dir = Vector2.zero;
            int shakes = Math.Max(1, (int)(vibrato * duration));
            int last = -1;
            var tween = DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.position,
                t =>
                {
                    if (t >= 1)
                    {
                        target.position = start;
                        return;
                    }
                    int k = (int)(t * shakes);
                    if (k != last)
                    {
                        last = k;
                        // The randomness argument is ignored here: each shake takes a fresh random
                        // direction in x and y, whereas DOTween uses randomness as the angle by
                        // which the direction may change between shakes.
                        dir = UnityEngine.Random.insideUnitCircle;
                    }
                    Vector3 offset = dir * strength * (fadeOut ? 1 - t : 1);
                    target.position = Snap(start + offset, snapping);
                });
            tween.ease = Ease.Linear;
            return tween;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenRunner.Kill(target, complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float start = 0;
            return DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.color.a,
                t =>
                {
                    var c = target.color;
                    c.a = start + (endValue - start) * t;
                    target.color = c;
                });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float start = 0;
            endValue = Mathf.Clamp01(endValue);
            return DOTweenRunner.Add(new Tweener(), target, duration,
                () => start = target.fillAmount,
                t => target.fillAmount = start + (endValue - start) * t);
        }
    }
}
