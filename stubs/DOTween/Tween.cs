// Stand-in for DOTween (DG.Tweening.Tween, Tweener, Sequence), written from this project's callers (DoTweenCtrl and its callers).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object id;
        public object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onStepComplete;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;
        internal bool isActive = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isSequenced;
        internal bool hasStarted;
        internal int completedLoops;
        internal float elapsed;
        internal float sequenceStart;

        internal Tween()
        {
            DOTween.Add(this);
        }

        // delay plus all loops (an infinite tween counts one loop inside a sequence)
        internal float FullDuration
        {
            get { return delay + duration * (loops < 0 ? 1 : loops); }
        }

        internal abstract void Startup();

        internal abstract void ApplyAt(int loop, float position);

        // back to the start values
        internal virtual void Rewind()
        {
            ApplyAt(0, 0);
        }

        internal bool IsTargetDestroyed()
        {
            UnityEngine.Object obj = target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }

        internal bool IsBackwards(int loop)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1;
        }

        // the eased fraction of one loop, mirrored on the way back of a yoyo
        internal float EasedFraction(int loop, float position)
        {
            float fraction = duration > 0 ? position / duration : 1;
            if (IsBackwards(loop))
            {
                fraction = 1 - fraction;
            }
            return EaseFunctions.Evaluate(ease, fraction);
        }

        // moves the tween to a time counted from its own start (delay included) and fires the callbacks that fall due
        internal void Goto(float time)
        {
            float t = time - delay;
            if (t < 0)
            {
                if (hasStarted)
                {
                    Rewind();
                    completedLoops = 0;
                    isComplete = false;
                }
                return;
            }
            if (!hasStarted)
            {
                hasStarted = true;
                Startup();
                if (onStart != null)
                {
                    onStart();
                }
            }
            int loop;
            float position;
            bool end = false;
            if (loops > 0 && t >= duration * loops)
            {
                loop = loops - 1;
                position = duration;
                end = true;
            }
            else if (duration <= 0)
            {
                loop = 0;
                position = 0;
            }
            else
            {
                loop = (int)(t / duration);
                position = t - loop * duration;
            }
            bool wasComplete = isComplete;
            if (!end)
            {
                isComplete = false;
            }
            if (wasComplete && end)
            {
                return;
            }
            ApplyAt(loop, position);
            if (completedLoops > loop)
            {
                completedLoops = loop;
            }
            if (onUpdate != null)
            {
                onUpdate();
            }
            while (completedLoops < loop)
            {
                completedLoops++;
                if (onStepComplete != null)
                {
                    onStepComplete();
                }
            }
            if (end)
            {
                isComplete = true;
                completedLoops = loops;
                if (onStepComplete != null)
                {
                    onStepComplete();
                }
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
                isPlaying = false;
                if (autoKill)
                {
                    Kill(false);
                }
            }
        }

        internal void Kill(bool complete)
        {
            if (!isActive)
            {
                return;
            }
            if (complete && loops > 0 && !isComplete)
            {
                elapsed = FullDuration;
                Goto(elapsed);
                if (!isActive)
                {
                    return;
                }
            }
            isActive = false;
            isPlaying = false;
            DOTween.Remove(this);
            if (onKill != null)
            {
                onKill();
            }
        }

        internal void Restart(bool includeDelay)
        {
            if (!isActive)
            {
                return;
            }
            if (hasStarted)
            {
                Rewind();
            }
            elapsed = includeDelay ? 0 : delay;
            completedLoops = 0;
            isComplete = false;
            isPlaying = true;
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

        // lerp(start, end, f): f is the eased fraction, beyond 1 for incremental loops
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

        internal override void ApplyAt(int loop, float position)
        {
            if (IsTargetDestroyed())
            {
                return;
            }
            float fraction = EasedFraction(loop, position);
            if (loopType == LoopType.Incremental)
            {
                fraction += loop;
            }
            setter(lerp(startValue, endValue, fraction));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        float lastInsertPosition;
        int lastLoop = -1;
        float lastPosition = -1;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastInsertPosition, t);
        }

        public Sequence Prepend(Tween t)
        {
            Shift(t.FullDuration);
            return Insert(0, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            t.isSequenced = true;
            t.isPlaying = false;
            t.sequenceStart = atPosition;
            tweens.Add(t);
            lastInsertPosition = atPosition;
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(duration, callback);
        }

        public Sequence PrependCallback(TweenCallback callback)
        {
            return InsertCallback(0, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(atPosition, callback));
            lastInsertPosition = atPosition;
            duration = Math.Max(duration, atPosition);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            lastInsertPosition = duration;
            duration += interval;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            Shift(interval);
            lastInsertPosition = 0;
            return this;
        }

        void Shift(float time)
        {
            foreach (Tween t in tweens)
            {
                t.sequenceStart += time;
            }
            for (int i = 0; i < callbacks.Count; i++)
            {
                callbacks[i] = new KeyValuePair<float, TweenCallback>(callbacks[i].Key + time, callbacks[i].Value);
            }
            duration += time;
        }

        internal override void Startup()
        {
        }

        internal override void Rewind()
        {
            for (int i = tweens.Count - 1; i >= 0; i--)
            {
                tweens[i].Goto(-1);
            }
            lastLoop = -1;
            lastPosition = -1;
        }

        internal override void ApplyAt(int loop, float position)
        {
            if (lastLoop >= 0 && loop != lastLoop)
            {
                // the loop that was running plays to its end first
                Render(IsBackwards(lastLoop) ? 0 : duration);
                if (!IsBackwards(lastLoop) && !IsBackwards(loop))
                {
                    lastPosition = -1;
                }
            }
            lastLoop = loop;
            Render(EasedFraction(loop, position) * duration);
        }

        void Render(float position)
        {
            // tweens not reached yet go back to their start, latest first; then the ones reached, in order
            for (int i = tweens.Count - 1; i >= 0; i--)
            {
                if (tweens[i].sequenceStart > position)
                {
                    tweens[i].Goto(position - tweens[i].sequenceStart);
                }
            }
            for (int i = 0; i < tweens.Count; i++)
            {
                if (tweens[i].sequenceStart <= position)
                {
                    tweens[i].Goto(position - tweens[i].sequenceStart);
                }
            }
            float from = lastPosition;
            lastPosition = position;
            foreach (KeyValuePair<float, TweenCallback> callback in callbacks.ToArray())
            {
                bool due = position >= from ? (callback.Key > from && callback.Key <= position) : (callback.Key >= position && callback.Key < from);
                if (due && callback.Value != null)
                {
                    callback.Value();
                }
            }
        }
    }
}
