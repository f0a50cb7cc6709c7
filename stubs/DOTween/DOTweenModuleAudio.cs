// Stands in for DG.Tweening.DOTweenModuleAudio (DOTween's audio module): fades of an
// AudioSource's volume.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens for AudioSource.
    /// </summary>
    public static class DOTweenModuleAudio
    {
        /// <summary>
        /// Fades the volume from its value when the fade starts to endValue (clamped to 0..1)
        /// over duration seconds, with DOTween's default ease (OutQuad).
        /// </summary>
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float to = Math.Clamp(endValue, 0f, 1f);
            float from = 0f;

            return DOTween.Add(new Tweener(target, duration,
                () => from = target.volume,
                progress => target.volume = from + (to - from) * (1f - (1f - progress) * (1f - progress))));
        }
    }
}
