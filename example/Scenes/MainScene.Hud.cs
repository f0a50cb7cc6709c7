using System;
using System.Reflection;
using GameUI;
using Gameplay.Achievements;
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
        /// The gameplay screen: balances, buttons, the achievements list, the tap multiplier, the
        /// promo offer and the watch-ad offers. The tabs are copied into "Tabs" at gameplay start.
        /// </summary>
        private static void GameplayScreen(GameplayStateConnector screen)
        {
            Transform t = screen.transform;
            screen.softMonitor = Text(t, "SoftCoins");
            screen.hardMonitor = Text(t, "HardCoins");
            screen.eliteMonitor = Text(t, "EliteCoins");
            screen.softPerSecMonitor = Text(t, "IncomePerSecond");
            screen.mineShaftMonitor = Text(t, "MineShaftLevel");
            screen.tabsContent = Go("Tabs", t, typeof(ToggleGroup)).transform;
            // Tabs may all be off: building mode and the boost tab switch off on their own.
            screen.tabsContent.GetComponent<ToggleGroup>().allowSwitchOff = true;
            screen.achievementAlertIcon = Go("achievementAlertIcon", t);
            screen.achievementAlertIcon.SetActive(false);

            // The list's animation shows and hides its panel.
            GameObject list = Go("AchievementsList", t, typeof(Animator));
            screen.achievementsList = list.GetComponent<Animator>();
            GameObject panel = Go("AchievementsPanel", list.transform);
            screen.achievementsList.AddBehaviour("Show", new ActiveInState { child = panel.name, active = true });
            screen.achievementsList.AddBehaviour("Hide", new ActiveInState { child = panel.name, active = false });
            panel.SetActive(false);
            screen.achievementsContent = Go("Content", panel.transform).transform;
            screen.hideAchievementsListButton = Child<Button>(panel.transform, "hideAchievementsListButton");
            screen.achievementElement = AchievementRow();

            TapMultiplier(t);
            GameObject promo = Go("IAPOffer", t);
            Button promoButton = Child<Button>(promo.transform, "iapOfferButton");
            With(Add<IAPOfferController>(promo), "_iapOfferButton", promoButton, "_timerText", Text(promoButton.transform, "promoTimer"));
            Offers(t);
        }

        /// <summary>
        /// The bar that fills with taps and multiplies tap income; its level also speeds time up,
        /// shakes the camera and grows the effect.
        /// </summary>
        private static void TapMultiplier(Transform parent)
        {
            GameObject go = Go("TapMultiplier", parent);
            TapMultiplierController controller = Add<TapMultiplierController>(go);
            Child<Slider>(go.transform, "multiplierBar");
            Child<CanvasGroup>(go.transform, "multiplierOverlay");

            Type multiplierType = typeof(TapMultiplierController).GetNestedType("Multiplier", BindingFlags.NonPublic);
            float[] thresholds = { 0f, 0.4f, 0.7f, 0.95f };
            int[] values = { 1, 2, 3, 5 };
            Array multipliers = Array.CreateInstance(multiplierType, thresholds.Length);
            for (int i = 0; i < thresholds.Length; i++)
            {
                object multiplier = Activator.CreateInstance(multiplierType);
                With(multiplier, "activeOnPrecentage", thresholds[i], "value", values[i],
                    "bumpAnimator", Child<Animator>(go.transform, "x" + values[i]));
                multipliers.SetValue(multiplier, i);
            }

            GameObject effect = UiPrefab("MultiplierEffect", typeof(Canvas));
            Go("Glow", Go("Frame", effect.transform).transform);
            With(Add<ParticleEffect>(effect), "_intensity", AnimationCurve.Linear(0, 0, 1, 1));

            OneShotShakePreset tapShake = ScriptableObject.CreateInstance<OneShotShakePreset>();
            tapShake.magnitude = 0.3f;
            tapShake.roughness = 4f;
            tapShake.fadeOutTime = 0.3f;
            With(controller, "_multiplierValues", multipliers, "_multiplierEffectPrefab", effect.GetComponent<ParticleEffect>(),
                "_tapShakePreset", tapShake, "_continuousShakePreset", ScriptableObject.CreateInstance<ContinuousShakePreset>());
        }

        /// <summary>
        /// The watch-ad offers: soft coins, hard coins, and extra hard coins every few hard ones.
        /// </summary>
        private static void Offers(Transform parent)
        {
            GameObject go = Go("SpecialOffers", parent);
            SpecialOfferController controller = Add<SpecialOfferController>(go);
            controller.offers = new[]
            {
                Offer(go.transform, "SoftCoinsOffer", WatchAdForCoins.RewardType.SOFT_COINS, Common.Managers.TimeManager.TimerType.GET_SOFT_FOR_WATCHING_AD),
                Offer(go.transform, "HardCoinsOffer", WatchAdForCoins.RewardType.HARD_COINS, Common.Managers.TimeManager.TimerType.GET_HARD_FOR_WATCHING_AD),
                Offer(go.transform, "ExtraHardCoinsOffer", WatchAdForCoins.RewardType.EXTRA_HARD_COINS, Common.Managers.TimeManager.TimerType.GET_HARD_FOR_WATCHING_AD),
            };
        }

        private static WatchAdForCoins Offer(Transform parent, string name, WatchAdForCoins.RewardType type, Common.Managers.TimeManager.TimerType timer)
        {
            GameObject go = Go(name, parent, typeof(Button), typeof(Animator));
            WatchAdForCoins offer = Add<WatchAdForCoins>(go);
            offer.coinsType = type;
            offer.offerEnabled = true;
            offer.watchButton = go.GetComponent<Button>();
            Set(offer, "_timerType", timer);
            return offer;
        }

        /// <summary>
        /// The tab that switches building mode on and off.
        /// </summary>
        private static TabController BuildingModeTab()
        {
            GameObject go = UiPrefab("BuildingModeTab", typeof(Toggle));
            Text(go.transform, "label", "Build");
            return Add<BuildingModeTabController>(go);
        }

        /// <summary>
        /// The tab that offers a production boost for an ad, and counts the boost down.
        /// </summary>
        private static TabController BoostTab()
        {
            GameObject go = UiPrefab("BoostTab", typeof(Toggle));
            Text(go.transform, "label", "Boost");
            BoostTabController tab = Add<BoostTabController>(go);
            With(tab, "_boostTimeLeftSlider", Child<Slider>(go.transform, "boostTimeLeft"), "_boostTimeLeftText", Text(go.transform, "boostTimeLeftText"));
            return tab;
        }
    }
}
