/*
 * Waits until the player can afford the first generator's next level, then builds the
 * first-building tutorial steps and removes only this component. Init reads the price once, so
 * later price changes are not seen. Before Init runs, Update returns early because the generator
 * is null.
 */
using Common.Managers;
using Gameplay.Upgrades.Generator;
using UnityEngine;

public class FirstBuildingTutorialController : MonoBehaviour
{
    private Generator _generator;
    private double _currentPrice = default;
    private TutorialManager _tutorialManager;
    private CurrencyManager _currencyManager;
    private bool _tutorialConstructed = false;

    public void Init(Generator generator)
    {
        _generator = generator;
        _currentPrice = _generator.config.GetGeneratorPriceForNextLevel();
        _tutorialManager = Manager.Get<TutorialManager>();
        _currencyManager = Manager.Get<CurrencyManager>();
    }

    private void Update()
    {
        if (_tutorialConstructed)
        {
            return;
        }
        
        if (_generator == null)
        {
            return;
        }

        if (_currencyManager.softCoins >= _currentPrice)
        {
            _tutorialManager.ConstructFirstBuildingTutorialSteps();
            Destroy(this);
        }
    }
}
