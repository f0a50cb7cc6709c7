// Stands in for DG.Tweening.DOTween (DOTween): the list of active tweens, advanced each frame in
// scaled time by the player loop (UnityEngine.Engine.Step calls Tick).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Creates sequences and plays the active tweens. Tweens nested in a sequence are not active
    /// tweens themselves: they play through their sequence.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> _active = new List<Tween>();

        /// <summary>
        /// A new, empty sequence, playing.
        /// </summary>
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            _active.Add(sequence);
            return sequence;
        }

        /// <summary>
        /// Advances every playing tween by scaledDt seconds. A tween that completes raises
        /// OnComplete and is killed unless SetAutoKill(false); a tween whose object was
        /// destroyed is killed.
        /// </summary>
        public static void Tick(float scaledDt)
        {
            foreach (Tween tween in _active.ToArray())
            {
                if (!tween.active || !tween.isPlaying)
                {
                    continue;
                }

                if (tween.TargetDestroyed())
                {
                    Kill(tween);
                    continue;
                }

                tween.Goto(Math.Min(tween.position + scaledDt, tween.duration));

                if (tween.isComplete)
                {
                    tween.isPlaying = false;

                    if (tween.autoKill)
                    {
                        Kill(tween);
                    }
                }
            }
        }

        /// <summary>
        /// Kills every tween, for a fresh start (UnityEngine.Engine.Reset).
        /// </summary>
        public static void Clear()
        {
            foreach (Tween tween in _active)
            {
                tween.active = false;
            }

            _active.Clear();
        }

        internal static Tweener Add(Tweener tweener)
        {
            _active.Add(tweener);
            return tweener;
        }

        internal static void Nest(Sequence sequence, float atPosition, Tween tween)
        {
            _active.Remove(tween);
            sequence.Add(atPosition, tween);
        }

        internal static void Kill(Tween tween)
        {
            tween.active = false;
            tween.isPlaying = false;
            _active.Remove(tween);
        }

        /// <summary>
        /// Sends a tween to its end (raising OnComplete) and stops it; returns false if it was
        /// already complete.
        /// </summary>
        internal static bool Complete(Tween tween)
        {
            if (tween.isComplete)
            {
                return false;
            }

            tween.Goto(tween.duration);
            tween.isPlaying = false;

            if (tween.autoKill)
            {
                Kill(tween);
            }

            return true;
        }

        /// <summary>
        /// The active (not nested) tweens whose target is the given object.
        /// </summary>
        internal static List<Tween> ActiveWithTarget(object target)
        {
            List<Tween> found = new List<Tween>();

            foreach (Tween tween in _active)
            {
                if (tween.active && ReferenceEquals(tween.target, target))
                {
                    found.Add(tween);
                }
            }

            return found;
        }
    }
}
