/*
 * Turns tapping into a decaying multiplier meter. Each tap on the TapGenerator raises a slider
 * from 0 toward 1 and shakes the camera, while the slider drains every frame. Each change to the
 * slider value drives the tap multiplier tier, camera shake, overlay alpha, fill image, effect
 * amount and the global Time.timeScale. Without a slider child, Start stops early and Update does
 * nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common.Managers;
using Managers;

public class TapMultiplierController : MonoBehaviour
{
    [SerializeField] private Effect _multiplierEffectPrefab;
    private Effect _effectInstance;

    [SerializeField]
    private float _decreaseSpeed = 0.1f;
    [SerializeField]
    private float _increaseSpeed = 0.2f;
    [SerializeField]
    private ShakePreset _tapShakePreset;
    [SerializeField]
    private ShakePreset _continuousShakePreset;
    [SerializeField]
    private AnimationCurve _timeScale = AnimationCurve.Linear(0,1,1,2);
    [SerializeField]
    private Multiplier[] _multiplierValues;
    
    private Animator _valueAnimator;
    private Slider _multiplierSlider;
    private Image _multiplierFillImage;
    private CanvasGroup _multiplierOverlay;
    private CameraShaker _cameraShaker;
    
    private CurrencyManager _currencyManager;
    private GameManager _gameManager;
    
    private int _multiplier = 1;
    
    [Serializable]
    private struct Multiplier
    {
        public float activeOnPrecentage;
        public int value;
        public Animator bumpAnimator;
    }

    // Start is called before the first frame update
    private void Start()
    {
        _currencyManager = Manager.Get<CurrencyManager>();
        _gameManager = Manager.Get<GameManager>();
        _cameraShaker = CameraShaker.instance;
        _multiplierSlider = GetComponentInChildren<Slider>();
        _multiplierOverlay = GetComponentInChildren<CanvasGroup>();
        
        if (_multiplierSlider == null)
        {
            return;
        }

        if (_gameManager != null)
        {
            // The indexer needs a "TapGenerator" entry, and that generator must already have its
            // listener dictionary.
            _gameManager.generatorReferences["TapGenerator"].generator.StartListening(
                delegate
                {
                    UpdateSlider(); 
                    _tapShakePreset.Activate();
                }, Gameplay.Upgrades.Generator.Generator.Action.INPUT);
        }
        
        _continuousShakePreset.Activate();
        
        SetupSlider();
        
        _effectInstance = Instantiate(_multiplierEffectPrefab);
    }

    // Update is called once per frame
    private void Update()
    {
        if (_multiplierSlider == null)
        {
            return;
        }

        // Time.deltaTime is scaled by the Time.timeScale this component sets, so the drain speeds
        // up as the meter rises. With the default curve, a value of 0.5 gives a scale of 1.5 and
        // drains 0.15 per real second.
        _multiplierSlider.value -= _decreaseSpeed * Time.deltaTime;
    }

    private void UpdateSlider()
    {
        // The slider keeps its value within 0 to 1, so with the default step of 0.2, five taps
        // from empty fill it.
        _multiplierSlider.value += _increaseSpeed;
    }

    private void SetupSlider()
    {
        _multiplierSlider.minValue = 0;
        _multiplierSlider.maxValue = 1;
        _multiplierSlider.value = 0;
        _multiplierSlider.wholeNumbers = false;
        _multiplierFillImage = _multiplierSlider.targetGraphic.GetComponent<Image>();
        
        _multiplierSlider.onValueChanged.AddListener((amount) =>
        {
            MultiplierEvents(amount);
            TryToUpdateShake();
            TryToUpdateOverlay();
            _multiplierFillImage.fillAmount = amount;

            if (_effectInstance != null)
            {
                _effectInstance.SetAmount(amount);
            }
            
            // Time.timeScale is global, so the whole game's scaled time follows the meter. With
            // the default linear curve it goes from 1 when empty to 2 when full.
            Time.timeScale = _timeScale.Evaluate(amount);
        });
    }

    private void MultiplierEvents(float amount)
    {
        // Picks the last entry whose threshold is at or below amount, which needs thresholds in
        // ascending order. Example: thresholds 0, 0.5 and 0.9 with values 1, 2 and 3, at amount
        // 0.6, select index 1 and value 2.
        var activeIndex = 0;
        for (int i = 0; i < _multiplierValues.Length; i++)
        {
            if (amount < _multiplierValues[i].activeOnPrecentage)
            {
                activeIndex = i - 1;
                break;
            }

            activeIndex = i;
        }

        // Only a change of multiplier value triggers a bump, so slider moves inside one tier do
        // nothing.
        if (_multiplier == _multiplierValues[activeIndex].value)
        {
            return;
        }
        
        BumpAnimator(activeIndex);
    }

    private void BumpAnimator(int index)
    {
        // The previous tier's animator is reset before the new one bumps.
        if (_valueAnimator != null)
        {
            _valueAnimator.SetTrigger("Reset");
        }
        
        _valueAnimator = _multiplierValues[index].bumpAnimator;

        if (_valueAnimator != null)
        {
            _valueAnimator.SetTrigger("Bump");
        }
        
        _multiplier = _multiplierValues[index].value;
            
        TryToUpdateTapMultiplier();
    }

    private void TryToUpdateShake()
    {
        if (_cameraShaker != null)
        {
            _cameraShaker.shakeAmount = _multiplierSlider.value;
        }
    }
    
    private void TryToUpdateOverlay()
    {
        if (_multiplierOverlay != null)
        {
            _multiplierOverlay.alpha = _multiplierSlider.value;
        }
    }

    private void TryToUpdateTapMultiplier()
    {
        if (_currencyManager != null)
        {
            _currencyManager.tapMultiplierBoost = _multiplier;
        }
    }
}
