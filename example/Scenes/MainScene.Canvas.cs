using System.Collections.Generic;
using Common.Managers;
using Gameplay.Achievements;
using Misc;
using States;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Build;

namespace Example.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// What the canvas hands to the managers.
        /// </summary>
        private sealed class Hud
        {
            public Canvas canvas;
            public GameObject background;
            public GameObject backgroundOverlay;
            public TapUpgrade tapUpgrade;
            public GenericUpgrade[] hardUpgrades;
            public HideAchievementPopup achievementPopup;
            public ClickerTutorial tutorial;
        }

        /// <summary>
        /// The canvas the screens are copied under, with the shared background, the upgrades
        /// panel, the coin indicators and the achievement popup.
        /// </summary>
        private static Hud BuildCanvas(GameObject canvas)
        {
            Hud hud = new Hud { canvas = Add<Canvas>(canvas) };
            Transform t = canvas.transform;
            hud.background = Go("Background", t, typeof(Image));
            hud.backgroundOverlay = Go("BackgroundOverlay", t, typeof(Image));
            BuildUpgrades(t, hud);

            GameObject indicator = UiPrefab("ValueIndicator", typeof(TextMeshProUGUI));
            Child<ValueIndicatorPool>(t, "ValueIndicators").indicatorPrefab = indicator.GetComponent<TMP_Text>();

            GameObject popup = Go("AchievementPopup", t, typeof(Animator));
            // The popup's animation shows its title while ShowAchievements is on.
            Add<ActiveWhileBool>(popup).child = Text(popup.transform, "achievementTitle").gameObject;
            popup.GetComponent<ActiveWhileBool>().parameter = "ShowAchievements";
            hud.achievementPopup = Add<HideAchievementPopup>(popup);
            popup.SetActive(false);
            hud.tutorial = TutorialOverlay(t);
            return hud;
        }

        /// <summary>
        /// The tutorial overlay: a dark mask (hidden until a tutorial runs) on which each step
        /// puts its info panel, arrow and target button.
        /// </summary>
        private static ClickerTutorial TutorialOverlay(Transform parent)
        {
            ClickerTutorial tutorial = Child<ClickerTutorial>(parent, "Tutorial");
            tutorial.mask = Go("TutorialMask", tutorial.transform, typeof(Image));
            tutorial.mask.SetActive(false);

            tutorial.infoPanelPrefab = UiPrefab("TutorialInfoPanel", typeof(Image));
            Translated(tutorial.infoPanelPrefab.transform, "tutorialText", string.Empty, string.Empty);
            Text(Child<Button>(tutorial.infoPanelPrefab.transform, "tutorialNextButton").transform, "label", "OK");
            tutorial.maskButtonPrefab = UiPrefab("TutorialTargetButton", typeof(Button));
            tutorial.arrowPrefab = UiPrefab("TutorialArrow", typeof(Image));
            ((RectTransform)tutorial.arrowPrefab.transform).sizeDelta = new Vector2(80, 120);
            return tutorial;
        }

        /// <summary>
        /// The upgrades panel, opened from its button: the tap upgrade, the time wraps and the
        /// soft-reset reward. Its items wake when it first opens, once the park is running.
        /// </summary>
        private static void BuildUpgrades(Transform parent, Hud hud)
        {
            Button open = Child<Button>(parent, "upgradesButton");
            Text(open.transform, "label", "Upgrades");
            GameObject panel = Go("UpgradesPanel", parent);
            Button close = Child<Button>(panel.transform, "closeUpgradesButton");
            // Any other screen (the loading screen first) covers the button.
            open.onClick.AddListener(() => panel.SetActive(Manager.Get<StateMachineManager>().IsCurrentStateA<GameplayState>()));
            close.onClick.AddListener(() => panel.SetActive(false));

            hud.tapUpgrade = Upgrade<TapUpgrade>(panel.transform, "TapUpgrade");
            hud.tapUpgrade.generatorId = "TapGenerator";
            hud.tapUpgrade.description = Text(hud.tapUpgrade.transform, "description");

            List<GenericUpgrade> hard = new List<GenericUpgrade>();
            foreach (int hours in new[] { 6, 12, 24, 72, 168 })
            {
                TimeWrapUpgrade wrap = Upgrade<TimeWrapUpgrade>(panel.transform, "TimeWrap" + hours);
                wrap.hoursOfTimeWrap = hours;
                wrap.titleText = Translated(wrap.transform, "title", "upgrade.time.wrap.title", "Time wrap {0} h");
                wrap.descriptionText = Translated(wrap.transform, "description", "upgrade.time.wrap.description", "Get {0} hours of income now");
                hard.Add(wrap);
            }

            SoftResetRewardUpgrade reward = Upgrade<SoftResetRewardUpgrade>(panel.transform, "SoftResetReward");
            Text(reward.transform, "description", "Get your soft-reset elite coins without resetting");
            hard.Add(reward);
            hud.hardUpgrades = hard.ToArray();
            panel.SetActive(false);
        }

        /// <summary>
        /// An upgrade item: its price and its buy button (named after the item, e.g.
        /// "TapUpgradeBuy").
        /// </summary>
        private static T Upgrade<T>(Transform parent, string name) where T : GenericUpgrade
        {
            T upgrade = Child<T>(parent, name);
            upgrade.priceText = Text(upgrade.transform, "price");
            upgrade.buyButton = Child<Button>(upgrade.transform, name + "Buy");
            return upgrade;
        }
    }
}
