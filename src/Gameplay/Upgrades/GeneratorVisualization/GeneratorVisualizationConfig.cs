using System;
using UnityEngine;

namespace Gameplay.Upgrades.GeneratorVisualization
{
    /// <summary>
    /// Where a generator stands in the scene and what it looks like: generatorName is the id of
    /// its config, visualizationObject the prefab spawned on its holder (none: the holder already
    /// holds one), generatorOutputName the generator its output goes to.
    /// </summary>
    [Serializable]
    public class GeneratorVisualizationConfig
    {
        public string generatorName;
        public GeneratorHolder generatorPositionHolder;
        public GameObject visualizationObject;
        public string generatorOutputName;
    }
}
