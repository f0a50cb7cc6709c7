/*
 * One rewarded-ad offer that pays soft, hard or extra hard coins. Awake loads from PlayerPrefs
 * whether the reward was taken and reads the offer's cooldown from the offers module. It shows the
 * button only if the reward is not taken, the network is reachable, and for the two hard types
 * only the one that ShouldShowExtraHardOffer selects. Update checks the offer's timer each frame,
 * and on expiry ResetOffer clears the taken flag, shows the button again and restarts the timer.
 * RewardTaken hides the button, saves, and grants the amount from GetReward. The flag is also
 * saved on pause and quit.
 */
using Common.Managers;
using Gameplay;
using UnityEngine;
using UnityEngine.UI;

public class WatchAdForCoins : MonoBehaviour
{
    public enum RewardType { SOFT_COINS, HARD_COINS, EXTRA_HARD_COINS }

    public RewardType coinsType;
    [SerializeField]
    private TimeManager.TimerType _timerType;
    [SerializeField]
    private bool _rewardTaken;
    public bool offerEnabled;
    public Button watchButton;
    private Image _watchButtonImage;
    /// <summary>
    /// Cooldown from the offers module, passed to SetEndTime each time the offer resets.
    /// </summary>
    private float _timer;
    private TimeManager _timeManager;
    private ModelManager _modelManager;

    #region TMONOBEHAVIOUR METHODS

    private void Awake()
    {
        _timeManager = Manager.Get<TimeManager>();
        _modelManager = Manager.Get<ModelManager>();
        
        LoadPrefs();

        switch (coinsType)
        {
            case RewardType.SOFT_COINS:
                watchButton.image.enabled = !_rewardTaken;
                _timer = _modelManager.offersModule.GetSoftOfferTimer();
                break;
            case RewardType.HARD_COINS:
                // HARD_COINS and EXTRA_HARD_COINS use the same test with opposite results, so only
                // one of the two shows.
                watchButton.image.enabled = !_rewardTaken && !_modelManager.offersModule.ShouldShowExtraHardOffer();
                _timer = _modelManager.offersModule.GetHardOfferTimer();
                break;
            case RewardType.EXTRA_HARD_COINS:
                watchButton.image.enabled = !_rewardTaken && _modelManager.offersModule.ShouldShowExtraHardOffer();
                _timer = _modelManager.offersModule.GetHardOfferTimer();
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        
        if (watchButton.image.enabled)
        {
            // Network reachability is checked only for a button that would otherwise show.
            watchButton.image.enabled = Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    private void Update()
    {
        // Holds whenever the end time has passed.
        if (_timeManager.GetTimeLeftFor(_timerType).TotalSeconds <= 0.0d)
        {
            ResetOffer();
        }
    }

    #endregion


    #region PUBLIC METHODS

    private void ResetOffer()
    {
        _rewardTaken = false;

        // While the extra hard offer is the chosen one, the plain hard offer stays hidden and its
        // timer is not restarted.
        if (coinsType == RewardType.HARD_COINS && _modelManager.offersModule.ShouldShowExtraHardOffer()) return;

        watchButton.animator.SetTrigger("reset");
        SavePrefs();

        switch (coinsType)
        {
            case RewardType.SOFT_COINS:
                // Soft offers also check the network here, before the shared check below.
                watchButton.image.enabled = !_rewardTaken && (Application.internetReachability != NetworkReachability.NotReachable);
                break;
            case RewardType.HARD_COINS:
                watchButton.image.enabled = !_rewardTaken && !_modelManager.offersModule.ShouldShowExtraHardOffer();
                break;
            case RewardType.EXTRA_HARD_COINS:
                watchButton.image.enabled = !_rewardTaken && _modelManager.offersModule.ShouldShowExtraHardOffer();
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        
        if (watchButton.image.enabled)
        {
            watchButton.image.enabled = Application.internetReachability != NetworkReachability.NotReachable;
            // Available offers move to the front; RewardTaken moves a used one to the back.
            watchButton.transform.SetAsFirstSibling();
        }
        
        // Restarts the cooldown, so Update stops calling this until it runs out again.
        _timeManager.SetEndTime(_timerType, _timer);
    }

    public void RewardTaken()
    {
        _rewardTaken = true;

        watchButton.transform.SetAsLastSibling();
        watchButton.image.enabled = !_rewardTaken;
        // The taken flag is saved before the reward is granted.
        SavePrefs();
        
        var reward = GetReward();

        switch (coinsType)
        {
            case RewardType.SOFT_COINS:
                Manager.Get<CurrencyManager>().AddSoft(reward);
                break;
            case RewardType.HARD_COINS:
                // Each hard type reports its own use to the offers module before the coins are
                // added.
                _modelManager.offersModule.HardOfferShown();
                Manager.Get<CurrencyManager>().AddHard(reward);
                break;
            case RewardType.EXTRA_HARD_COINS:
                _modelManager.offersModule.ExtraHardOfferShown();
                Manager.Get<CurrencyManager>().AddHard(reward);
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    public double GetReward()
    {
        var offersModule = _modelManager.offersModule;

        switch (coinsType)
        {
            case RewardType.SOFT_COINS:
                return offersModule.GetSoftCoinsOfferReward();
            case RewardType.HARD_COINS:
            case RewardType.EXTRA_HARD_COINS:
                // Both hard types pay the same, picked by ShouldShowExtraHardOffer; when it is
                // true, either type returns the extra reward.
                return !offersModule.ShouldShowExtraHardOffer() ? 
                    offersModule.GetHardCoinsOfferReward() : offersModule.GetExtraHardCoinsOfferReward();
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }
    
    private void LoadPrefs()
    {
        // The key is the enum name, such as "SOFT_COINS", so offers of the same type share one
        // saved flag; a missing key reads as not taken.
        _rewardTaken = PlayerPrefs.GetString(coinsType.ToString(), "false").ToBool(false);
    }

    private void SavePrefs()
    {
        PlayerPrefs.SetString(coinsType.ToString(), _rewardTaken.ToString());
    }

    private void OnApplicationPause(bool paused)
    {
        // Saves only when going into pause, not when resuming.
        if (paused) SavePrefs();
    }

    private void OnApplicationQuit()
    {
        SavePrefs();
    }

    #endregion
}
