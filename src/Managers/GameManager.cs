/*
 * Pairs each serialized visualization entry with a Generator built from GeneratorManager's config
 * of the same name, then places scene objects for generators that should be visible.
 * InitGenerators needs GeneratorManager's configs to be loaded. The generatorReferences table is
 * the shared lookup other managers, such as CurrencyManager, read for income; GetGeneratorsCount
 * and GetRandomGenerator consider only built, upgradeable generators.
 */
using System;
using System.Collections.Generic;
using Common.Managers;
using Gameplay;
using Gameplay.Upgrades;
using Gameplay.Upgrades.Generator;
using Gameplay.Upgrades.GeneratorVisualization;
using System.Linq;
using UnityEngine;

namespace Managers
{
    public class GameManager : Manager
    {
        public bool buildingMode = false;
        public Dictionary<string, GeneratorReferences> generatorReferences = new Dictionary<string, GeneratorReferences>();

        [SerializeField] private GeneratorVisualizationConfig[] _generatorVisualizationList;

        private GeneratorManager _generatorManager;


        /// <summary>
        /// Lists GeneratorManager as the manager this one relies on, the one Init fetches.
        /// </summary>
        public override Type[] GetDependencies()
        {
            return new Type[] { typeof(GeneratorManager) };
        }

        public override void Init()
        {
            _generatorManager = Get<GeneratorManager>();
			GetComponent<StatsReporter>().Init();
        }

        public void InitGenerators()
        {
            for (int i = 0; i < _generatorVisualizationList.Length; i++)
            {
                // generatorName must match a config id in GeneratorManager or the lookup throws;
                // Add below also throws on a repeated name.
                var generator = new Generator(_generatorManager.configs[_generatorVisualizationList[i].generatorName]);
                var refs = new GeneratorReferences()
                {
                    generator = generator,
                    visualizationConfig = _generatorVisualizationList[i]
                };

                generatorReferences.Add(_generatorVisualizationList[i].generatorName, refs);

                // Only the first listed generator gets the build tutorial, and only while it is
                // unbuilt.
                if (i == 0 && refs.generator.config.level == 0)
                {
                    FirstBuildingTutorialController ftc =
                        _generatorVisualizationList[i].generatorPositionHolder.gameObject.AddComponent<FirstBuildingTutorialController>();
                    ftc.Init(refs.generator);
                }
            }

            foreach (string id in generatorReferences.Keys)
            {
                GeneratorReferences grefs = generatorReferences[id];
                // Every holder is prepared; upgradeable generators spawn only once built,
                // non-upgradeable ones always.
                grefs.visualizationConfig.generatorPositionHolder.Prepare(grefs.generator.config.id);
                if (grefs.generator.config.upgradeable)
                {
                    if (generatorReferences[id].generator.config.level > 0)
                    {
                        SpawnGenerator(id);
                    }
                }
                else
                {
                    SpawnGenerator(id);
                }
            }
        }

        public void SpawnGenerator(string id)
        {
            GeneratorVisualizationConfig generatorVisualizationConfig = generatorReferences[id].visualizationConfig;
            if (generatorVisualizationConfig.visualizationObject != null)
            {
                // Passing false keeps the prefab's local transform under the holder instead of its
                // world position.
                GameObject spawnedGO = Instantiate(generatorVisualizationConfig.visualizationObject.gameObject,
                        generatorVisualizationConfig.generatorPositionHolder.transform, false);
                
                if (spawnedGO == null) return;
                
                generatorVisualizationConfig.generatorPositionHolder.TryHideBuildingSpace();

                GeneratorVisualization generatorVisualization = spawnedGO.GetComponent<GeneratorVisualization>();
                generatorVisualization.Init(id, generatorVisualizationConfig.generatorOutputName);
            }
            else
            {
                // Without a prefab, a GeneratorVisualization must already sit under the position
                // holder; it is only initialised.
                generatorVisualizationConfig.generatorPositionHolder.GetComponentInChildren<GeneratorVisualization>().Init(id, generatorVisualizationConfig.generatorOutputName);
            }
        }

        public GeneratorReferences GetRandomGenerator()
        {
            // The filter matches GetGeneratorsCount. With no unlocked generator, Next(0, 0)
            // returns 0 and ElementAt throws, so callers need at least one.
            IEnumerable<GeneratorReferences> unlockedGenerators = generatorReferences.Values.Where((refs, index) => refs.generator.config.level > 0 && refs.generator.config.upgradeable);
            System.Random random = new System.Random();
            return unlockedGenerators.ElementAt(random.Next(0, unlockedGenerators.Count()));
        }

        public int GetGeneratorsCount()
        {
            int i = 0;
            foreach (GeneratorReferences refs in generatorReferences.Values)
            {
                if (refs.generator.config.level > 0 && refs.generator.config.upgradeable)
                {
                    i++;
                }
            }
            return i;
        }
    }
}
