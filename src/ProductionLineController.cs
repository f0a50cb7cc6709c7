/*
 * Scales a particle system's emission rate with a generator count. The count divided by
 * maxGeneratorsCount interpolates between materialsMinEmission and materialsMaxEmission. The last
 * instance to run Awake is reached through the static TryChangeEmmision. A shop soft reset drops
 * the rate back to the minimum.
 */
using Common.Managers;
using Managers;
using UnityEngine;

public class ProductionLineController : MonoBehaviour
{
    /// <summary>
    /// Unity's particle module structs write through to their particle system, so setting rate on
    /// this stored copy changes the live emission.
    /// </summary>
    private ParticleSystem.EmissionModule _emissionModule;

    private ShopManager _shopManager;
    private static ProductionLineController _instance;
    
    public float materialsMinEmission = 0.5f;
    public float materialsMaxEmission = 2.2f;

    public int maxGeneratorsCount = 9;


    private void Awake()
    {
        _instance = this;
        
        var particleSystem = GetComponentInChildren<ParticleSystem>();
        if (particleSystem == null)
        {
            Debug.LogError("particleSystem is null");
            return;
        }

        _emissionModule = particleSystem.emission;
        
        _shopManager = Manager.Get<ShopManager>();
        if (_shopManager != null)
        {
            _shopManager.onSoftReset += OnSoftReset;
        }

        ChangeEmission(0);
    }
    
    private void OnDestroy()
    {
        if (_shopManager != null)
        {
            _shopManager.onSoftReset -= OnSoftReset;
        }
    }

    private void OnSoftReset()
    {
        ChangeEmission(0);
    }

    void ChangeEmission(int generatorsCount)
    {
        // Mathf.Lerp clamps t to the range 0 to 1. Example: 3 of 9 gives 0.5 + 1.7 × 0.333, about
        // 1.07; 12 of 9 stays at 2.2.
        _emissionModule.rate = Mathf.Lerp(materialsMinEmission, materialsMaxEmission, generatorsCount / (float)maxGeneratorsCount);
    }

    public static void TryChangeEmmision(int generatorsCount)
    {
        if (_instance != null)
        {
            _instance.ChangeEmission(generatorsCount);
        }
        else
        {
            Debug.LogError("ProductionLineController.Instance is null");
        }
    }
}
