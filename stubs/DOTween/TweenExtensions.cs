// Stands in for DG.Tweening.TweenExtensions (DOTween): control of a tween.
namespace DG.Tweening
{
    /// <summary>
    /// Tween control.
    /// </summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// True while the tween is alive, playing and not complete.
        /// </summary>
        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.isPlaying;
        }

        /// <summary>
        /// Rewinds the tween to its start values and plays it again; a killed tween is left
        /// alone.
        /// </summary>
        public static void Restart(this Tween t)
        {
            if (!t.active)
            {
                return;
            }

            t.Rewind();
            t.isPlaying = true;
        }

        /// <summary>
        /// Kills the tween, nested tweens and all, without completing it.
        /// </summary>
        public static void Kill(this Tween t)
        {
            DOTween.Kill(t);
        }
    }
}
