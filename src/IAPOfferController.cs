/*
 * Drives the HUD button that advertises the active promo offer with a countdown; clicking it opens
 * the IAP shop state. Each frame UpdateTimer hides this button and the connector's add-coins
 * button while the store controller is missing or there are no promo products. Otherwise it shows
 * the add-coins button and hides the offer once the active promo is bought. It asks for a new
 * promo when the promo timer runs out, and otherwise shows the time left.
 */
using Common.Managers;
using Common.Managers.States;
using Gameplay;
using Managers;
using States;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IAPOfferController : MonoBehaviour
{
    [SerializeField] Button _iapOfferButton;
    [SerializeField] TMP_Text _timerText;

    private GameplayStateConnector _gameplayStateConnector;
    private TimeManager _timeManager;
    
    #region TMONOBEHAVIOUR METHODS

    private void Start()
    {
        // The current state must be a GameplayState when Start runs, or the cast throws.
        _gameplayStateConnector = ((GameplayState) Manager.Get<StateMachineManager>().currentState).getConnector;
        _timeManager = Manager.Get<TimeManager>();

        _iapOfferButton.onClick.AddListener(ShowShopWindow);
    }

    #endregion

    #region PRIVATE METHODS

    private void ShowShopWindow()
    {
        // Same gate as in UpdateTimer, so a click does nothing while the store is not ready.
        if (IAPStoreManager.Instance.StoreController == null ||
            IAPStoreManager.Instance.promoProducts.Count == 0) return;

        var stateMachineManager = Manager.Get<StateMachineManager>();

        stateMachineManager.PushState<IAPShopState>(null);
    }

    private void Update()
    {
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        if (IAPStoreManager.Instance.StoreController == null || IAPStoreManager.Instance.promoProducts.Count == 0)
        {
            // The activeSelf checks keep SetActive from being called again every frame.
            if(_iapOfferButton.gameObject.activeSelf) _iapOfferButton.gameObject.SetActive(false);
            if(_gameplayStateConnector.addMoreCoinsButton.gameObject.activeSelf) _gameplayStateConnector.addMoreCoinsButton.gameObject.SetActive(false);
            return;
        }
        else
        {
            if(!_gameplayStateConnector.addMoreCoinsButton.gameObject.activeSelf) _gameplayStateConnector.addMoreCoinsButton.gameObject.SetActive(true);    
        }

        var promoProductConfig = IAPStoreManager.Instance.activePromoProductConfig;

        if (promoProductConfig.productBought)
        {
            if(_iapOfferButton.gameObject.activeSelf) _iapOfferButton.gameObject.SetActive(false);
            return;
        }

        var timeLeft = _timeManager.GetTimeLeftFor(TimeManager.TimerType.IAP_PROMO);

        if (timeLeft.TotalSeconds <= 0)
        {
            // Returns without touching the button; the next frame reads the new active config and
            // timer.
            IAPStoreManager.Instance.SetNewPromoProduct();
            return;
        }

        if(!_iapOfferButton.gameObject.activeSelf) _iapOfferButton.gameObject.SetActive(true);
        
        // Same ranges as the boost tab: 90 s shows "1 m 30 s" and 5400 s shows "1 h 30 m".
        if (timeLeft.TotalSeconds <= 60.0d)
        {
            _timerText.text = "{0} s".Formatted(timeLeft.Seconds);
        }
        else if (timeLeft.TotalSeconds <= 3600.0d)
        {
            _timerText.text = "{0} m {1} s".Formatted(timeLeft.Minutes, timeLeft.Seconds);
        }
        else
        {
            _timerText.text = "{0} h {1} m".Formatted(timeLeft.Hours, timeLeft.Minutes);
        }
    }

    #endregion
    
    
}
