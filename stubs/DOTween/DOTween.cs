// Stand-in for DOTween (DG.Tweening): tweens interpolate for real over game time (scaled), driven by
// a kept GameObject; a sequence plays what is appended to it in order, and once it has started it takes
// no more (a tween refused plays on its own); onComplete runs at the end; Kill stops a tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<T>(T value);

    public class Tween
    {
        public TweenCallback onComplete;
        internal bool autoKill = true, complete;
        internal virtual bool Advance(float dt) { return true; }
        public void Kill() { DOTween.running.Remove(this); }
    }

    public class Tweener : Tween
    {
        internal float duration, elapsed;
        internal System.Action<float> apply;
        internal override bool Advance(float dt)
        {
            elapsed += dt;
            // Values move linearly with elapsed time here; DOTween's own tweens use OutQuad easing
            // unless another ease is set.
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            apply(t);
            if (t < 1f) return false;
            complete = true;
            if (onComplete != null) onComplete();
            return true;
        }
    }

    public class Sequence : Tween
    {
        readonly Queue<Tween> queue = new Queue<Tween>();
        bool started;
        public Sequence Append(Tween t)
        {
            if (started) { Debug.LogWarning("DOTween: a started Sequence takes no more tweens"); return this; }
            DOTween.running.Remove(t);
            queue.Enqueue(t);
            if (!DOTween.running.Contains(this)) DOTween.running.Add(this);
            return this;
        }
        /// <summary>
        /// autoKill is stored but never read here, so a finished sequence is always removed,
        /// whereas in DOTween SetAutoKill(false) keeps a completed tween alive to be played again.
        /// </summary>
        public Sequence SetAutoKill(bool value) { autoKill = value; return this; }
        internal override bool Advance(float dt)
        {
            started = true;
            while (queue.Count > 0)
            {
                if (!queue.Peek().Advance(dt)) return false;
                queue.Dequeue();
                dt = 0f;
            }
            if (onComplete != null) onComplete();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        static DOTweenDriver driver;

        internal static T Play<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenDriver>();
                running.Clear();
            }
            running.Add(t);
            return t;
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Play(new Tweener { duration = duration, apply = t => setter(startValue + (endValue - startValue) * t) });
        }

        public static Sequence Sequence() { return Play(new Sequence()); }

        internal static void Update(float dt)
        {
            foreach (Tween t in running.ToArray())
                if (running.Contains(t) && t.Advance(dt)) running.Remove(t);
        }
    }

    internal class DOTweenDriver : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return DOTween.Play(new Tweener { duration = duration, apply = t => { if (target) target.position = Vector3.LerpUnclamped(start, endValue, t); } });
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.Play(new Tweener { duration = duration, apply = t => { if (target) target.localScale = Vector3.LerpUnclamped(start, endValue, t); } });
        }
    }
}
