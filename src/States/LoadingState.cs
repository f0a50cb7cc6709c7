/*
 * Shows a start-up loading screen with a logo and a progress bar, then pushes GameplayState.
 * StartState sets a deadline 15 seconds of real time ahead. UpdateState moves on as soon as
 * HeyzapManagerV2 reports an available ad or the deadline passes. FinishState releases the logo
 * before the base class finishes.
 */
using Common.Managers;
using Common.Managers.States;
using Gameplay;
using UnityEngine;

namespace States
{
    public class LoadingState : ClickerUIState<LoadingStateConnector>
    {
        /// <summary>
        /// Seconds of real time the screen waits for ads before moving on anyway.
        /// </summary>
        private const float TooMuchTimeOnAdsDownload = 15f;

        private bool _wasLogoLoaded = false;
        private float _endTime;
        private HeyzapManagerV2 heyzapManager;

        public Sprite logoBlackIos;
        public Sprite logoBlack;
        public string pathToLogo;

        public GameObject startingBackgroundOverlay;

        protected override bool hasBackground { get { return false;}}
        protected override bool canShowBanner { get { return false; } }
        
        protected override bool autoShowAds { get { return false; } }

        public override void StartState(StartParameter parameter)
        {
            base.StartState(parameter);
            
            if (startingBackgroundOverlay != null)
            {
                Destroy(startingBackgroundOverlay);
            }

            heyzapManager = Manager.Get<HeyzapManagerV2>();

            // realtimeSinceStartup ignores the time scale, so slowed or paused game time does not
            // change the wait.
            _endTime = Time.realtimeSinceStartup + TooMuchTimeOnAdsDownload;
            SetLogo();
            connector.loadingFillImage.fillAmount = .0f;
            connector.loadingText.text = "Loading... {0}%".Formatted((connector.loadingFillImage.fillAmount * 100).ToString("F0"));             
        }
        
        /// <summary> Method used to load logo relative to its priority.</summary>
        private void SetLogo()
        {
            // _wasLogoLoaded records that a sprite came from Resources at pathToLogo, and
            // UnloadLogo calls Resources.UnloadAsset only when it is set. The image then receives
            // the platform sprite.
            _wasLogoLoaded = false;
            if (connector.logoImage != null)
            {
                connector.logoImage.sprite = Resources.Load<Sprite>(pathToLogo);
                _wasLogoLoaded = true;
            }

            if (connector.logoImage != null)
            {
                connector.logoImage.sprite = ChooseSprite();
            }
        }

        /// <summary> Just chooses logoBlack as default depending on platform.</summary>
        private Sprite ChooseSprite()
        {
            var platform = Application.platform;
            // Only Android gets logoBlack; every other platform, including the editor, gets
            // logoBlackIos.
            if (platform == RuntimePlatform.Android)
            {
                return logoBlack;
            }
            return logoBlackIos;
        }
        
        private void UnloadLogo()
        {
            if (_wasLogoLoaded)
            {
                Resources.UnloadAsset(connector.logoImage.sprite);
            }

            if (connector.logoImage != null)
            {
                connector.logoImage.color = Color.black;
            }

            connector.logoImage = null;
        }
        
        public override void FinishState()
        {
            UnloadLogo();
            base.FinishState();
        }
        
        public override void UpdateState()
        {            
            bool shouldSkipLoadingTest = false; 
            
            // The fill is the ratio of the current time to the deadline. Example: with a deadline
            // of 20 s, at 10 s the fill is 0.5 and the text reads Loading... 50%.
            connector.loadingFillImage.fillAmount = Time.realtimeSinceStartup / _endTime;
            connector.loadingText.text = "Loading... {0}%".Formatted((connector.loadingFillImage.fillAmount * 100).ToString("F0"));
            
            var forceFinish = Time.realtimeSinceStartup > _endTime;
            if (forceFinish || shouldSkipLoadingTest || heyzapManager.AreAnyAdsAvaible())
            {
                Manager.Get<StateMachineManager>().PushState<GameplayState>();
            }
        }
    }
}
