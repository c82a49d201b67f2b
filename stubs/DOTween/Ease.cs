// Stand-in for DOTween (DG.Tweening.Ease), written from this project's callers (DoTweenCtrl and its callers).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutCubic
    }

    internal static class EaseFunctions
    {
        // t from 0 to 1; gives the eased fraction
        public static float Evaluate(Ease ease, float time)
        {
            double t = time < 0 ? 0 : (time > 1 ? 1 : time);
            switch (ease)
            {
                case Ease.Linear: return (float)t;
                case Ease.OutCubic: return (float)Out(t, 3);
                default: return (float)Out(t, 2);
            }
        }

        static double Out(double t, int power)
        {
            return 1 - Math.Pow(1 - t, power);
        }
    }
}
