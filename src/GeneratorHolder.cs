/*
 * Anchors one generator slot in the scene. It holds the building space, the intruder spawn and
 * destination points, and the slot's UI controller. Prepare stores the generator id and, when a UI
 * prefab is set, instantiates the controller, places it and initializes it with that id. SoftReset
 * later removes the spawned visualization and shows the building space again.
 */
using Gameplay.Upgrades.GeneratorVisualization;
using UnityEngine;

public class GeneratorHolder : MonoBehaviour
{
    public GameObject buildingSpaceTransform;
    public GameObject generatorUIControllerPrefab;
    public Transform intruderDestinationTransform;
    public Transform intruderSpawnTransform;
    [HideInInspector] public IGeneratorUIController generatorUIController;
    private string _generatorId;
    public float uiControllerScale = 1;
    public bool uiControllerOffsetOverride;
    public Vector3 uiControllerOffset = Vector3.zero;
    public Transform uiControllerOffsetTransform;
    public bool hideBuildingSpaceAfterVisualizationSpawn = false;
    
    public void Prepare(string generatorId)
    {
        _generatorId = generatorId;
        if (generatorUIControllerPrefab == null)
        {
            return;
        }
        
        // The controller is parented without keeping its world position, so the prefab's local
        // transform stays relative to the holder before scaling. For example, a local scale of 1
        // with uiControllerScale 0.5 becomes 0.5.
        var uiController = Instantiate(generatorUIControllerPrefab, transform, false);
        uiController.transform.localScale = uiController.transform.localScale * uiControllerScale;
        if (uiControllerOffsetOverride)
        {
            uiController.transform.localPosition = uiControllerOffset;
        }
        else
        {
            // With neither the override nor an offset transform, the controller keeps the prefab's
            // own local position.
            if (uiControllerOffsetTransform != null)
            {
                uiController.transform.position = uiControllerOffsetTransform.position;
            }
        }
        
        generatorUIController = uiController.GetComponent<IGeneratorUIController>();
        generatorUIController.Init(_generatorId);
        
    }

    public void SoftReset()
    {
        //Destroy visualization
        var visualization = GetComponentInChildren<GeneratorVisualization>();
        if (visualization == null)
        {
            return;
        }
        Destroy(visualization.gameObject);
        buildingSpaceTransform.SetActive(true);
        // A holder without a UI controller prefab has no texts to update.
        if (generatorUIController != null)
        {
            generatorUIController.UpdateTexts();
        }
    }

    public void TryHideBuildingSpace()
    {
        if (hideBuildingSpaceAfterVisualizationSpawn)
        {
            buildingSpaceTransform.SetActive(false);
        }
    }
}
