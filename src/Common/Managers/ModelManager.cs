using System.Collections.Generic;
using Common.Model;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Owns the model modules: collects their keys and defaults, asks the model server for tuned
    /// values and, once it answers, lets every module reload.
    /// </summary>
    public class ModelManager : Manager
    {
        /// <summary>
        /// The page of the maker's other games until the model gives another.
        /// </summary>
        public string defaultSOGURL;

        public CurrencyModule currencyModule { get; private set; }
        public GeneratorsModule generatorsModule { get; private set; }
        public UpgradesModule upgradesModule { get; private set; }
        public OffersModule offersModule { get; private set; }
        public StatsModule statsModule { get; private set; }
        public IntrudersModule intrudersModule { get; private set; }
        public IAPModule iapModule { get; private set; }
        public TimeBasedRateUs timeBasedRateUs { get; private set; }
        public SOGModule sog { get; private set; }

        private readonly List<ModelModule> _modules = new List<ModelModule>();
        private ModelSettings _settings;

        /// <summary>
        /// Settings hold the defaults from here on; the downloaded values replace them when the
        /// server answers, and the modules reload once every manager is initialized.
        /// </summary>
        public override void Init()
        {
            _modules.Add(currencyModule = new CurrencyModule());
            _modules.Add(generatorsModule = new GeneratorsModule());
            _modules.Add(upgradesModule = new UpgradesModule());
            _modules.Add(offersModule = new OffersModule());
            _modules.Add(statsModule = new StatsModule());
            _modules.Add(intrudersModule = new IntrudersModule());
            _modules.Add(timeBasedRateUs = new TimeBasedRateUs());
            _modules.Add(sog = new SOGModule(defaultSOGURL));
            _modules.Add(iapModule = new IAPModule());

            ModelDescription description = new ModelDescription();
            foreach (ModelModule module in _modules)
            {
                module.FillModelDescription(description);
            }

            _settings = new ModelSettings(description);
            foreach (ModelModule module in _modules)
            {
                module.settings = _settings;
            }

            ModelServer.Download(OnDownloaded);
        }

        private void OnDownloaded(IDictionary<string, string> values)
        {
            _settings.Apply(values);
            Debug.Log("[model] downloaded " + values.Count + " values");

            AfterInit(() =>
            {
                foreach (ModelModule module in _modules)
                {
                    module.OnModelDownloaded();
                }
            });
        }
    }
}
