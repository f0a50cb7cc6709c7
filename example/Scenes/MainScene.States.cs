/*
 * Builds every game state as a child of the machine transform, each through State<TState,
 * TConnector>. That method creates the state object, makes a screen prefab that carries a
 * ScreenLog and the connector, and runs a lambda that wires the screen's fields and the state's
 * settings. It then stores the screen as the state's connectorPrefab. Translated creates a TMP
 * text and adds a TranslateTextTMPro to it, holding a key and the same default text.
 */
using System;
using Common.Managers;
using Common.Managers.States;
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
        /// The state machine: one child per state, each with its connector prefab (the screen the
        /// state copies under the canvas while it runs).
        /// </summary>
        private static void BuildStates(Transform machine, Hud hud)
        {
            State<LoadingState, LoadingStateConnector>(machine, "LoadingScreen", (state, screen) =>
            {
                screen.logoImage = Child<Image>(screen.transform, "logo");
                screen.loadingFillImage = Child<Image>(screen.transform, "loadingBar");
                screen.loadingText = Text(screen.transform, "loadingText");
                // This value is the same name as the logo child created just above.
                state.pathToLogo = "logo";
            });

            State<GameplayState, GameplayStateConnector>(machine, "GameplayScreen", (state, screen) =>
            {
                GameplayScreen(screen);
                // The gameplay state gets exactly two tab controllers, the building-mode tab first
                // and then the boost tab.
                state.tabControllers = new TabController[] { BuildingModeTab(), BoostTab() };
            });

            State<PauseState, PauseStateConnector>(machine, "PauseScreen", (state, screen) =>
            {
                // The title text is given its content here but is not stored in any connector
                // field.
                Text(screen.transform, "title", "Paused");
                screen.soundButton = Child<Button>(screen.transform, "soundButton");
                screen.soundButtonText = Text(screen.soundButton.transform, "soundButtonText");
            });

            State<IAPShopState, IAPShopStateConnector>(machine, "ShopScreen", (state, screen) =>
            {
                Text(screen.transform, "title", "Shop");
                // The connector receives the Products content transform and the row prefab from
                // ShopRow as two separate fields.
                screen.iapElementsContent = Go("Products", screen.transform).transform;
                screen.iapElement = ShopRow();
            });

            State<OfflineCoinsState, OfflineCoinsStateConnector>(machine, "OfflineCoinsScreen", (state, screen) =>
            {
                // The default text has three slots, in the order hours ({0}), minutes ({1}) and
                // seconds ({2}).
                screen.offlineCoinsTranslation = Translated(screen.transform, "offlineTimeText", "offline.coins.description",
                    "You were away for {0} h {1} m {2} s and your park earned:");
                screen.offlineCoinsAmountText = Text(screen.transform, "offlineCoinsAmount");
                screen.doubleButton = Child<Button>(screen.transform, "doubleButton");
                Text(screen.doubleButton.transform, "label", "Double (watch an ad)");
                // The timer is a separate object with its own text, apart from the double button.
                screen.doubleCoinsTimerButton = Go("doubleCoinsTimer", screen.transform);
                screen.doubleCoinsTimerText = Text(screen.doubleCoinsTimerButton.transform, "doubleCoinsTimerText");
            });

            State<PurchaseStatusPopupState, PurchaseStatusPopupStateConnector>(machine, "PurchaseStatusPopup", (state, screen) =>
            {
                screen.waitingDescriptionText = Translated(screen.transform, "statusText", "shop.window.waiting.popup", "Waiting for store response...");
                // Only the GameObject of the "..." text is stored, so the connector works with the
                // whole object.
                screen.loadingIndicator = Text(screen.transform, "loadingIndicator", "...").gameObject;
            });

            State<RestorePurchasesStatusPopupState, RestorePurchasesStatusPopupStateConnector>(machine, "RestorePopup", (state, screen) =>
            {
                // Both results are stored as GameObjects with fixed texts rather than as text
                // components.
                screen.successText = Text(screen.transform, "successText", "Your purchases were restored.").gameObject;
                screen.failText = Text(screen.transform, "failText", "Nothing was restored.").gameObject;
            });

            State<SoftResetConfirmationState, SoftResetConfirmationStateConnector>(machine, "SoftResetPopup", (state, screen) =>
            {
                // The animation is built as its own UI prefab with an Animator and a
                // SoftResetAnimationController. It is not a child of the popup screen, and only
                // its Animator is stored.
                GameObject animation = UiPrefab("SoftResetAnimation", typeof(Animator), typeof(SoftResetAnimationController));
                screen.softResetAnimation = animation.GetComponent<Animator>();
                // The animation ends with an event that removes it.
                screen.softResetAnimation.AddEvent(null, "DestroySelf");
                screen.eliteAmountText = Text(screen.transform, "eliteAmountText");
                // Every description is kept as a whole GameObject with a fixed English text. The
                // elite amount is the only one kept as a text component.
                screen.foundDescription = Text(screen.transform, "foundDescription", "A soft reset gives you elite coins:").gameObject;
                screen.notFoundDescription = Text(screen.transform, "notFoundDescription", "No elite coins to find yet.").gameObject;
                screen.activateDescription = Text(screen.transform, "activateDescription", "Reset your park now to collect them.").gameObject;
                screen.foundLittleDescription = Text(screen.transform, "foundLittleDescription", "That is not much more than you hold.").gameObject;
                screen.foundLessThan100Description = Text(screen.transform, "foundLessThan100Description", "Fewer than 100; earning more first pays better.").gameObject;
                screen.requirementDescription = Text(screen.transform, "requirementDescription", "Earn more coins to find elite coins.").gameObject;
            });

            State<LoadLevelState, LoadLevelStateConnector>(machine, "LoadLevelScreen", (state, screen) =>
            {
                screen.progressBar = Child<Image>(screen.transform, "progressBar");
                // The subtitle is a UnityEngine.UI Text found as a child, unlike the TMP texts
                // that Text() returns elsewhere.
                screen.subtitle = Child<Text>(screen.transform, "subtitle");
            });

            State<RateUsState, RateUsStateConnector>(machine, "RateUsPopup", (state, screen) =>
            {
                Text(screen.transform, "question", "Enjoying the park? Rate us!");
                state.storeURL = "https://play.google.com/store/apps/details?id=example.clicker";
            });

            State<WatchAdForBoostPopUpState, WatchAdForBoostPopUpStateConnector>(machine, "BoostPopup", (state, screen) =>
            {
                // Both ad popups get nothing but a fixed title text here.
                Text(screen.transform, "title", "Watch an ad to boost production");
            });

            State<WatchAdForCoinsPopupState, WatchAdForCoinsPopupStateConnector>(machine, "CoinsOfferPopup", (state, screen) =>
            {
                Text(screen.transform, "title", "Watch an ad to get");
            });
        }

        /// <summary>
        /// Adds a state with its connector prefab.
        /// </summary>
        private static void State<TState, TConnector>(Transform machine, string screenName, Action<TState, TConnector> settings)
            where TState : UIConnectedState<TConnector> where TConnector : UIConnector
        {
            // The state's child is named after its type; for example, LoadingState gives a child
            // called "LoadingState".
            TState state = Child<TState>(machine, typeof(TState).Name);
            // Every screen gets a ScreenLog from UiPrefab, so each state's screen is printed when
            // it is shown.
            TConnector screen = Add<TConnector>(UiPrefab(screenName, typeof(ScreenLog)));
            // The lambda wires the screen's fields before the screen is stored. The state keeps a
            // reference to this same object.
            settings(state, screen);
            state.connectorPrefab = screen;
        }

        /// <summary>
        /// A text whose content comes from a translation key (or its default).
        /// </summary>
        private static TranslateTextTMPro Translated(Transform parent, string name, string key, string defaultText)
        {
            // The default text is written both as the visible content and as the translation
            // fallback, so the text already shows before any translation is looked up.
            TMP_Text text = Text(parent, name, defaultText);
            TranslateTextTMPro translated = Add<TranslateTextTMPro>(text.gameObject);
            translated.translationKey = key;
            translated.defaultText = defaultText;
            return translated;
        }
    }
}
