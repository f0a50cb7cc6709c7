using System.Collections.Generic;
using Gameplay.Intruders;
using Managers;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Sends groups of intruders from a pool to built generators: after the first-start timer on
    /// a first launch, at once when the game was away for the offline timer, then every online
    /// timer. Killing one pays the model's rewards.
    /// </summary>
    public class IntrudersManager : Manager
    {
        private const string FIRST_START_KEY = "intruders.first.start.done";

        /// <summary>The kinds of intruder; a pooled one is reused once it is inactive.</summary>
        public IntruderLogic[] intruderPrefabs = new IntruderLogic[0];
        /// <summary>Where intruders (and customers) come out.</summary>
        public Transform[] mineShafts = new Transform[0];

        /// <summary>Called with each intruder sent out.</summary>
        public System.Action<IntruderLogic> onIntruderSpawned;

        private readonly List<IntruderLogic> _pool = new List<IntruderLogic>();

        private float _globalProductionTime;
        private float _mineShaftBoost;
        private float _hardDropChance;
        private int _hardDropAmount;
        private int _onlineSpawnTimer;
        private int _offlineSpawnTimer;
        private int _firstStartSpawnTimer;
        private int _groupSize;

        private bool _running;
        private float _timeToNextGroup;

        /// <summary>
        /// Reads the spawn timers, group size and kill rewards from the model.
        /// </summary>
        public void LoadFromModel()
        {
            IntrudersModule module = Get<ModelManager>().intrudersModule;
            _globalProductionTime = module.GetKillingIntruderGlobalProductionTime();
            _mineShaftBoost = module.GetKillingIntruderMineShaftBoost();
            _hardDropChance = module.GetKillingIntruderHardDropChance();
            _hardDropAmount = module.GetKillingIntruderHardDropAmount();
            _onlineSpawnTimer = module.GetIntruderOnlineSpawnTimer();
            _offlineSpawnTimer = module.GetIntruderOfflineSpawnTimer();
            _firstStartSpawnTimer = module.GetIntruderFirstStartSpawnTimer();
            _groupSize = module.GetIntruderGroupSize();
        }

        /// <summary>
        /// Starts the spawn timer for this session; called when gameplay starts.
        /// </summary>
        public void InitIntruders()
        {
            TimeManager timeManager = Get<TimeManager>();

            if (PlayerPrefs.GetInt(FIRST_START_KEY, 0) == 0)
            {
                PlayerPrefs.SetInt(FIRST_START_KEY, 1);
                _timeToNextGroup = _firstStartSpawnTimer;
            }
            else
            {
                _timeToNextGroup = timeManager.elapsedSeconds >= _offlineSpawnTimer ? 0 : _onlineSpawnTimer;
            }

            timeManager.onReturnedFromPause -= OnReturnedFromPause;
            timeManager.onReturnedFromPause += OnReturnedFromPause;
            _running = true;
        }

        /// <summary>
        /// A random mine shaft, or this object's transform when none is set.
        /// </summary>
        public Transform GetRandomMineShaft()
        {
            if (mineShafts.Length == 0)
            {
                return transform;
            }

            return mineShafts[Random.Range(0, mineShafts.Length)];
        }

        /// <summary>
        /// Pays the kill: the global income of the model's production seconds (more with the
        /// killing-monsters upgrade), mine shaft progress in percent of a level, and by chance
        /// hard coins.
        /// </summary>
        public void IntruderKilled(IntruderLogic intruder)
        {
            CurrencyManager currencyManager = Get<CurrencyManager>();
            ShopManager shopManager = Get<ShopManager>();

            double soft = currencyManager.softCoinsPerSec * _globalProductionTime * (1 + currencyManager.killingMonstersTimeBoost);
            if (soft > 0)
            {
                currencyManager.AddSoft(soft);
            }

            shopManager.mineShaftLevelProgress += _mineShaftBoost / 100f;
            if (shopManager.mineShaftLevelProgress >= 1f)
            {
                shopManager.mineShaftLevelProgress = 0;
                Get<AchievementManager>().RegisterEvent(AchievementType.LevelGathered, 1);
                ++shopManager.mineShaftLevel;
                currencyManager.UpdateSoftCoinsPerSec();
            }

            if (Random.value < _hardDropChance)
            {
                currencyManager.AddHard(_hardDropAmount);
            }

            Debug.Log("[intruders] intruder killed: +" + soft.ToFormattedString() + " soft");
        }

        /// <summary>
        /// Takes every intruder off the map and restarts the online timer (soft reset).
        /// </summary>
        public void Reset()
        {
            foreach (IntruderLogic intruder in _pool)
            {
                if (intruder != null)
                {
                    intruder.gameObject.SetActive(false);
                }
            }

            _timeToNextGroup = _onlineSpawnTimer;
        }

        /// <summary>
        /// A group that is due waits until a generator has been built.
        /// </summary>
        private void Update()
        {
            if (!_running)
            {
                return;
            }

            _timeToNextGroup -= Time.deltaTime;
            if (_timeToNextGroup > 0 || Get<GameManager>().GetGeneratorsCount() == 0)
            {
                return;
            }

            SpawnGroup();
            _timeToNextGroup = _onlineSpawnTimer;
        }

        private void OnReturnedFromPause(int elapsedSeconds)
        {
            if (elapsedSeconds >= _offlineSpawnTimer)
            {
                _timeToNextGroup = 0;
            }
        }

        private void SpawnGroup()
        {
            GameManager gameManager = Get<GameManager>();

            for (int i = 0; i < _groupSize; i++)
            {
                IntruderLogic intruder = GetIntruder();
                if (intruder == null)
                {
                    return;
                }

                GeneratorReferences target = gameManager.GetRandomGenerator();
                intruder.transform.position = GetRandomMineShaft().position;
                intruder.Init(this, target.visualizationConfig.generatorPositionHolder);

                if (onIntruderSpawned != null)
                {
                    onIntruderSpawned(intruder);
                }
            }
        }

        /// <summary>
        /// An inactive pooled intruder, else a new one of a random kind (awake, before its Init).
        /// </summary>
        private IntruderLogic GetIntruder()
        {
            foreach (IntruderLogic pooled in _pool)
            {
                if (pooled != null && !pooled.gameObject.activeSelf)
                {
                    return pooled;
                }
            }

            if (intruderPrefabs.Length == 0)
            {
                return null;
            }

            IntruderLogic prefab = intruderPrefabs[Random.Range(0, intruderPrefabs.Length)];
            IntruderLogic intruder = Instantiate(prefab, transform, false);
            intruder.gameObject.SetActive(true);
            _pool.Add(intruder);
            return intruder;
        }
    }
}
