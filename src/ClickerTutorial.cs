/*
 * Drives a step-by-step tutorial overlay. Each step darkens the screen with a generated mask
 * sprite that leaves the target rectangle visible, can show an info panel with translated text,
 * and advances on a button click. NextStep clears the overlay, waits the given delay, fires the
 * step's change callback, then builds the next step or ends the tutorial. The info panel sits
 * above or below the target depending on which half of the screen the target is in.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ClickerTutorial : GenericTutorial {
    public const float RECT_MULTIPLIER = 2f;

    [Serializable]
    public class ClickerTutorialStep : TutorialStep {
        public bool infoPanelCentered = false;
        public TranslateText.OnVisitText translationVisitor = null;

        public bool useButtonFromInfoPanel = true;
    }

    /// <summary>
    /// Stopping all coroutines first cancels any pending delayed advance, so repeated calls restart
    /// the delay instead of advancing twice.
    /// </summary>
    public override void NextStep(float delay = 0f) {
        StopAllCoroutines();
        mask.GetComponent<Image>().enabled = false;
        ClearMask();

        StartCoroutine(DoAfter(delay, () => {
            // The callback fires for the step being left, before currentStep is incremented.
            RunCallback(tutorialSteps[currentStep], CallbackType.ON_STEP_CHANGE);
            currentStep++;

            if (currentStep < tutorialSteps.Length) {
                SetTutorialStep();
            } else {
                EndTutorial();
            }
        }));
    }

    protected override void SpawnTutorialStepElements(TutorialStep tutorialStep) {
        ClearMask();

        // Every step must be a ClickerTutorialStep, since the cast result is used below without a
        // null check.
        ClickerTutorialStep currentStep = tutorialStep as ClickerTutorialStep;
        Rect rect = CalculateTargetRect(currentStep.element);

        Sprite imageMask = GenericTutorialMaskGenerator.CreateMask(rect, currentStep.shape, darkColor, customShapeSprite);
        mask.GetComponent<Image>().enabled = true;
        mask.GetComponent<Image>().sprite = imageMask;

        // When the panel's own button is not used, a button is placed over the unmasked area
        // instead, and the panel's button is hidden further down.
        if(!currentStep.useButtonFromInfoPanel) {
            InstantiateButtonOnMask(rect);
        }

        if (infoPanelPrefab != null) {
            GameObject info = SpawnInfoPanel(currentStep, rect);
            Button infoButton = info.GetComponentInChildren<Button>();
            if (currentStep.useButtonFromInfoPanel) {
                infoButton.onClick.AddListener(OnTutorialButtonClicked);
            } 
            else {
                infoButton.gameObject.SetActive(false);
            }
        }

        // Only these shapes get a pointing arrow; other shapes show the mask alone.
        if (currentStep.shape == Shape.CIRCLE || currentStep.shape == Shape.SQUARE || currentStep.shape == Shape.RECT) {
            SpawnArrow(rect);
        }
    }

    protected override GameObject SpawnInfoPanel(TutorialStep tutorialStep, Rect rect) {
        GameObject result = Instantiate(infoPanelPrefab, mask.transform, false);

        // Scale back to initial size
        result.transform.localScale = Vector3.one;

        RectTransform rectTransform = result.transform as RectTransform;

        ClickerTutorialStep currentStep = tutorialStep as ClickerTutorialStep;

        // A target above mid-screen gets a top pivot so the panel hangs below the anchor;
        // otherwise a bottom pivot places it above.
        bool moveDown = rect.center.y > Screen.height / 2;

        float originalInfoPanelWidth = rectTransform.sizeDelta.x;
        float originalInfoPanelHeight = rectTransform.sizeDelta.y;

        Vector3 position = Vector2.zero;

        // Reset offsets
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        // Reset initial sizes.
        rectTransform.sizeDelta = new Vector2(originalInfoPanelWidth, originalInfoPanelHeight);

        if(currentStep.infoPanelCentered) {
            rectTransform.anchorMin = new Vector2(rectTransform.anchorMin.x, 0.5f);
            rectTransform.anchorMax = new Vector3(rectTransform.anchorMax.x, 0.5f);
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
        } else {
            // The vertical anchor is the target's centre as a fraction of screen height; for
            // example, center.y 1500 on a 2000 px screen gives 0.75.
            rectTransform.anchorMin = new Vector2(rectTransform.anchorMin.x, rect.center.y / Screen.height);
            rectTransform.anchorMax = new Vector3(rectTransform.anchorMax.x, rect.center.y / Screen.height);
            if (moveDown) {
                rectTransform.pivot = new Vector2(0.5f, 1f);
            } else {
                rectTransform.pivot = new Vector2(0.5f, 0f);
            }

            // The direction from screen centre to the target is normalized, so the offset is at
            // most 220 units toward the centre. A target straight above centre gives y = -220, and
            // a target exactly at centre gives 0.
            Vector2 clampedLocation = (rect.center - new Vector2(Screen.width, Screen.height) / 2).normalized;
            position.y = -clampedLocation.y * 220;
        }

        rectTransform.anchoredPosition = position;

        TranslateTextTMPro translateText = result.GetComponentInChildren<TranslateTextTMPro>();
        if (translateText != null) {

            translateText.defaultText = currentStep.infoDefaultText;
            translateText.translationKey = currentStep.infoKey;

            if (currentStep.translationVisitor != null) {
                translateText.AddVisitor(currentStep.translationVisitor);
            }

            translateText.ForceRefresh();
        }

        // Lets the step adjust the spawned panel after its layout and text are set.
        if(currentStep.configInfoPanelAfterSpawn != null) {
            currentStep.configInfoPanelAfterSpawn(result);
        }

        return result;
    }
}
