using Gameplay.Upgrades.Generator;
using Gameplay.Upgrades.GeneratorVisualization;

namespace Managers
{
    /// <summary>
    /// A generator together with the scene entry that shows it.
    /// </summary>
    public class GeneratorReferences
    {
        public Generator generator;
        public GeneratorVisualizationConfig visualizationConfig;
    }
}
