using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tab of the gameplay screen: a toggle that opens it, and an alert icon that calls for the
/// player's attention.
/// </summary>
public abstract class TabController : MonoBehaviour
{
    public GameObject alertIcon;

    protected Toggle tabToggle;

    public abstract void UpdateTab();
    public abstract void CloseTab();
    public abstract void OpenTab();
    public abstract void InitTab();

    protected void ShowAlertIcon()
    {
        if (alertIcon != null)
        {
            alertIcon.SetActive(true);
        }
    }

    protected void HideAlertIcon()
    {
        if (alertIcon != null)
        {
            alertIcon.SetActive(false);
        }
    }
}
