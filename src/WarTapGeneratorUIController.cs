/*
 * Shows a war-theme tap generator's figures in its UI. Init must run first: it resolves the
 * managers, looks up the generator by id and writes the next-level price. After that, Update
 * rewrites the same value text every frame with the current tap income. GeneratorUIConfig switches
 * the UI between two color sets, one for normal mode and one for build mode.
 */
using Common.Managers;
using Gameplay.Upgrades.Generator;
using Gameplay.Upgrades;
using Gameplay.Upgrades.GeneratorVisualization;
using Managers;
using UnityEngine;
using UnityEngine.UI;
using Misc;
using TMPro;

public class WarTapGeneratorUIController : MonoBehaviour, IGeneratorUIController
{
    
    private const string FORMAT_PRICE = "$ {0}";
    private const string FORMAT_INCOME = "{0}";

    [SerializeField] private TMP_Text valueText;
    [SerializeField] private TMP_Text levelText;

    /// <summary>
    /// Null until Init runs, which keeps Update from doing anything before setup.
    /// </summary>
    private Gameplay.Upgrades.Generator.Generator _generator;
    private CurrencyManager _currencyManager;
    private GameManager _gameManager;
    private ShopManager _shopManager;
    private double _currentPrice;
    private double _currentIncome;

    /// <summary>
    /// Holds the images and two matching color sets. Each Set method recolors both texts, both
    /// shadows and both bars in one call.
    /// </summary>
    [System.Serializable]
    public class GeneratorUIConfig
    {
        public UnityEngine.UI.Image shadow1;
        public UnityEngine.UI.Image shadow2;
        public UnityEngine.UI.Image levelBar;
        public UnityEngine.UI.Image priceBar;


        public Color buildModeShadow1;
        public Color buildModeShadow2;
        public Color buildModeLevelBg;
        public Color buildModePriceBg;
        public Color buildModeLevelFont;
        public Color buildingModePriceFont;


        public Color normalModeShadow1;
        public Color normalModeShadow2;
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
            levelBar.color = buildModeLevelBg;
            priceBar.color = buildModePriceBg;
        }

        public void SetNormalModeColors(TMP_Text level, TMP_Text price)
        {
            level.color = normalModeLevelFont;
            price.color = normalModePriceFont;
            shadow1.color = normalModeShadow1;
            shadow2.color = normalModeShadow2;
            levelBar.color = normalModeLevelBG;
            priceBar.color = normalModePriceBg;
        }
    }

    [SerializeField] private GeneratorUIConfig colors;

    public void Init(string generatorId)
    {
        _currencyManager = Common.Managers.Manager.Get<CurrencyManager>();
        _gameManager = Common.Managers.Manager.Get<GameManager>();
        _shopManager = Common.Managers.Manager.Get<ShopManager>();

        // Looks the generator up by generatorId, so its reference must already be registered in
        // GameManager's generatorReferences.
        _generator = _gameManager.generatorReferences[generatorId].generator;

        UpdateTexts();
        
        // Normal colors are the starting look; build-mode colors are applied through
        // ApplyBuildingModeColors.
        colors.SetNormalModeColors(levelText, valueText);
    }

    public void SetProductionProgress(int value)
    {

    }

    public void SimulatePressBuyButton()
    {
        
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    private void Update()
    {
        if (_generator == null)
        {
            return;
        }
        
        UpdateProduction();
    }
    
    private void UpdateProduction()
    {
        _currentIncome = CaluclateIncomeAmount();
        // Writes into the same text field as UpdateTexts, so once a generator is set, this income
        // replaces the price on the next frame.
        valueText.text = FORMAT_INCOME.Formatted(_currentIncome.ToFormattedString("0.00"));
    }

    public void UpdateTexts()
    {
        // This is the price of the generator's next level, not its current one.
        _currentPrice = _generator.config.GetGeneratorPriceForNextLevel();
        string priceString = _currentPrice.ToFormattedString("0.00");

        valueText.text = FORMAT_PRICE.Formatted(priceString);
    }

    private double CaluclateIncomeAmount()
    {
        // The production boost is added before the multiplier, so the multiplier scales it too.
        // Example: income 2, boost 0.5 and multiplier 3 give (2 + 0.5) × 3 = 7.5.
        double generatorIncome = _generator.config.GetIncomeAmount() +
                                 _currencyManager.tapIncomeProductionBoost;
        generatorIncome *= _currencyManager.tapMultiplierBoost;

        return generatorIncome;
    }

    /// <summary>
    /// These editor context menu items preview the two color sets on the current texts and images.
    /// </summary>
    [ContextMenu("Apply Normal Colors")]
    private void ApplyNormalColors()
    {
        colors.SetNormalModeColors(levelText, valueText);
    }
    
    [ContextMenu("Apply BuildingMode Colors")]
    private void ApplyBuildingModeColors()
    {
        colors.SetBuildingModeColors(levelText, valueText);
    }
}
