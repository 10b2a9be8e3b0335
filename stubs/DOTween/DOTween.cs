// Stand-in for DOTween (plain): a tween ends at once, then its OnComplete runs.
using UnityEngine;

namespace DG.Tweening.Core { }

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween { }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            target.localScale = new Vector3(endValue, endValue, endValue);
            return new Tweener();
        }

        /// <summary>A punch ends where it started.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return new Tweener();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            action();
            return t;
        }
    }
}
