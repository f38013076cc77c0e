// Stand-in for DOTween (DG.Tweening), which no registry here serves: linear tweens of the values
// that the scripts animate, stepped each frame by the Unity stand-in's Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
    }

    public enum LoopType
    {
        Yoyo,
        Incremental,
    }

    public delegate void TweenCallback();

    /// <summary>
    /// Moves a value from what it is at the tween's first frame to the end value, in scaled time
    /// unless SetUpdate(true) asks for real time.
    /// </summary>
    public class Tween
    {
        internal static List<Tween> all = new List<Tween>();
        Func<Vector3> get;
        Action<Vector3> set;
        Vector3 from, to;
        float duration, elapsed;
        int loops = 1;
        LoopType loopType;
        bool realTime, started;
        TweenCallback onComplete;

        internal Tween(Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            this.get = get;
            this.set = set;
            this.to = to;
            this.duration = duration;
            all.Add(this);
        }

        /// <summary>
        /// The ease is ignored in this stub, so every tween is linear, whereas DOTween applies the
        /// chosen curve and uses an eased, not linear, one by default.
        /// </summary>
        public Tween SetEase(Ease ease) => this;

        /// <summary>
        /// -1 loops forever.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            realTime = isIndependentUpdate;
            return this;
        }

        internal static void StepAll(float deltaTime, float realDeltaTime)
        {
            foreach (Tween tween in all.ToList())
            {
                tween.Step(tween.realTime ? realDeltaTime : deltaTime);
            }
        }

        void Step(float deltaTime)
        {
            if (!started)
            {
                from = get();
                started = true;
            }
            elapsed += deltaTime;
            set(from + (to - from) * Math.Min(elapsed / duration, 1));
            if (elapsed < duration)
            {
                return;
            }
            if (--loops == 0)
            {
                all.Remove(this);
                onComplete?.Invoke();
                return;
            }
            elapsed -= duration;
            Vector3 change = to - from;
            (from, to) = loopType == LoopType.Yoyo ? (to, from) : (to, to + change);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration) =>
            new Tween(() => new Vector3(target.localPosition.x, 0, 0),
                v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z),
                new Vector3(endValue, 0, 0), duration);

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) =>
            new Tween(() => new Vector3(target.localPosition.y, 0, 0),
                v => target.localPosition = new Vector3(target.localPosition.x, v.x, target.localPosition.z),
                new Vector3(endValue, 0, 0), duration);

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new Tween(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration) =>
            new Tween(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);

        public static Tween DOFade(this Image target, float endValue, float duration) =>
            Fade(() => target.color, c => target.color = c, endValue, duration);

        public static Tween DOFade(this Material target, float endValue, float duration) =>
            Fade(() => target.color, c => target.color = c, endValue, duration);

        static Tween Fade(Func<Color> get, Action<Color> set, float endValue, float duration) =>
            new Tween(() => new Vector3(get().a, 0, 0), v => set(new Color(get().r, get().g, get().b, v.x)),
                new Vector3(endValue, 0, 0), duration);
    }
}
