// Stand-in for DOTween (DG.Tweening.Tween, Tweener, Sequence), written from this project's callers (DoTweenCtrl and its callers).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool isActive = true;
        internal bool isComplete;
        internal bool isSequenced;
        internal bool hasStarted;
        internal float elapsed;
        internal float sequenceStart;

        internal Tween()
        {
            DOTween.Add(this);
        }

        internal float FullDuration
        {
            get { return delay + duration; }
        }

        internal abstract void Startup();

        internal abstract void ApplyAt(float position);

        internal bool IsTargetDestroyed()
        {
            UnityEngine.Object obj = target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }

        internal float EasedFraction(float position)
        {
            return EaseFunctions.Evaluate(ease, duration > 0 ? position / duration : 1);
        }

        // moves the tween to a time counted from its own start (delay included) and fires OnComplete when it falls due
        internal void Goto(float time)
        {
            float t = time - delay;
            if (t < 0 || isComplete)
            {
                return;
            }
            if (!hasStarted)
            {
                hasStarted = true;
                Startup();
            }
            bool end = t >= duration;
            ApplyAt(end ? duration : t);
            if (end)
            {
                isComplete = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        // one frame of a tween that is not inside a sequence
        internal void Update(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed);
            if (isComplete)
            {
                Kill();
            }
        }

        internal void Kill()
        {
            if (!isActive)
            {
                return;
            }
            isActive = false;
            DOTween.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;

        // lerp(start, end, f): f is the eased fraction
        internal ValueTweener(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void ApplyAt(float position)
        {
            // A destroyed target only skips the write here; the tween keeps running and still
            // fires OnComplete. DOTween's safe mode kills such a tween instead.
            if (IsTargetDestroyed())
            {
                return;
            }
            setter(lerp(startValue, endValue, EasedFraction(position)));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            t.isSequenced = true;
            t.sequenceStart = duration;
            tweens.Add(t);
            duration += t.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Startup()
        {
        }

        // the tweens reached, in order
        internal override void ApplyAt(float position)
        {
            position = EasedFraction(position) * duration;
            for (int i = 0; i < tweens.Count; i++)
            {
                if (tweens[i].sequenceStart <= position)
                {
                    tweens[i].Goto(position - tweens[i].sequenceStart);
                }
            }
        }
    }
}
