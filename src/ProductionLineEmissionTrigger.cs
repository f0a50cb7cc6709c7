/*
 * On start, passes generatorID to ProductionLineController as the generator count that sets the
 * emission rate.
 */
using Gameplay.Upgrades;
using UnityEngine;

public class ProductionLineEmissionTrigger : MonoBehaviour
{
    public int generatorID = 1;

    void Start()
    {
        ProductionLineController.TryChangeEmmision(generatorID);
    }
}
