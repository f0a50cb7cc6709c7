/*
 * Tab toggle that switches the game's building mode. InitTab joins the toggle to its parent's
 * group. Each change writes GameManager.buildingMode, then calls OpenTab, which clears the alert,
 * or CloseTab, which does nothing.
 */
using Common.Managers;
using Managers;
using UnityEngine.UI;

public class BuildingModeTabController : TabController
{
    #region TAB CONTROLLER METHODS

    public override void UpdateTab() { }

    public override void CloseTab() { }

    public override void OpenTab()
    {
        HideAlertIcon();
    }

    public override void InitTab()
    {
        InitButtons();
    }

    #endregion

    private void InitButtons()
    {
        tabToggle = GetComponent<Toggle>();
        tabToggle.group = transform.parent.GetComponent<ToggleGroup>();
        tabToggle.onValueChanged.AddListener(BuildingMode);
    }

    /// <summary>
    /// Called with the new toggle state, so building mode follows the toggle exactly.
    /// </summary>
    private void BuildingMode(bool active)
    {
        var gameManager = Manager.Get<GameManager>();
        gameManager.buildingMode = active;
        
        if (active)
        {
            OpenTab();
        }
        else
        {
            CloseTab();
        }
    }
}
