using System.Collections;
using System.Collections.Generic;
using Common.GameUI;
using Gameplay;
using Gameplay.Intruders;
using Gameplay.Upgrades.GeneratorVisualization;
using Managers;
using States;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Common.Managers
{
    /// <summary>
    /// Builds the game's tutorials and runs them one at a time on the scene's ClickerTutorial.
    /// Each is built once: a finished one is remembered in PlayerPrefs and never comes again.
    /// </summary>
    public class TutorialManager : Manager
    {
        private const string DONE_KEY = "tutorial.{0}.done";
        private const string GAMEPLAY = "gameplay";
        private const string INTRUDER = "intruder";
        private const string FIRST_BUILDING = "first.building";
        private const string UPGRADES = "upgrades";
        private const string SOFT_RESET = "soft.reset";

        public ClickerTutorial tutorial;

        private readonly HashSet<string> _constructed = new HashSet<string>();
        private readonly Queue<string> _queuedNames = new Queue<string>();
        private readonly Queue<ClickerTutorial.ClickerTutorialStep[]> _queuedSteps = new Queue<ClickerTutorial.ClickerTutorialStep[]>();
        private string _running;

        /// <summary>
        /// At gameplay start: a welcome, the tap generator and building mode; later, when the
        /// first intruder comes, a step that chases it away.
        /// </summary>
        public void ConstructGameplayTutorialSteps()
        {
            if (CanConstruct(INTRUDER))
            {
                IntrudersManager intrudersManager = Get<IntrudersManager>();
                intrudersManager.onIntruderSpawned -= OnIntruderSpawned;
                intrudersManager.onIntruderSpawned += OnIntruderSpawned;
            }

            if (!CanConstruct(GAMEPLAY))
            {
                return;
            }

            List<ClickerTutorial.ClickerTutorialStep> steps = new List<ClickerTutorial.ClickerTutorialStep>();
            steps.Add(CenteredStep("tutorial.gameplay.welcome", "Welcome! Earn coins and build up your park."));

            TapGeneratorVisualization tapGenerator = FindTapGenerator();
            if (tapGenerator != null)
            {
                ClickerTutorial.ClickerTutorialStep tapStep = TargetStep(tapGenerator.transform, GenericTutorial.Shape.CIRCLE,
                    "tutorial.gameplay.tap", "Tap here to earn coins.");
                tapStep.useButtonFromInfoPanel = true;
                tapStep.onStepStart = () => FocusCamera(tapGenerator.transform);
                steps.Add(tapStep);
            }

            // The tabs are made after this call, so the step finds its target when it is shown.
            ClickerTutorial.ClickerTutorialStep buildingModeStep = CenteredStep("tutorial.gameplay.building.mode",
                "Switch on building mode to buy buildings.");
            buildingModeStep.onStepStart = () =>
            {
                BuildingModeTabController tab = FindObjectOfType<BuildingModeTabController>();
                if (tab != null)
                {
                    buildingModeStep.element = tab.transform;
                    buildingModeStep.shape = GenericTutorial.Shape.RECT;
                    buildingModeStep.infoPanelCentered = false;
                }
            };
            steps.Add(buildingModeStep);

            Run(GAMEPLAY, steps.ToArray());
        }

        /// <summary>
        /// Points at the first generator's buy button; the step's button buys through it.
        /// </summary>
        public void ConstructFirstBuildingTutorialSteps()
        {
            if (!CanConstruct(FIRST_BUILDING))
            {
                return;
            }

            IGeneratorUIController uiController = null;
            foreach (GeneratorReferences references in Get<GameManager>().generatorReferences.Values)
            {
                uiController = references.visualizationConfig.generatorPositionHolder.generatorUIController;
                break;
            }

            if (uiController == null)
            {
                return;
            }

            Transform target = uiController.GetGameObject().transform;
            ClickerTutorial.ClickerTutorialStep step = TargetStep(target, GenericTutorial.Shape.RECT,
                "tutorial.first.building", "Tap here to build your first building!");
            step.onStepStart = () => FocusCamera(target);
            step.onStepChange = () => PressBuyButton(uiController);

            Run(FIRST_BUILDING, new[] { step });
        }

        /// <summary>
        /// Points at the first soft upgrade's buy button when it is on screen (its button buys
        /// it), else tells where the upgrades are.
        /// </summary>
        public void ConstructUpgradesTutorialSteps()
        {
            if (!CanConstruct(UPGRADES))
            {
                return;
            }

            GenericUpgrade upgrade = null;
            foreach (GenericUpgrade softUpgrade in Get<ShopManager>().softUpgrades)
            {
                if (softUpgrade != null && softUpgrade.buyButton.gameObject.activeInHierarchy)
                {
                    upgrade = softUpgrade;
                    break;
                }
            }

            ClickerTutorial.ClickerTutorialStep step;
            if (upgrade != null)
            {
                step = TargetStep(upgrade.buyButton.transform, GenericTutorial.Shape.RECT,
                    "tutorial.upgrades.tap", "Upgrade your taps to earn more!");
                step.onStepChange = () =>
                {
                    if (upgrade.buyButton.interactable)
                    {
                        upgrade.buyButton.onClick.Invoke();
                    }
                };
            }
            else
            {
                step = CenteredStep("tutorial.upgrades.tap.open", "Your taps can be upgraded now: open the upgrades!");
            }

            Run(UPGRADES, new[] { step });
        }

        /// <summary>
        /// Once a soft reset would give elite coins, points at the soft reset button; its button
        /// opens the soft reset.
        /// </summary>
        public void ConstructSoftResetTutorialSteps()
        {
            if (!CanConstruct(SOFT_RESET) || Get<CurrencyManager>().GetSoftResetOutput() < 1)
            {
                return;
            }

            Button button = FindObjectOfType<GameplayStateConnector>().softResetButton;
            ClickerTutorial.ClickerTutorialStep step = TargetStep(button.transform, GenericTutorial.Shape.RECT, "tutorial.soft.reset",
                "You can now reset your park for elite coins. Elite coins raise all your production!");
            step.onStepChange = () => button.onClick.Invoke();
            Run(SOFT_RESET, new[] { step });
        }

        private void OnIntruderSpawned(IntruderLogic intruder)
        {
            Get<IntrudersManager>().onIntruderSpawned -= OnIntruderSpawned;
            if (CanConstruct(INTRUDER))
            {
                StartCoroutine(ConstructIntruderStep(intruder));
            }
        }

        /// <summary>
        /// Shown the model's tutorial delay after the first intruder came; its button kills it.
        /// </summary>
        private IEnumerator ConstructIntruderStep(IntruderLogic intruder)
        {
            yield return new WaitForSeconds(Get<ModelManager>().intrudersModule.GetIntruderTutorialDelay());

            ClickerTutorial.ClickerTutorialStep step = TargetStep(intruder.transform, GenericTutorial.Shape.CIRCLE,
                "tutorial.gameplay.intruder", "Intruders block your buildings. Tap them to chase them away!");
            step.onStepStart = () => FocusCamera(intruder.transform);
            step.onStepChange = () =>
            {
                if (intruder.gameObject.activeSelf)
                {
                    intruder.TutorialKill();
                }
            };

            Run(INTRUDER, new[] { step });
        }

        private bool CanConstruct(string tutorialName)
        {
            return !_constructed.Contains(tutorialName) && PlayerPrefs.GetInt(DONE_KEY.Formatted(tutorialName), 0) == 0;
        }

        /// <summary>
        /// Starts the tutorial now, or after the ones before it have ended.
        /// </summary>
        private void Run(string tutorialName, ClickerTutorial.ClickerTutorialStep[] steps)
        {
            _constructed.Add(tutorialName);
            _queuedNames.Enqueue(tutorialName);
            _queuedSteps.Enqueue(steps);
            StartNext();
        }

        private void StartNext()
        {
            if (_running != null || _queuedNames.Count == 0)
            {
                return;
            }

            _running = _queuedNames.Dequeue();
            tutorial.tutorialSteps = _queuedSteps.Dequeue();
            tutorial.onTutorialEnded = OnTutorialEnded;
            Debug.Log("[tutorial] " + _running + " started");
            tutorial.StartTutorial();
        }

        private void OnTutorialEnded()
        {
            PlayerPrefs.SetInt(DONE_KEY.Formatted(_running), 1);
            Debug.Log("[tutorial] " + _running + " finished");
            _running = null;
            CameraPan.BlockMovement(false);
            StartNext();
        }

        private TapGeneratorVisualization FindTapGenerator()
        {
            foreach (GeneratorReferences references in Get<GameManager>().generatorReferences.Values)
            {
                TapGeneratorVisualization tapGenerator = references.visualizationConfig.generatorPositionHolder
                    .GetComponentInChildren<TapGeneratorVisualization>();
                if (tapGenerator != null)
                {
                    return tapGenerator;
                }
            }

            return null;
        }

        /// <summary>
        /// Presses the buy button for one purchase: it is let go at once, so the hold does not
        /// repeat.
        /// </summary>
        private static void PressBuyButton(IGeneratorUIController uiController)
        {
            uiController.SimulatePressBuyButton();
            foreach (SimpleRepeatButton button in uiController.GetGameObject().GetComponentsInChildren<SimpleRepeatButton>())
            {
                if (button.pressed)
                {
                    button.OnPointerUp(new PointerEventData(EventSystem.current));
                }
            }
        }

        /// <summary>
        /// Moves the camera to a world target and holds it there until the tutorial ends.
        /// </summary>
        private static void FocusCamera(Transform target)
        {
            CameraPan.TryMoveCameraTo(target.position);
            CameraPan.BlockMovement(true);
        }

        private static ClickerTutorial.ClickerTutorialStep CenteredStep(string key, string defaultText)
        {
            return new ClickerTutorial.ClickerTutorialStep
            {
                shape = GenericTutorial.Shape.NONE,
                infoKey = key,
                infoDefaultText = defaultText,
                infoPanelCentered = true,
                useButtonFromInfoPanel = true
            };
        }

        /// <summary>
        /// A step moved on by a button over its target.
        /// </summary>
        private static ClickerTutorial.ClickerTutorialStep TargetStep(Transform target, GenericTutorial.Shape shape, string key, string defaultText)
        {
            return new ClickerTutorial.ClickerTutorialStep
            {
                element = target,
                shape = shape,
                infoKey = key,
                infoDefaultText = defaultText,
                useButtonFromInfoPanel = false
            };
        }
    }
}
