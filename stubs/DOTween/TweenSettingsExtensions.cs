// Stands in for DG.Tweening.TweenSettingsExtensions (DOTween): settings chained on a tween.
namespace DG.Tweening
{
    /// <summary>
    /// Chained tween settings.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Nests the tween in the sequence at atPosition seconds. The tween leaves DOTween's active
        /// list and plays only through the sequence.
        /// </summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            DOTween.Nest(s, atPosition, t);
            return s;
        }

        /// <summary>
        /// Sets the callback raised when the tween completes.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Whether the tween is killed when it completes (true by default).
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }
    }
}
