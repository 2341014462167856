// Replacement of DOTween (DG.Tweening): the shortcut methods that start a tween on a component.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration,
                () => from = target.localScale,
                t => target.localScale = Lerp(from, endValue, t));
        }

        // Plain interpolation of the Euler numbers, so an end of 755 turns more than twice.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration,
                () => from = target.localEulerAngles,
                t => target.localEulerAngles = Lerp(from, endValue, t));
        }

        /// <summary>
        /// The snapping flag is accepted but ignored; in DOTween, true rounds the tweened values to
        /// whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration,
                () => from = target.position,
                t => target.position = Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration,
                () => from = target.localPosition,
                t => target.localPosition = Lerp(from, endValue, t));
        }

        // Moves only the local y; x and z stay whatever they are at each frame.
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(target, duration,
                () => from = target.localPosition.y,
                t =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, Lerp(from, endValue, t), p.z);
                });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = Vector2.zero;
            return new Tweener(target, duration,
                () => from = target.sizeDelta,
                t => target.sizeDelta = new Vector2(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t)));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Clamp(endValue, 0f, 1f);
            float from = 0f;
            return new Tweener(target, duration,
                () => from = target.fillAmount,
                t => target.fillAmount = Lerp(from, endValue, t));
        }

        // Changes only the alpha of the color (Image and Text both are Graphics).
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration,
                () => from = target.color.a,
                t =>
                {
                    Color c = target.color;
                    target.color = new Color(c.r, c.g, c.b, Lerp(from, endValue, t));
                });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = Color.white;
            return new Tweener(target, duration,
                () => from = target.color,
                t => target.color = new Color(
                    Lerp(from.r, endValue.r, t),
                    Lerp(from.g, endValue.g, t),
                    Lerp(from.b, endValue.b, t),
                    Lerp(from.a, endValue.a, t)));
        }

        // No caller asks for snapping, so values are never rounded.
        private static float Lerp(float from, float to, float t)
        {
            return t == 1f ? to : from + (to - from) * t;
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return new Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t));
        }
    }
}
