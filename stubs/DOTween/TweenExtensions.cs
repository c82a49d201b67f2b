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

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// DOTween's complete argument is absent here, so a killed tween never jumps to its end
        /// values.
        /// </summary>
        public static void Kill(this Tween t)
        {
            if (t != null && !t.isSequenced)
            {
                t.Kill();
            }
        }
    }
}
