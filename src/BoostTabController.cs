/*
 * Shows how long the production boost has left as a slider and text, and starts a boost through a
 * watch-ad popup. InitTab fetches the managers and the gameplay connector, wires the tab toggle,
 * then InitTimer shows the countdown only while the currency manager's productionBoost is above 1.
 * Unity's Update calls UpdateTab every frame. When the timer runs out, UpdateTab recomputes the
 * coin rate and calls InitTimer again. When the ad succeeds, the slider is refilled to the full
 * boost length and the end time is set.
 */
using Common.Managers;
using Common.Managers.States;
using Gameplay;
using Managers;
using States;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BoostTabController : TabController
{
    [SerializeField] Slider _boostTimeLeftSlider;
    [SerializeField] TMP_Text _boostTimeLeftText;
    private ModelManager _modelManager;
    private CurrencyManager _currencyManager;
    private TimeManager _timeManager;
    private GameplayStateConnector _gameplayStateConnector;

    #region TAB CONTROLLER METHODS

    public override void UpdateTab()
    {
        // A hidden slider means no boost is running, so there is nothing to count down.
        if (!_boostTimeLeftSlider.gameObject.activeSelf) return;

        var timeLeft = _timeManager.GetTimeLeftFor(TimeManager.TimerType.PRODUCTION_BOOST);

        // On expiry the coin rate is recomputed first, so that InitTimer sees the new multiplier
        // and can hide the countdown and unlock the toggle.
        if (timeLeft.TotalSeconds <= 0.0d)
        {
            _currencyManager.UpdateSoftCoinsPerSec();
            InitTimer();
            return;
        }

        // Each range uses the two largest units. For example, 90 s shows "1 m 30 s" and 5400 s
        // shows "1 h 30 m".
        if (timeLeft.TotalSeconds <= 60.0d)
        {
            _boostTimeLeftText.text = "{0} s".Formatted(timeLeft.Seconds);
        }
        else if (timeLeft.TotalSeconds <= 3600.0d)
        {
            _boostTimeLeftText.text = "{0} m {1} s".Formatted(timeLeft.Minutes, timeLeft.Seconds);
        }
        else
        {
            _boostTimeLeftText.text = "{0} h {1} m".Formatted(timeLeft.Hours, timeLeft.Minutes);
        }
        
        // Whole seconds are used, inside the 0 to boost-length range that InitTimer sets.
        _boostTimeLeftSlider.value = (int) timeLeft.TotalSeconds;

    }

    public override void CloseTab() { }

    public override void OpenTab()
    {
        _gameplayStateConnector.HideAchievementsList();
        HideAlertIcon();
    }

    public override void InitTab()
    {
        _modelManager = Manager.Get<ModelManager>();
        _currencyManager = Manager.Get<CurrencyManager>();
        _timeManager = Manager.Get<TimeManager>();
        // The state machine's current state must be a GameplayState when this runs, or the cast
        // throws.
        _gameplayStateConnector = ((GameplayState) Manager.Get<StateMachineManager>().currentState).getConnector;

        // InitButtons must come first because InitTimer uses tabToggle.
        InitButtons();
        InitTimer();
    }

    #endregion

    private void InitTimer()
    {
        // A multiplier of 1 or less means no boost: the alert is raised, the toggle is usable and
        // the countdown is hidden.
        if (!(Manager.Get<CurrencyManager>().productionBoost > 1.0f))
        {
            ShowAlertIcon();
            tabToggle.interactable = true;

            _boostTimeLeftSlider.gameObject.SetActive(false);
            _boostTimeLeftText.gameObject.SetActive(false);
            return;
        };

        _boostTimeLeftSlider.gameObject.SetActive(true);
        _boostTimeLeftText.gameObject.SetActive(true);
        // The slider spans the full boost length in seconds, so its value is the seconds still
        // left.
        _boostTimeLeftSlider.maxValue = _modelManager.currencyModule.GetDoubleProductionSeconds();
        _boostTimeLeftSlider.minValue = 0.0f;
        
        // While a boost runs, the toggle is forced off and locked so the popup cannot open again.
        tabToggle.isOn = false;
        tabToggle.interactable = false;
    }

    private void InitButtons()
    {
        tabToggle = GetComponent<Toggle>();
        tabToggle.group = transform.parent.GetComponent<ToggleGroup>();
        tabToggle.onValueChanged.AddListener(ShowBoostWindow);
    }

    private void ShowBoostWindow(bool active)
    {
        // Only switching on matters; turning the toggle off in the callbacks fires this with
        // false, which is ignored.
        if (!active) return;

        var stateMachineManager = Manager.Get<StateMachineManager>();

        // Keeps a second popup from being pushed on top of one already shown.
        if (stateMachineManager.IsCurrentStateA<WatchAdForBoostPopUpState>()) return;

        // Read once here so the slider and the timer in onSuccess use the same length.
        var doubleProductionSeconds = _modelManager.currencyModule.GetDoubleProductionSeconds();

        AdsHandler.HideBanner();
        
        stateMachineManager.PushState<WatchAdForBoostPopUpState>(
            new WatchAdForBoostPopUpStateStartParameter
            {
                onReturn = () =>
                {
                    tabToggle.isOn = false;
                    HideAlertIcon();
                },
                onSuccess = success =>
                {
                    if (success)
                    {
                        tabToggle.interactable = false;
                        _boostTimeLeftSlider.maxValue = doubleProductionSeconds;
                        _boostTimeLeftSlider.minValue = 0.0f;
                        _boostTimeLeftSlider.value = _boostTimeLeftSlider.maxValue;

                        _boostTimeLeftSlider.gameObject.SetActive(true);
                        _boostTimeLeftText.gameObject.SetActive(true);

                        // The length is passed in hours; for example, 1800 s becomes 0.5.
                        _timeManager.SetEndTime(TimeManager.TimerType.PRODUCTION_BOOST,
                            doubleProductionSeconds / 3600.0f);

                        _currencyManager.UpdateSoftCoinsPerSec();
                    }

                    // Success or not, the tab is switched off and its alert cleared.
                    tabToggle.isOn = false;
                    HideAlertIcon();
                }
            });
    }

    private void Update()
    {
        UpdateTab();
    }
}
