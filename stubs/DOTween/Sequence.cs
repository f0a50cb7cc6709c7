// Stands in for DG.Tweening.Sequence (DOTween): tweens played together on one timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// A timeline of tweens, each inserted at a position. Its length is the end of its last
    /// tween.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _tweens = new List<KeyValuePair<float, Tween>>();

        internal void Add(float atPosition, Tween tween)
        {
            _tweens.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            duration = Math.Max(duration, atPosition + tween.duration);
        }

        /// <summary>
        /// Moves every nested tween that has begun to its own position; a nested tween that
        /// reaches its end raises its own OnComplete.
        /// </summary>
        internal override void Render(float at)
        {
            foreach (KeyValuePair<float, Tween> entry in _tweens)
            {
                if (at >= entry.Key)
                {
                    entry.Value.Goto(Math.Min(at - entry.Key, entry.Value.duration));
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = _tweens.Count - 1; i >= 0; i--)
            {
                _tweens[i].Value.Rewind();
            }

            position = 0f;
            isComplete = false;
        }

        internal override bool TargetDestroyed()
        {
            foreach (KeyValuePair<float, Tween> entry in _tweens)
            {
                if (entry.Value.TargetDestroyed())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
