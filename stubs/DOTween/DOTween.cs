// Stand-in for DOTween (DG.Tweening.DOTween), written from this project's callers (DoTweenCtrl and its callers): tweens run on the engine's player loop.
using System.Collections.Generic;
using UnityEngine;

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

        // kills the tweens (not those inside a sequence) whose target is the given object
        public static int Kill(object target)
        {
            // This matches tweens only by target reference, while the real DOTween.Kill also
            // matches a tween's id.
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.isActive && ReferenceEquals(t.target, target))
                {
                    t.Kill();
                    count++;
                }
            }
            return count;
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

        internal static void Update(DOTweenComponent from, float deltaTime)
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
                    t.Kill();
                    continue;
                }
                t.Update(deltaTime);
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
            DOTween.Update(this, Time.deltaTime);
        }

        void OnDestroy()
        {
            DOTween.Destroyed(this);
        }
    }
}
