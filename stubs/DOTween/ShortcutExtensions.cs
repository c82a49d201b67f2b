// Stand-in for DOTween (DG.Tweening.ShortcutExtensions and its UI module), written from this project's callers (DoTweenCtrl and its callers).
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, Lerp.Vector3);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp.Vector3);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Lerp.Euler);
        }

        /// <summary>
        /// DOTween's DOShakeRotation also takes vibrato, randomness and fadeOut arguments. Here
        /// they are fixed at its defaults of 10, 90 and fading out, and the ease is set to Linear.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength)
        {
            Tweener t = new ValueTweener<Vector3>(target, () => target.localEulerAngles, v => target.localEulerAngles = v, Vector3.zero, duration, Lerp.Shake(duration, strength));
            return t.SetEase(Ease.Linear);
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, Lerp.Float);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp.Float);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            }, endValue, duration, Lerp.Float);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, v => target.color = v, endValue, duration, Lerp.Color);
        }

        // the new text shows character by character; rich text tags are kept whole
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            // DOTween's DOText also takes richTextEnabled and scramble arguments. This stub always
            // keeps tags whole, as DOTween does by default, and never scrambles.
            return new ValueTweener<string>(target, () => target.text, v => target.text = v, endValue ?? "", duration, Lerp.Text);
        }

        /// <summary>
        /// DOTween's complete argument is absent here, so a killed tween never jumps to its end
        /// values.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }
    }

    internal static class Lerp
    {
        static readonly System.Random random = new System.Random();

        public static float Float(float a, float b, float f)
        {
            return a + (b - a) * f;
        }

        public static Vector3 Vector3(Vector3 a, Vector3 b, float f)
        {
            return new Vector3(Float(a.x, b.x, f), Float(a.y, b.y, f), Float(a.z, b.z, f));
        }

        public static Color Color(Color a, Color b, float f)
        {
            return new Color(Float(a.r, b.r, f), Float(a.g, b.g, f), Float(a.b, b.b, f), Float(a.a, b.a, f));
        }

        // each angle turns the short way round
        public static Vector3 Euler(Vector3 a, Vector3 b, float f)
        {
            b = new Vector3(a.x + DeltaAngle(a.x, b.x), a.y + DeltaAngle(a.y, b.y), a.z + DeltaAngle(a.z, b.z));
            return Vector3(a, b, f);
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        // the start value plus shakes that swing to alternate sides, 10 a second (randomness 90), and die away at the end
        public static Func<Vector3, Vector3, float, Vector3> Shake(float duration, Vector3 strength)
        {
            int count = Math.Max(2, (int)Math.Round(10 * duration));
            Vector3[] points = new Vector3[count + 1];
            for (int i = 1; i < count; i++)
            {
                float side = i % 2 == 0 ? -1f : 1f;
                float fade = 1f - (float)i / count;
                points[i] = new Vector3(strength.x * Swing(side) * fade, strength.y * Swing(side) * fade, strength.z * Swing(side) * fade);
            }
            points[0] = new Vector3(0, 0, 0);
            points[count] = new Vector3(0, 0, 0);
            return (a, b, f) =>
            {
                float at = Math.Min(Math.Max(f, 0f), 1f) * count;
                int i = Math.Min((int)at, count - 1);
                Vector3 offset = Vector3(points[i], points[i + 1], at - i);
                return new Vector3(a.x + offset.x, a.y + offset.y, a.z + offset.z);
            };
        }

        // randomness 90 of 180: the swing is between half and all of the strength
        static float Swing(float side)
        {
            return side * (1f - 0.5f * (float)random.NextDouble());
        }

        public static string Text(string a, string b, float f)
        {
            int visible = 0;
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] == '<' && b.IndexOf('>', i) > 0)
                {
                    i = b.IndexOf('>', i);
                }
                else
                {
                    visible++;
                }
            }
            int shown = (int)Math.Round(visible * Math.Min(Math.Max(f, 0f), 1f));
            StringBuilder sb = new StringBuilder();
            int count = 0;
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] == '<' && b.IndexOf('>', i) > 0)
                {
                    int close = b.IndexOf('>', i);
                    sb.Append(b, i, close - i + 1);
                    i = close;
                }
                else if (count < shown)
                {
                    sb.Append(b[i]);
                    count++;
                }
            }
            return sb.ToString();
        }
    }
}
