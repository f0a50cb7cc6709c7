/*
 * Recolors a button's main and shadow images while it is pressed: the down colors on pointer down
 * and the up colors on pointer up. The EventSystem delivers these events only when the object
 * receives pointer raycasts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ThemeparkButtonImagesColorsSwype : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private Image shadowImage;

    [SerializeField]
    private Image mainImage;

    [SerializeField]
    private Color shadowDown;

    [SerializeField]
    private Color mainDown;

    [SerializeField]
    private Color shadowUp;

    [SerializeField]
    private Color mainUp;

    public void OnPointerDown(PointerEventData data)
    {
        shadowImage.color = shadowDown;
        mainImage.color = mainDown;
	}

	public void OnPointerUp(PointerEventData data)
    {
		shadowImage.color = shadowUp;
		mainImage.color = mainUp;
	}
}
