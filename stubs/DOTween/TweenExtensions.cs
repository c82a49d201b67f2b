// Stand-in for DOTween (DG.Tweening.TweenSettingsExtensions, TweenExtensions), written from this project's callers (DoTweenCtrl and its callers).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // -1: loops for ever
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        // true: runs on unscaled time (not slowed or stopped by Time.timeScale)
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null && !t.isSequenced)
            {
                t.Kill(complete);
            }
        }

        public static void Complete(this Tween t)
        {
            if (t != null && t.isActive && !t.isSequenced && t.loops > 0 && !t.isComplete)
            {
                t.elapsed = t.FullDuration;
                t.Goto(t.elapsed);
                t.isPlaying = false;
                if (t.autoKill)
                {
                    t.Kill(false);
                }
            }
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && !t.isSequenced)
            {
                t.isPlaying = false;
            }
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.isActive && !t.isSequenced && !t.isComplete)
            {
                t.isPlaying = true;
            }
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t != null && !t.isSequenced)
            {
                t.Restart(includeDelay);
            }
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.isActive;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.isActive && t.isPlaying;
        }

        public static bool IsComplete(this Tween t)
        {
            return t != null && t.isComplete;
        }
    }
}
