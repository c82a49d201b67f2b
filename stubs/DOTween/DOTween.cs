// Stand-in for DOTween (DG.Tweening.DOTween), written from this project's callers (DoTweenCtrl and its callers): tweens run on the engine's player loop.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Float);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Int);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new ValueTweener<Vector2>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Vector2);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Vector3);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new ValueTweener<Color>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Color);
        }

        // kills the tweens (not those inside a sequence) whose target or id is the given object
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.isActive && IsTargetOrId(t, targetOrId))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = tweens.ToArray();
            foreach (Tween t in all)
            {
                t.Kill(complete);
            }
            return all.Length;
        }

        public static bool IsTweening(object targetOrId)
        {
            foreach (Tween t in tweens)
            {
                if (t.isActive && t.isPlaying && IsTargetOrId(t, targetOrId))
                {
                    return true;
                }
            }
            return false;
        }

        static bool IsTargetOrId(Tween t, object targetOrId)
        {
            return ReferenceEquals(t.target, targetOrId) || (t.id != null && t.id.Equals(targetOrId));
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void Update(DOTweenComponent from, float deltaTime, float unscaledDeltaTime)
        {
            if (from != component)
            {
                return;
            }
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.isActive)
                {
                    continue;
                }
                if (t.IsTargetDestroyed())
                {
                    t.Kill(false);
                    continue;
                }
                if (t.isPlaying)
                {
                    t.Update(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
            }
        }

        // the player's objects are all gone (the engine was reset): the tweens go with them
        internal static void Destroyed(DOTweenComponent from)
        {
            if (from == component || component == null)
            {
                tweens.Clear();
                component = null;
            }
        }
    }

    // the hidden object that ticks the tweens every frame
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(this, Time.deltaTime, Time.unscaledDeltaTime);
        }

        void OnDestroy()
        {
            DOTween.Destroyed(this);
        }
    }
}
