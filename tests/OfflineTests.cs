using System;
using Common.Managers;
using Example;
using Gameplay.Intruders;
using Managers;
using States;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OfflineTests : GameTest
    {
        private double income;

        /// <summary>
        /// Starts, builds the first building and notes its income per second.
        /// </summary>
        private void StartNotingIncome()
        {
            StartWithCarousel();
            income = Get<CurrencyManager>().softCoinsPerSec;
        }

        /// <summary>
        /// Moves the saved quit stamp and the QUIT_TIME timer back, as if the game had been away
        /// that long.
        /// </summary>
        private static void SetAway(int seconds)
        {
            PlayerPrefs.SetInt("time.controller.quittimestamp", Common.Misc.GetTimeStamp() - seconds);
            PlayerPrefs.SetString("QUIT_TIME.end.time", DateTime.Now.AddSeconds(-seconds).ToString());
        }

        /// <summary>
        /// Quits, stays away for the given seconds and starts again until the popup is due.
        /// </summary>
        private void Restart(int secondsAway)
        {
            Player.Quit();
            SetAway(secondsAway);
            Start(2.5f);
        }

        private static bool IsCurrent<T>() where T : Common.Managers.States.State
        {
            return Get<StateMachineManager>().IsCurrentStateA<T>();
        }

        [Fact]
        public void AfterTimeAwayThePopupShowsTheGatheredCoinsAndReturnAddsThem()
        {
            StartNotingIncome();
            Restart(120);

            Assert.True(IsCurrent<OfflineCoinsState>());
            Assert.Contains("You were away for 0 h 2 m", Player.ScreenText());
            double soft = Get<CurrencyManager>().softCoins;
            Assert.True(Player.Click("returnButton"));

            double gathered = Get<CurrencyManager>().softCoins - soft;
            Assert.InRange(gathered, income * 120, income * 122);
            Assert.True(IsCurrent<GameplayState>());
        }

        [Fact]
        public void BackFromTheBackgroundAShortAbsenceIsCreditedQuietly()
        {
            // A second launch: no intruder comes in the first minute to block the building.
            StartNotingIncome();
            Restart(0);
            Player.Play(29f);
            CurrencyManager currency = Get<CurrencyManager>();

            Engine.Pause(true);
            SetAway(40);
            double soft = currency.softCoins;
            Engine.Pause(false);
            Assert.Equal(soft + income * 40, currency.softCoins, 6);
            Assert.True(IsCurrent<GameplayState>());

            Engine.Pause(true);
            SetAway(61);
            Engine.Pause(false);
            Assert.True(IsCurrent<OfflineCoinsState>());
        }

        [Fact]
        public void BackWithNothingEarnedThePopupClosesQuietlyAndTheOtherHandlersRun()
        {
            // The first intruder blocks the only building, so nothing is earned while away.
            StartWithCarousel();
            Player.Play(28f);
            Assert.True(Config("Carousel").blockedOutputByIntruder);
            CurrencyManager currency = Get<CurrencyManager>();

            Engine.Pause(true);
            SetAway(3600);
            double soft = currency.softCoins;
            Engine.Pause(false);
            Player.Play(0.1f);

            Assert.True(IsCurrent<GameplayState>());
            Assert.Equal(soft, currency.softCoins);
            // Away for the offline spawn timer, the intruders come again at once.
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<IntruderLogic>().Length);
        }

        [Fact]
        public void DoubleIsOfferedOutsideItsCooldownAndPaysTheDoubleBase()
        {
            StartNotingIncome();
            Restart(120);
            CurrencyModule module = Get<ModelManager>().currencyModule;
            double soft = Get<CurrencyManager>().softCoins;

            Assert.True(Player.Click("doubleButton"));

            double paid = Get<CurrencyManager>().softCoins - soft;
            Assert.InRange(paid, income * 120 * module.GetOfflineDoubleBoostBase(), income * 122 * module.GetOfflineDoubleBoostBase());
            Assert.True(IsCurrent<GameplayState>());
            Assert.True(Get<TimeManager>().IsTimerRunning(TimeManager.TimerType.OFFLINE_DOUBLE_COINS));

            Restart(120);
            Assert.True(IsCurrent<OfflineCoinsState>());
            Assert.False(Player.Click("doubleButton"));
            Assert.Contains("doubleCoinsTimerText: \"3 h 59 m\"", Player.ScreenText());
        }
    }
}
