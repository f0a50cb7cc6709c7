/*
 * Swaps the floor materials under generators as the generators' levels rise. For each configured
 * generator name found in GeneratorManager, Awake hooks that generator's level event. The handler
 * picks a material from floorMaterials by dividing the level by a step interval, with separate
 * intervals for tap and normal generators. The intervals come from ModelManager and can be
 * reloaded through the static InitFromModel, which acts on the last instance that ran Awake.
 */
using Common.Managers;
using Gameplay;
using Gameplay.Upgrades;
using UnityEngine;

public class GeneratorFloorChanger : MonoBehaviour
{
    public Material[] floorMaterials;
    
    public GeneratorFloorConfig[] floorConfigs;
    
    [System.Serializable]
    public class GeneratorFloorConfig
    {
        public string generatorName;
        
        public Renderer[] renderers;
        
        public bool isTapGenerator;
    }
    
    private static GeneratorFloorChanger Instance;
    
    /// <summary>
    /// A mutable holder, so when GetMaterialForLevel raises a zero interval to 1, the change stays
    /// on the shared object.
    /// </summary>
    public class IntervalReference
    {
        public int interval;

        public IntervalReference(int interval)
        {
            this.interval = interval;
        }
    }

    private IntervalReference intervalTap = new IntervalReference(0);
    private IntervalReference intervalNormal = new IntervalReference(0);
    
    void Awake()
    {
        Instance = this;
        
        GeneratorManager generatorManager = Manager.Get<GeneratorManager>();
        if (generatorManager == null)
        {
            Debug.LogError("Manager is null");
            // Returning here attaches no level handlers, so the floors keep their current
            // materials.
            return;
        }
        
        SetInterval();
        
        foreach (GeneratorFloorConfig floorConfig in floorConfigs)
        {
            if (generatorManager.configs.ContainsKey(floorConfig.generatorName))
            {
                GeneratorConfig genConfig = generatorManager.configs[floorConfig.generatorName];
                // The handler reads the interval fields each time it runs. Intervals replaced
                // later by InitFromModel therefore apply from the next level change onward.
                genConfig.onLevelChanged += (level) =>
                {
                    foreach (Renderer r in floorConfig.renderers)
                    {
                        r.material =
                            GetMaterialForLevel(level, floorConfig.isTapGenerator ? intervalTap : intervalNormal);
                    }
                };
                // Fires once now, so each floor shows the material for its generator's current
                // level.
                genConfig.InvokeLevelChanged();
            }
        }
    }

    private void SetInterval()
    {
        // Without a model manager the intervals stay at 0, which GetMaterialForLevel raises to 1.
        if (!Manager.Contains<ModelManager>())
        {
            return;
        }

        intervalTap = new IntervalReference(Manager.Get<ModelManager>().generatorsModule.GetFloorChangerIntervalForTapGenerator());
        intervalNormal = new IntervalReference(Manager.Get<ModelManager>().generatorsModule.GetFloorChangerIntervalForNormalGenerator());
    }

    public static void InitFromModel()
    {
        if (Instance != null)
        {
            Instance.SetInterval();
        }
    }
    
    private Material GetMaterialForLevel(int level, IntervalReference interval)
    {
        if (interval.interval <= 0)
        {
            interval.interval = 1;
        }
        
        // Integer division. With interval 3, levels 0 to 2 give index 0 and level 7 gives 2. With
        // four materials, level 20 gives 6, which is clamped below to 3.
        int materialIndex = level / interval.interval;

        int maxCount = floorMaterials.Length;
        
        if (materialIndex >= maxCount)
        {
            materialIndex = floorMaterials.Length - 1;
        }
        else if(materialIndex < 0)
        {
            // Reached only for negative levels at or below minus the interval, because C# division
            // truncates toward zero (-5 / 3 is -1).
            materialIndex = 0;
        }

        return floorMaterials[materialIndex];
    }
}
