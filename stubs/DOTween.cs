// Stand-in for DOTween (DG.Tweening), the tweening plug-in: with no frames a tween ends at once at its
// end value, and a shake ends where it began. Only the members that the scripts call.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public class Tweener
    {
        public Tweener SetEase(Ease ease)
        {
            return this;
        }
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            setter(endValue);
            return new Tweener();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            return new Tweener();
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            target.position.x = endValue;
            return new Tweener();
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            target.position.y = endValue;
            return new Tweener();
        }
    }
}
