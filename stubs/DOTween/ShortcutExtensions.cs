// Stands in for DG.Tweening.ShortcutExtensions (DOTween): tweens on components, and killing or
// completing the tweens of a target.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Shortcut tweens and target-based control. DOKill and DOComplete reach only active tweens,
    /// as in DOTween: tweens nested in a sequence are not touched.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Punches the local scale toward scale + punch and back, oscillating vibrato times
        /// with a fading swing, and ends at the start scale. Elasticity 1 swings as far past the
        /// start as toward the punch, 0 never goes past the start.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f)
        {
            Vector3 from = Vector3.one;

            return DOTween.Add(new Tweener(target, duration,
                () => from = target.localScale,
                progress =>
                {
                    float swing = MathF.Sin(progress * vibrato * MathF.PI) * (1f - progress);

                    if (swing < 0f)
                    {
                        swing *= elasticity;
                    }

                    target.localScale = from + punch * swing;
                }));
        }

        /// <summary>
        /// Kills the active tweens of the target; returns how many.
        /// </summary>
        public static int DOKill(this Component target)
        {
            int count = 0;

            foreach (Tween tween in DOTween.ActiveWithTarget(target))
            {
                DOTween.Kill(tween);
                count++;
            }

            return count;
        }

        /// <summary>
        /// Sends the active tweens of the target to their end (raising OnComplete); returns how
        /// many were completed.
        /// </summary>
        public static int DOComplete(this Component target)
        {
            int count = 0;

            foreach (Tween tween in DOTween.ActiveWithTarget(target))
            {
                if (DOTween.Complete(tween))
                {
                    count++;
                }
            }

            return count;
        }
    }
}
