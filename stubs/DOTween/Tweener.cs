// Stands in for DG.Tweening.Tweener (DOTween): a tween of one value from its start to an end.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A tween of a single value. The start value is read when the tween first moves.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Action _startup;
        private readonly Action<float> _apply;

        /// <summary>
        /// startup reads the start value; apply sets the value for a progress of 0..1.
        /// </summary>
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            _startup = startup;
            _apply = apply;
        }

        internal override void Startup()
        {
            _startup();
        }

        internal override void Render(float at)
        {
            _apply(duration > 0f ? Math.Min(at / duration, 1f) : 1f);
        }

        internal override bool TargetDestroyed()
        {
            return target is UnityEngine.Object unityObject && unityObject == null;
        }
    }
}
