/*
 * Keeps one of three factory music sources playing by cross-fading to the track requested through
 * Play. Start records each source's inspector volume as its fade-in target. CheckTrack remembers
 * the current track so that a repeated request is ignored. FadeMusic holds a single DOTween
 * sequence that is replaced on every switch. A shop soft reset clears the current track, stops all
 * three sources and restarts from the small factory.
 */
using System.Collections;
using Common.Managers;
using DG.Tweening;
using Managers;
using UnityEngine;

namespace Gameplay.Audio
{
    public class WarMusicManager : Manager
    {
        public enum Track
        {
            SmallFactory,
            BigFactory,
            RoboticFactory,
            None
        }
        
        /// <summary>
        /// None means no track has been chosen yet, so the first Play of any real track is not
        /// skipped.
        /// </summary>
        private Track currentTrack = Track.None;

        private ShopManager _shopManager;
        
        [SerializeField] private float fadeTime = 10;

        [SerializeField] private AudioSource smallFactory;
        [SerializeField] private AudioSource bigFactory;
        [SerializeField] private AudioSource roboticFactory;

        private float smallFactoryVolume;
        private float bigFactoryVolume;
        private float roboticFactoryVolume;

        private Sequence fadeSequence;

        public override void Init()
        {
           
        }

        IEnumerator Start()
        {
            // These are read before any fade changes them. FadeMusic sets the incoming source to
            // 0, so these stored values are the only record of each source's full level.
            smallFactoryVolume = smallFactory.volume;
            bigFactoryVolume = bigFactory.volume;
            roboticFactoryVolume = roboticFactory.volume;
            
            yield return new WaitForSeconds(0.1f);

            // The lookup runs 0.1 s after Start begins; if ShopManager is absent then, no reset
            // handler is attached.
            _shopManager = Manager.Get<ShopManager>();
            if (_shopManager != null)
            {
                _shopManager.onSoftReset += OnSoftReset;
            }
        }
        
        private void OnDestroy()
        {
            if (_shopManager != null)
            {
                _shopManager.onSoftReset -= OnSoftReset;
            }
        }

        public void Play(Track trackToPlay)
        {
            // Track.None matches no case, so it leaves the music unchanged.
            switch (trackToPlay)
            {
                case Track.SmallFactory:
                    PlaySmallFactory();
                    break;
                case Track.BigFactory:
                    PlayBigFactory();
                    break;
                case Track.RoboticFactory:
                    PlayRoboticFacotry();
                    break;
            }
        }

        void PlaySmallFactory()
        {
            if(CheckTrack(Track.SmallFactory))
                return;
            
            FadeMusic(smallFactory, smallFactoryVolume, roboticFactory, bigFactory);
        }

        void PlayBigFactory()
        {
            if(CheckTrack(Track.BigFactory))
                return;
            
            FadeMusic(bigFactory, bigFactoryVolume, smallFactory, roboticFactory);
        }

        void PlayRoboticFacotry()
        {
            if(CheckTrack(Track.RoboticFactory))
                return;
            
            FadeMusic(roboticFactory, roboticFactoryVolume, smallFactory, bigFactory);
        }

        /// <summary>
        /// Returns true when the track is already current. Otherwise it records the track as
        /// current and returns false, and the caller's fade must follow. Example: calling
        /// Play(BigFactory) twice starts one fade, and the second call returns early.
        /// </summary>
        bool CheckTrack(Track track)
        {
            if (currentTrack == track)
                return true;

            currentTrack = track;

            return false;
        }
        
        /// <summary>
        /// Kills the earlier crossfade and the running fades on all three sources first, so they
        /// cannot keep moving their volumes or turn off the new track when they end.
        /// </summary>
        void FadeMusic(AudioSource toFadeIn, float toFadeInVolume, AudioSource toFadeOut1, AudioSource toFadeOut2)
        {
            if (fadeSequence != null)
            {
                fadeSequence.Kill();
            }
            toFadeOut1.DOKill();
            toFadeOut2.DOKill();
            toFadeIn.DOKill();
            toFadeIn.enabled = true;
            
            // The incoming track always starts from silence, even if it was partly faded out. The
            // outgoing sources fade from whatever volume they have at this moment.
            toFadeIn.volume = 0;
            
            fadeSequence = DOTween.Sequence()
                .Insert(0, toFadeOut1.DOFade(0, fadeTime))
                .Insert(0, toFadeOut2.DOFade(0, fadeTime))
                .Insert(0, toFadeIn.DOFade(toFadeInVolume, fadeTime))
                .OnComplete(() =>
                {
                    // Sources are disabled only when the whole crossfade finishes. A sequence
                    // killed by a later switch therefore leaves its outgoing sources enabled.
                    toFadeOut1.enabled = false;
                    toFadeOut2.enabled = false;
                    toFadeIn.enabled = true;
                });
        }

        private void OnSoftReset()
        {
            // Cleared so that CheckTrack in PlaySmallFactory does not skip the restart when the
            // small factory was already current.
            currentTrack = Track.None;
            
            bigFactory.DOComplete();
            bigFactory.enabled = false;
            roboticFactory.DOComplete();
            roboticFactory.enabled = false;
            smallFactory.DOComplete();
            smallFactory.enabled = false;

            // The small factory then fades in from 0 to its stored volume over fadeTime.
            PlaySmallFactory();
        }
    }
}
