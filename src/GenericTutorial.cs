using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a tutorial step by step over a dark mask with the step's target cut out. Subclasses
/// decide how a step's elements look and how the tutorial moves on.
/// </summary>
public abstract class GenericTutorial : MonoBehaviour
{
    public enum Shape
    {
        /// <summary>No cut-out: the whole screen is dark.</summary>
        NONE,
        CIRCLE,
        SQUARE,
        RECT,
    }

    public enum CallbackType
    {
        /// <summary>Just before the step is shown.</summary>
        ON_STEP_START,
        /// <summary>On leaving the step.</summary>
        ON_STEP_CHANGE,
    }

    [Serializable]
    public class TutorialStep
    {
        /// <summary>The highlighted object (UI or world); none shows the step centred.</summary>
        public Transform element;
        public Shape shape = Shape.RECT;
        public string infoDefaultText;
        public string infoKey;

        public Action<GameObject> configInfoPanelAfterSpawn;
        public Action onStepStart;
        public Action onStepChange;
    }

    public TutorialStep[] tutorialSteps = new TutorialStep[0];

    /// <summary>Full-screen object with an Image; shown while the tutorial runs.</summary>
    public GameObject mask;
    public GameObject infoPanelPrefab;
    /// <summary>Invisible button put over the target when a step is moved on from there.</summary>
    public GameObject maskButtonPrefab;
    public GameObject arrowPrefab;
    public Color darkColor = new Color(0f, 0f, 0f, 0.75f);
    public Sprite customShapeSprite;
    /// <summary>Screen size of the cut-out around a world target.</summary>
    public Vector2 worldTargetSize = new Vector2(300f, 300f);

    /// <summary>Called when the tutorial has ended.</summary>
    public Action onTutorialEnded;

    protected int currentStep;

    /// <summary>
    /// Shows the first step.
    /// </summary>
    public void StartTutorial()
    {
        if (tutorialSteps.Length == 0)
        {
            return;
        }

        currentStep = 0;
        mask.SetActive(true);
        SetTutorialStep();
    }

    public abstract void NextStep(float delay = 0f);

    protected abstract void SpawnTutorialStepElements(TutorialStep step);

    protected abstract GameObject SpawnInfoPanel(TutorialStep step, Rect rect);

    protected void SetTutorialStep()
    {
        TutorialStep step = tutorialSteps[currentStep];
        RunCallback(step, CallbackType.ON_STEP_START);
        SpawnTutorialStepElements(step);
    }

    /// <summary>
    /// Clears the step and hides the overlay.
    /// </summary>
    protected void EndTutorial()
    {
        ClearMask();
        mask.SetActive(false);

        if (onTutorialEnded != null)
        {
            onTutorialEnded();
        }
    }

    protected void RunCallback(TutorialStep step, CallbackType type)
    {
        Action callback = type == CallbackType.ON_STEP_START ? step.onStepStart : step.onStepChange;
        if (callback != null)
        {
            callback();
        }
    }

    protected IEnumerator DoAfter(float delay, Action action)
    {
        if (delay > 0f)
        {
            yield return new WaitForSecondsRealtime(delay);
        }

        action();
    }

    /// <summary>
    /// Removes the step's panel, arrow and button: everything spawned on the mask.
    /// </summary>
    protected void ClearMask()
    {
        List<GameObject> spawned = new List<GameObject>();
        foreach (Transform child in mask.transform)
        {
            spawned.Add(child.gameObject);
        }

        foreach (GameObject element in spawned)
        {
            Destroy(element);
        }
    }

    /// <summary>
    /// The target's rectangle in screen pixels: a UI element on the mask's canvas by its own
    /// rect, anything else (world objects, world canvases) as worldTargetSize around its screen
    /// point, no target as the screen's centre.
    /// </summary>
    protected Rect CalculateTargetRect(Transform element)
    {
        if (element == null)
        {
            return new Rect(Screen.width / 2f, Screen.height / 2f, 0f, 0f);
        }

        RectTransform rectTransform = element as RectTransform;
        Canvas screenCanvas = mask.GetComponentInParent<Canvas>();
        if (rectTransform != null && screenCanvas != null && element.IsChildOf(screenCanvas.transform))
        {
            Vector3 scale = rectTransform.lossyScale;
            Vector2 size = new Vector2(rectTransform.rect.width * scale.x, rectTransform.rect.height * scale.y);
            Vector3 position = rectTransform.position;
            return new Rect(position.x - size.x * rectTransform.pivot.x, position.y - size.y * rectTransform.pivot.y, size.x, size.y);
        }

        Vector3 screenPoint = Camera.main.WorldToScreenPoint(element.position);
        return new Rect(screenPoint.x - worldTargetSize.x / 2f, screenPoint.y - worldTargetSize.y / 2f, worldTargetSize.x, worldTargetSize.y);
    }

    /// <summary>
    /// Puts a button over the rect that moves the tutorial on.
    /// </summary>
    protected void InstantiateButtonOnMask(Rect rect)
    {
        GameObject button = Spawn(maskButtonPrefab, rect.position, new Vector2(0f, 0f));
        ((RectTransform)button.transform).sizeDelta = rect.size;
        button.GetComponent<Button>().onClick.AddListener(OnTutorialButtonClicked);
    }

    /// <summary>
    /// Puts the arrow above the rect pointing down, or below it pointing up when there is no
    /// room above.
    /// </summary>
    protected void SpawnArrow(Rect rect)
    {
        if (arrowPrefab == null)
        {
            return;
        }

        float arrowHeight = ((RectTransform)arrowPrefab.transform).sizeDelta.y;
        if (rect.yMax + arrowHeight <= Screen.height)
        {
            Spawn(arrowPrefab, new Vector2(rect.center.x, rect.yMax), new Vector2(0.5f, 0f));
        }
        else
        {
            GameObject arrow = Spawn(arrowPrefab, new Vector2(rect.center.x, rect.yMin), new Vector2(0.5f, 0f));
            arrow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        }
    }

    protected void OnTutorialButtonClicked()
    {
        NextStep();
    }

    /// <summary>
    /// A copy of prefab on the mask, its pivot at a screen point (the mask covers the screen).
    /// </summary>
    private GameObject Spawn(GameObject prefab, Vector2 screenPoint, Vector2 pivot)
    {
        GameObject spawned = Instantiate(prefab, mask.transform, false);
        spawned.SetActive(true);
        RectTransform rectTransform = (RectTransform)spawned.transform;
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.zero;
        rectTransform.pivot = pivot;
        rectTransform.anchoredPosition = screenPoint;
        return spawned;
    }
}
