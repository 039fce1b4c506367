// Stand-in for DOTween (DG.Tweening): tweens change their value over the frames they last, driven by the host's frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.Headless;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        private readonly DOGetter<T1> _getter;
        private readonly DOSetter<T1> _setter;
        private readonly Func<T1, T2, float, T1> _lerp;
        private readonly T2 _end;
        private T1 _start;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 end, float duration, Func<T1, T2, float, T1> lerp)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            _lerp = lerp;
            this.duration = duration;
        }

        protected override void Startup()
        {
            _start = _getter();
        }

        protected override void Apply(float factor)
        {
            _setter(_lerp(_start, _end, factor));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
    }

    public struct FloatOptions : IPlugOptions
    {
    }

    public struct VectorOptions : IPlugOptions
    {
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InExpo,
        OutExpo,
        InOutExpo
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        public object target;
        public TweenCallback onComplete;

        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;
        internal bool playing = true;
        private bool _started;
        private bool _complete;
        private float _elapsed;

        protected Tween()
        {
            DOTween.Add(this);
        }

        protected abstract void Startup();

        protected abstract void Apply(float factor);

        internal void Update(float deltaTime)
        {
            if (!active || !playing || _complete)
            {
                return;
            }
            if (target is UnityEngine.Object unityTarget && unityTarget == null)
            {
                Kill();
                return;
            }
            _elapsed += deltaTime;
            Goto(_elapsed);
        }

        private void Goto(float position)
        {
            if (!_started)
            {
                _started = true;
                Startup();
            }
            int loop = duration > 0f ? (int)(position / duration) : loops < 0 ? 0 : loops;
            bool ended = loops >= 0 && loop >= loops;
            float inLoop = ended ? duration : position - loop * duration;
            int currentLoop = ended ? loops - 1 : loop;
            float factor = duration > 0f ? inLoop / duration : 1f;
            if (loopType == LoopType.Yoyo && currentLoop % 2 == 1)
            {
                factor = 1f - factor;
            }
            Apply(Evaluate(ease, factor));
            if (ended && active)
            {
                _complete = true;
                onComplete?.Invoke();
                Kill();
            }
        }

        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            if (active)
            {
                active = false;
                DOTween.Remove(this);
            }
        }

        public void Complete()
        {
            if (active && !_complete && loops >= 0)
            {
                Goto(duration * loops);
            }
        }

        public void Pause()
        {
            playing = false;
        }

        public bool IsPlaying()
        {
            return active && playing && !_complete;
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class DOTween
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static bool _hooked;

        internal static void Add(Tween tween)
        {
            if (!_hooked)
            {
                _hooked = true;
                HeadlessPlayer.BeforeLateUpdate += Update;
            }
            Tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            Tweens.Remove(tween);
        }

        private static void Update(float deltaTime)
        {
            foreach (var tween in Tweens.ToArray())
            {
                tween.Update(deltaTime);
            }
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
        }

        public static TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, VectorOptions> To(DOGetter<UnityEngine.Vector2> getter, DOSetter<UnityEngine.Vector2> setter, UnityEngine.Vector2 endValue, float duration)
        {
            return new TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, VectorOptions>(getter, setter, endValue, duration,
                (a, b, f) => new UnityEngine.Vector2(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f));
        }

        public static TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, VectorOptions> To(DOGetter<UnityEngine.Vector3> getter, DOSetter<UnityEngine.Vector3> setter, UnityEngine.Vector3 endValue, float duration)
        {
            return new TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, VectorOptions>(getter, setter, endValue, duration,
                (a, b, f) => new UnityEngine.Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f));
        }

        public static TweenerCore<UnityEngine.Vector4, UnityEngine.Vector4, VectorOptions> To(DOGetter<UnityEngine.Vector4> getter, DOSetter<UnityEngine.Vector4> setter, UnityEngine.Vector4 endValue, float duration)
        {
            return new TweenerCore<UnityEngine.Vector4, UnityEngine.Vector4, VectorOptions>(getter, setter, endValue, duration,
                (a, b, f) => new UnityEngine.Vector4(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f, a.w + (b.w - a.w) * f));
        }

        public static int Kill(object target, bool complete = false)
        {
            int killed = 0;
            foreach (var tween in Tweens.ToArray())
            {
                if (Equals(tween.target, target))
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            tween.loops = loops == 0 ? 1 : loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T SetTarget<T>(this T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
