/*
 * Drives the on-screen panel for one generator, switching every frame between a production view
 * and two purchase views depending on building mode and whether soft coins cover the next level's
 * price. Init must run first: it resolves the managers and the generator, and Update does nothing
 * until the generator is set. Holding the buy button starts a self-restarting coroutine that buys
 * one level per cycle. The delay between purchases comes from an animation curve evaluated on how
 * long the button has been held. Leaving the affordable view stops that loop and resets the hold
 * timer. Colours come from three palettes in GeneratorUIConfig.
 */
using System.Collections;
using Common.GameUI;
using Common.Managers;
using Gameplay.Upgrades.Generator;
using Managers;
using Misc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ThemeParkGeneratorUIController : MonoBehaviour, IGeneratorUIController
{
    /// <summary>
    /// Filled through string.Format, so level 3 gives "LVL 3".
    /// </summary>
    private const string FORMAT_LEVEL = "LVL {0}";
    private const string FORMAT_PRICE = "$ {0}";
    private const string FORMAT_INCOME = "{0}/s";

    [SerializeField] private GameObject productionModeContent;
    [SerializeField] private GameObject notAvailableToPurchaseModeContent;
    [SerializeField] private GameObject availableToPurchaseModeContent;

    [SerializeField] private Slider productionModeSlider;
    [SerializeField] private TMP_Text valueText;
    [SerializeField] private TMP_Text levelText;
    [SerializeField] private SimpleRepeatButton buyButton;

    [SerializeField] private GeneratorUIConfig colors;

    /// <summary>
    /// Maps seconds held to the delay before the next repeated purchase. With the default linear
    /// curve, a hold of 0.25 s gives a 0.25 s wait.
    /// </summary>
    [SerializeField]
    private AnimationCurve smoothBuyOut = AnimationCurve.Linear(0, 0, 1, 1);

    /// <summary>
    /// Recomputed at the start of every Update, never kept between frames.
    /// </summary>
    private CanvasMode canvasMode;
    /// <summary>
    /// Seconds the buy coroutine waits before buying again. It is read when the coroutine yields,
    /// so it follows the latest curve value.
    /// </summary>
    private float _buyOutDelay = 1;
    /// <summary>
    /// Seconds the buy button has been held while the panel shows the affordable view. It is reset
    /// to zero on release and whenever the buy loop is stopped.
    /// </summary>
    private float _upgradePressTimer;
    private Generator _generator;
    private CurrencyManager _currencyManager;
    private GameManager _gameManager;
    private ShopManager _shopManager;
    /// <summary>
    /// Handle to the most recently started buy cycle. Each cycle replaces it, so stopping it ends
    /// the chain.
    /// </summary>
    private Coroutine _buyOutCoroutine;
    private double _currentPrice;
    private double _currentIncome;
    private ScaleBump _generatorScaleBumper;
    private BuildingParticles _generatorBuildingParticles;

    private enum CanvasMode
    {
        Production,
        AvailableToPurchase,
        NotAvailableToPurchase
    }

    [System.Serializable]
    public class GeneratorUIConfig
    {
        public Image shadow1;
        public Image shadow2;
        public Image shadow3;
        public Image levelBar;
        public Image priceBar;
        public Image plusBar;

        public Color buildModeShadow1;
        public Color buildModeShadow2;
        public Color buildModeShadow3;
        public Color buildModeLevelBg;
        public Color buildModePriceBg;
        public Color buildModeLevelFont;
        public Color buildingModePriceFont;

        public Color normalModeShadow1;
        public Color normalModeShadow2;
        public Color normalModeShadow3;
        public Color normalModeLevelBG;
        public Color normalModePriceBg;

        public Color normalModeLevelFont;
        public Color normalModePriceFont;

        public void SetBuildingModeColors(TMP_Text level, TMP_Text price)
        {
            level.color = buildModeLevelFont;
            price.color = buildingModePriceFont;
            
            shadow1.color = buildModeShadow1;
            shadow2.color = buildModeShadow2;
            shadow3.color = buildModeShadow3;
            levelBar.color = buildModeLevelBg;
            priceBar.color = buildModePriceBg;
            plusBar.color = buildModePriceBg;
        }

        public void SetNormalModeColors(TMP_Text level, TMP_Text price)
        {
            level.color = normalModeLevelFont;
            price.color = normalModePriceFont;
            
            shadow1.color = normalModeShadow1;
            shadow2.color = normalModeShadow2;
            shadow3.color = normalModeShadow3;
            levelBar.color = normalModeLevelBG;
            priceBar.color = normalModePriceBg;
            plusBar.color = normalModePriceBg;
        }
        
        /// <summary>
        /// Mixed palette used for a level-0 generator outside building mode. Shadow1 and the price
        /// and plus bars take build colours, while everything else takes normal colours.
        /// </summary>
        public void SetNormalModeColorsForBuildingSpace(TMP_Text level, TMP_Text price)
        {
            level.color = normalModeLevelFont;
            price.color = normalModePriceFont;
            
            shadow1.color = buildModeShadow1;
            shadow2.color = normalModeShadow2;
            shadow3.color = normalModeShadow3;
            levelBar.color = normalModeLevelBG;
            priceBar.color = buildModePriceBg;
            plusBar.color = buildModePriceBg;
        }
    }

    /// <summary>
    /// Must be called before the panel updates, since Update and UpdateTexts read _generator. It
    /// ends by filling in the level and price texts immediately.
    /// </summary>
    public void Init(string generatorId)
    {
        _currencyManager = Manager.Get<CurrencyManager>();
        _gameManager = Manager.Get<GameManager>();
        _shopManager = Manager.Get<ShopManager>();

        _generator = _gameManager.generatorReferences[generatorId].generator;
        UpdateTexts();
    }

    public void SetProductionProgress(int value)
    {
        // The slider's value is a float, so the int passed in is converted when assigned.
        // UpdateProduction keeps adding to this value every frame afterward.
        productionModeSlider.value = value;
    }

    public void SimulatePressBuyButton()
    {
        // Builds a PointerEventData tied to the current EventSystem and hands it to the buy
        // button's pointer-down handler, as a real press would.
        buyButton.OnPointerDown(new PointerEventData(EventSystem.current));
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
    
    private void Awake()
    {
        // Evaluating the curve before starting means the first wait already reflects any
        // accumulated hold time. With timer 0 and the linear default, that wait is zero.
        buyButton.onFingerDown = fingerId =>
        {
            _buyOutDelay = smoothBuyOut.Evaluate(_upgradePressTimer);
            _buyOutCoroutine = StartCoroutine(SmoothBuyUpgrade());
        };

        buyButton.onFingerUp = fingerId =>
        {
            // Releasing ends the current cycle and restarts the curve from zero for the next hold.
            if (_buyOutCoroutine != null)
            {
                _upgradePressTimer = 0;
                StopCoroutine(_buyOutCoroutine);
            }
        };
    }

    private void Update()
    {
        if (_generator == null) return;
        
        if (!_gameManager.buildingMode)
        {
            canvasMode = CanvasMode.Production;
        }
        else
        {
            _currentPrice = _generator.config.GetGeneratorPriceForNextLevel();

            // Equality counts as affordable: a price of 100 with exactly 100 soft coins shows the
            // purchase view.
            canvasMode = _currentPrice <= _currencyManager.softCoins ? CanvasMode.AvailableToPurchase : CanvasMode.NotAvailableToPurchase;
        }

        switch (canvasMode)
        {
            case CanvasMode.Production:
                UpdateProduction();
                break;
            
            case CanvasMode.AvailableToPurchase:
                UpdateAvailableToPurchase();
                break;
            
            case CanvasMode.NotAvailableToPurchase:
                UpdateNotAvailableToPurchase();
                break;
        }
    }
    
    private void UpdateProduction()
    {
        // Level 0 has nothing to produce, so the unavailable content is shown with the
        // building-space palette and the income update is skipped.
        if (_generator.config.level == 0)
        {
            SetContentElementsEnabled(false, false, true, false);
            colors.SetNormalModeColorsForBuildingSpace(levelText, valueText);
            return;
        }

        // Only true on the first frame after switching back from a purchase view. This is when any
        // running buy loop is stopped, the scale is restored and the normal palette is reapplied.
        if (!productionModeContent.activeSelf)
        {
            if (_buyOutCoroutine != null)
            {
                _upgradePressTimer = 0;
                availableToPurchaseModeContent.transform.localScale = Vector3.one;
                StopCoroutine(_buyOutCoroutine);
            }

            colors.SetNormalModeColors(levelText, valueText);   
        }
        
        SetContentElementsEnabled(true, false, false, false);
        
        _currentIncome = _generator.config.GetIncomeAmount();

        levelText.text = FormatLevelText(_generator.config.level.ToString());

        productionModeSlider.maxValue = (float) _currentIncome;
        // Adds income divided by speed per second, so the bar fills in `speed` seconds. For
        // example, income 10 and speed 2 add 5 per second against a maximum of 10, which fills it
        // in 2 seconds.
        productionModeSlider.value += (float) _currentIncome / _generator.config.speed * Time.deltaTime;

        valueText.text = FORMAT_INCOME.Formatted(_currentIncome.ToFormattedString("0.00"));
    }

    private void UpdateAvailableToPurchase()
    {
        // Keeps the repeat delay following the curve at the time the button has been held.
        if (buyButton.pressed)
        {
            // This runs before the early return below, so the hold time keeps growing on every
            // frame the view stays up.
            _upgradePressTimer += Time.deltaTime;
            _buyOutDelay = smoothBuyOut.Evaluate(_upgradePressTimer);
        }
        
        // Colours, content and texts are only set when entering this view. Price changes after a
        // purchase reach the text through UpdateTexts instead.
        if (availableToPurchaseModeContent.activeSelf) return;
        colors.SetBuildingModeColors(levelText, valueText);
        
        // This is the only view that enables the buy button.
        SetContentElementsEnabled(false, true, false, true);
        
        levelText.text = FormatLevelText(_generator.config.level.ToString());
        valueText.text = FORMAT_PRICE.Formatted(_currentPrice.ToFormattedString("0.00"));
    }

    private void UpdateNotAvailableToPurchase()
    {
        // Entry work runs once. Stopping the loop here prevents purchases continuing once coins
        // fall below the price.
        if (notAvailableToPurchaseModeContent.activeSelf) return;
        
        if (_buyOutCoroutine != null)
        {
            _upgradePressTimer = 0;
            availableToPurchaseModeContent.transform.localScale = Vector3.one;
            StopCoroutine(_buyOutCoroutine);
        }

        colors.SetBuildingModeColors(levelText, valueText);
        
        SetContentElementsEnabled(false, false, true, false);
        
        levelText.text = FormatLevelText(_generator.config.level.ToString());
        valueText.text = FORMAT_PRICE.Formatted(_currentPrice.ToFormattedString("0.00"));
    }

    /// <summary>
    /// SetActive and enabled are only touched when the state differs, so calling this every frame
    /// costs only comparisons. The buyButton parameter shadows the field, hence this.buyButton
    /// below.
    /// </summary>
    private void SetContentElementsEnabled(bool production, bool availableToPurchase, bool notAvailableToPurchase, bool buyButton)
    {
        if (productionModeContent.activeSelf != production)
        {
            productionModeContent.SetActive(production);
        }
        
        if (availableToPurchaseModeContent.activeSelf != availableToPurchase)
        {
            availableToPurchaseModeContent.SetActive(availableToPurchase);
        }
        
        if (notAvailableToPurchaseModeContent.activeSelf != notAvailableToPurchase)
        {
            notAvailableToPurchaseModeContent.SetActive(notAvailableToPurchase);
        }

        if (this.buyButton.enabled != buyButton)
        {
            this.buyButton.enabled = buyButton;
        }
    }

    private IEnumerator SmoothBuyUpgrade()
    {
        // Each cycle buys first and then waits, so the first level is bought on the same frame as
        // the press.
        _shopManager.BuyGenerator(_generator.config.id);
        UpdateTexts();

        // Looked up from the parent's children until found, then cached. While none exists, the
        // search is repeated on every purchase.
        if (_generatorScaleBumper == null)
        {
            _generatorScaleBumper = transform.parent.GetComponentInChildren<ScaleBump>();
        }
        
        if (_generatorScaleBumper != null)
        {
            _generatorScaleBumper.Bump();
        }
        
        if (_generatorBuildingParticles == null)
        {
            _generatorBuildingParticles = transform.parent.GetComponentInChildren<BuildingParticles>();
        }
        
        if (_generatorBuildingParticles != null)
        {
            _generatorBuildingParticles.Play();
        }

        yield return new WaitForSeconds(_buyOutDelay);

        // Restarts itself as a fresh coroutine and stores the new handle, so the release handler
        // stops the newest cycle rather than a finished one.
        _buyOutCoroutine = StartCoroutine(SmoothBuyUpgrade());
    }
    
    private void CanBeAnimated()
    {
    }

    public void UpdateTexts()
    {
        string level = _generator.config.level.ToString();
        // Also refreshes the cached price that Update compares against soft coins.
        _currentPrice = _generator.config.GetGeneratorPriceForNextLevel();
        string price = _currentPrice.ToFormattedString("0.00");

        levelText.text = FormatLevelText(level);
        valueText.text = FORMAT_PRICE.Formatted(price);
    }

    private string FormatLevelText(string level)
    {
        return string.Format(FORMAT_LEVEL, level);
    }
    
    /// <summary>
    /// Editor context-menu entries on the component, used to preview each palette on the assigned
    /// images and texts.
    /// </summary>
    [ContextMenu("Apply Normal Colors")]
    private void ApplyNormalColors()
    {
        colors.SetNormalModeColors(levelText, valueText);
    }
    
    [ContextMenu("Apply Normal Colors For Building Space")]
    private void ApplyNormalColorsForBuildingSpace()
    {
        colors.SetNormalModeColorsForBuildingSpace(levelText, valueText);
    }
    
    [ContextMenu("Apply BuildingMode Colors")]
    private void ApplyBuildingModeColors()
    {
        colors.SetBuildingModeColors(levelText, valueText);
    }
}
