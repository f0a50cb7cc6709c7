/*
 * Fades three looping theme-park audio sources in on request and silences them all on a shop soft
 * reset. Callers first enable the carousel and small crowd, then later cross-fade the small crowd
 * into the large crowd. Every fade runs over fadeTime seconds through DOTween. The soft-reset
 * subscription is made in a delayed Start and removed in OnDestroy.
 */
using Common.Managers;
using DG.Tweening;
using Managers;
using UnityEngine;

namespace Gameplay.Audio
{
    public class ThemeParkMusicManager : Manager
    {
        private ShopManager _shopManager;
        [SerializeField] private float fadeTime = 10;

        [SerializeField] private AudioSource carousel;
        [SerializeField] private AudioSource smallCrowd;
        [SerializeField] private AudioSource largeCrowd;

        public override void Init()
        {
        }

        System.Collections.IEnumerator Start()
        {
            yield return new WaitForSeconds(0.1f);

            _shopManager = Manager.Get<ShopManager>();
            _shopManager.onSoftReset += OnSoftReset;
        }

        private void OnDestroy()
        {
            if (_shopManager != null)
            {
                _shopManager.onSoftReset -= OnSoftReset;
            }
        }

        /// <summary>
        /// Returns the manager so a caller can chain the small-crowd call, as ThemeParkMusicTrigger
        /// does.
        /// </summary>
        public ThemeParkMusicManager EnableCarousel()
        {
            carousel.enabled = true;
            carousel.volume = 0;
            carousel.DOFade(1, fadeTime);

            return this;
        }

        public void EnableSmallCrowd()
        {
            smallCrowd.enabled = true;
            smallCrowd.volume = 0;
            smallCrowd.DOFade(1, fadeTime);
        }

        public void EnableLargeCrowd()
        {
            // Finishing any running fade-in first puts the small crowd at full volume, so the
            // fade-out below starts from 1 instead of racing the fade-in.
            smallCrowd.DOComplete();
            largeCrowd.enabled = true;
            largeCrowd.volume = 0;

            DOTween.Sequence()
                .Insert(0, smallCrowd.DOFade(0, fadeTime))
                .Insert(0, largeCrowd.DOFade(1, fadeTime))
                .OnComplete(() => smallCrowd.enabled = false);
        }

        private void OnSoftReset()
        {
            // Each source's fades are jumped to their end before it is disabled, so no tween is
            // left moving the volume of a stopped source.
            smallCrowd.DOComplete();
            smallCrowd.enabled = false;

            largeCrowd.DOComplete();
            largeCrowd.enabled = false;

            carousel.DOComplete();
            carousel.enabled = false;
        }
    }
}
