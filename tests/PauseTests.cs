/*
 * Drives the pause screen through clicks and checks the state machine and the screen text. One
 * test toggles sound and returns to gameplay. The other checks the time-based rate reminder: it
 * writes the timeSinceStartup pref to 600 so that pausing opens RateUsState instead of PauseState,
 * picks later, and then rates from the shop.
 */
using Common.Managers;
using Common.Managers.States;
using Example;
using States;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PauseTests : GameTest
    {
        [Fact]
        public void PauseTogglesSoundAndReturnsToGameplay()
        {
            Start();

            Assert.True(Player.Click("pauseButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<PauseState>());
            // On a fresh start the pause screen reports sound on and lists no restore button.
            Assert.Contains("soundButtonText: \"Sound ON\"", Player.ScreenText());
            Assert.DoesNotContain("restoreButton", Player.ScreenText());

            Assert.True(Player.Click("soundButton"));
            Assert.False(Get<SoundsManager>().soundEnabled);
            Assert.Contains("soundButtonText: \"Sound OFF\"", Player.ScreenText());

            Assert.True(Player.Click("returnButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<GameplayState>());
        }

        [Fact]
        public void RateUsReminderIsDueAfterTheModelsSecondsAndLaterPutsItOff()
        {
            Start();
            TimeBasedRateUs rateUs = Get<ModelManager>().timeBasedRateUs;
            // At 599 seconds the reminder is not yet due, one second short of the 600 written
            // below.
            Assert.False(rateUs.HasToShowRateReminder(599));

            PlayerPrefs.SetInt("timeSinceStartup", 600);
            Assert.True(Player.Click("pauseButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<RateUsState>());

            Assert.True(Player.Click("laterButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<PauseState>());
            // Choosing later puts the reminder off by another 600 seconds: 1199 is not due, but
            // 1200 is.
            Assert.False(rateUs.HasToShowRateReminder(1199));
            Assert.True(rateUs.HasToShowRateReminder(1200));

            // Rating (from the shop this time) ends the reminders for good.
            Player.Click("returnButton");
            PlayerPrefs.SetInt("timeSinceStartup", 1200);
            Assert.True(Player.Click("addMoreCoinsButton"));
            Assert.True(Player.Click("rateButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<IAPShopState>());
            // Once rate has been clicked, not even 100000 seconds brings the reminder back.
            Assert.False(rateUs.HasToShowRateReminder(100000));
        }
    }
}
