/*
 * Reports a batch of player stats at regular intervals. Init caches the managers, reads the
 * interval from the stats module, reports once at once and starts the timer; Update reports again
 * each time the interval passes. The timer uses realtimeSinceStartup, so changes to Time.timeScale
 * neither speed it up nor slow it down.
 */
using System.Collections.Generic;
using Common.Managers;
using Gameplay;
using Managers;
using UnityEngine;

// Keeps track on batch stats
public class StatsReporter : MonoBehaviour
{
    private float _checkingFrequencyInSecs = 60f;

    private float _lastCheckTime = 0f;

    private bool _initialized = false;

    private GameManager _gameManager;
    private ShopManager _shopManager;
    private CurrencyManager _currencyManager;

    public void Init()
    {
        _gameManager = Manager.Get<GameManager>();
        _shopManager = Manager.Get<ShopManager>();
        _currencyManager = Manager.Get<CurrencyManager>();
        
        _checkingFrequencyInSecs = Manager.Get<ModelManager>().statsModule.GetStatsReportTimer();
        
        ReportBatchStats();
        
        _lastCheckTime = Time.realtimeSinceStartup;
        _initialized = true;
    }
    private void Update()
    {
        if (_initialized == false)
        {
            return;
        }
        
        // The comparison is strictly greater: with an interval of 60 and a last check at 100, the
        // next report comes on the first frame after 160.
        if (Time.realtimeSinceStartup > _lastCheckTime + _checkingFrequencyInSecs)
        {
            //Restart the timer
            _lastCheckTime = Time.realtimeSinceStartup;
            ReportBatchStats();
        }
    }

    private void ReportBatchStats()
    {
        // The report sends exactly nine generator levels, so with fewer than nine references it is
        // skipped entirely.
        if (_gameManager.generatorReferences.Count < 9)
        {
            return;
        }

        List<int> totalLevelsCount = new List<int>();
        
        // Levels are collected in dictionary enumeration order, and only the first nine are sent.
        foreach (KeyValuePair<string, GeneratorReferences> generatorRef in _gameManager.generatorReferences)
        {
            totalLevelsCount.Add(generatorRef.Value.generator.config.level);
        }
        
        Manager.Get<StatsManager>().ClickerPlayerBatch(
            totalLevelsCount[0],
            totalLevelsCount[1],
            totalLevelsCount[2],
            totalLevelsCount[3],
            totalLevelsCount[4],
            totalLevelsCount[5],
            totalLevelsCount[6],
            totalLevelsCount[7],
            totalLevelsCount[8],
            _currencyManager.softCoins,
            _currencyManager.hardCoins,
            _currencyManager.eliteCoins,
            _shopManager.softResetCount,
            _shopManager.tapsGeneratorCount,
            _shopManager.tapsNpcsCount,
            _currencyManager.softCoinsPerSec
            );
    }
}
