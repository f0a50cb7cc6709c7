using UnityEngine;

/// <summary>
/// The UI above a generator: level, price and production progress, and its buy button.
/// </summary>
public interface IGeneratorUIController
{
    void Init(string generatorId);
    void SetProductionProgress(int value);
    void UpdateTexts();
    void SimulatePressBuyButton();
    GameObject GetGameObject();
}
