/*
 * Tests the rewarded-ad offers: the production boost and the coin offers bought by watching an ad.
 * The helpers below find an offer by its reward type, treat an offer as shown when its watch
 * button image is enabled, and end a timer by setting its end time to zero. Every test first
 * builds the carousel so that income is above zero, which makes boosts and income-based rewards
 * measurable. The tests check income, currency, timers, the boost tab's toggle state and where
 * each offer sits among its siblings.
 */
using Common.Managers;
using Example;
using Managers;
using States;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class AdTests : GameTest
    {
        /// <summary>
        /// A frame must be played after the end time is set, because the timer's expiry is only
        /// acted on during an update.
        /// </summary>
        private static void EndTimer(TimeManager.TimerType timer)
        {
            Get<TimeManager>().SetEndTime(timer, 0);
            Player.Play(0.1f);
        }

        /// <summary>
        /// Returns null when no offer of that type exists in the scene.
        /// </summary>
        private static WatchAdForCoins Offer(WatchAdForCoins.RewardType type)
        {
            foreach (WatchAdForCoins offer in Object.FindObjectsOfType<WatchAdForCoins>())
            {
                if (offer.coinsType == type)
                {
                    return offer;
                }
            }

            return null;
        }

        /// <summary>
        /// Used as the test's meaning of an offer being visible; hidden offers keep their
        /// GameObject but disable the button image.
        /// </summary>
        private static bool Shown(WatchAdForCoins offer)
        {
            return offer.watchButton.image.enabled;
        }

        [Fact]
        public void WatchingTheBoostAdRaisesIncomeWhileItsTimerRuns()
        {
            StartWithCarousel();
            Player.Play(0.1f);
            CurrencyManager currency = Get<CurrencyManager>();
            double income = currency.softCoinsPerSec;

            Assert.True(Player.Click("BoostTab"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<WatchAdForBoostPopUpState>());
            Assert.Contains("durationText: \"30 m\"", Player.ScreenText());
            Assert.True(Player.Click("watchButton"));
            // After 1.5 s the 30 minute timer shows 29 m 58 s, which is why the text check below
            // matches only the prefix "29 m 5".
            Player.Play(1.5f);

            float boost = Get<ModelManager>().currencyModule.GetProductionBoostForAdBase();
            // Boosted income is expected to equal the pre-boost income times the model's ad boost,
            // to six decimal places.
            Assert.Equal(income * boost, currency.softCoinsPerSec, 6);
            Assert.True(Get<TimeManager>().IsTimerRunning(TimeManager.TimerType.PRODUCTION_BOOST));
            string screen = Player.ScreenText();
            Assert.Contains("BoostTab(Clone) [toggle off, not interactable]", screen);
            Assert.Contains("boostTimeLeftText: \"29 m 5", screen);
        }

        [Fact]
        public void TheBoostEndsWithItsTimerAndFreesTheTab()
        {
            StartWithCarousel();
            Player.Play(0.1f);
            CurrencyManager currency = Get<CurrencyManager>();
            double income = currency.softCoinsPerSec;
            Player.Click("BoostTab");
            Player.Click("watchButton");

            // Once the boost timer ends, income returns to its earlier value and the tab becomes
            // usable again, with its alert icon lit.
            EndTimer(TimeManager.TimerType.PRODUCTION_BOOST);

            Assert.Equal(income, currency.softCoinsPerSec, 6);
            BoostTabController tab = Object.FindObjectOfType<BoostTabController>();
            Assert.True(tab.GetComponent<Toggle>().interactable);
            Assert.True(tab.alertIcon.activeSelf);
            Assert.DoesNotContain("boostTimeLeft", Player.ScreenText());
        }

        [Fact]
        public void ReturnFromTheBoostPopupBoostsNothingAndThePopupIsPushedOnce()
        {
            StartWithCarousel();
            Player.Play(0.1f);
            double income = Get<CurrencyManager>().softCoinsPerSec;
            Player.Click("BoostTab");
            Toggle tab = Object.FindObjectOfType<BoostTabController>().GetComponent<Toggle>();
            // Switching the tab off and on while the popup is open must not push a second popup;
            // if it did, one return would not reach GameplayState.
            tab.isOn = false;
            tab.isOn = true;

            Assert.True(Player.Click("returnButton"));

            Assert.True(Get<StateMachineManager>().IsCurrentStateA<GameplayState>());
            // Returning also switches the tab off and starts no boost timer.
            Assert.False(tab.isOn);
            Assert.Equal(income, Get<CurrencyManager>().softCoinsPerSec, 6);
            Assert.False(Get<TimeManager>().IsTimerRunning(TimeManager.TimerType.PRODUCTION_BOOST));
        }

        [Fact]
        public void TakingTheSoftOfferAddsItsRewardAndHidesItUntilItsTimerEnds()
        {
            StartWithCarousel();
            Player.Play(0.1f);
            CurrencyManager currency = Get<CurrencyManager>();
            WatchAdForCoins offer = Offer(WatchAdForCoins.RewardType.SOFT_COINS);
            // The expected reward is ten seconds of the current income, and the popup shows it
            // before the ad is watched.
            double reward = currency.softCoinsPerSec * 10;

            Assert.True(Player.Click("SoftCoinsOffer"));
            Assert.Contains("rewardText: \"" + reward + "\"", Player.ScreenText());
            double soft = currency.softCoins;
            Assert.True(Player.Click("watchButton"));

            Assert.Equal(soft + reward, currency.softCoins, 6);
            Assert.False(Shown(offer));
            // A taken offer moves to the last sibling slot, and its taken flag is saved under its
            // reward type's name.
            Assert.Equal(offer.transform.parent.childCount - 1, offer.transform.GetSiblingIndex());
            Assert.Equal("True", PlayerPrefs.GetString("SOFT_COINS", "False"));

            Player.Play(1f);
            Assert.False(Shown(offer));
            EndTimer(TimeManager.TimerType.GET_SOFT_FOR_WATCHING_AD);
            Assert.True(Shown(offer));
            // When its timer ends, the offer is shown again and moves back to the first slot.
            Assert.Equal(0, offer.transform.GetSiblingIndex());
        }

        [Fact]
        public void TheExtraHardOfferReplacesTheHardOneAfterItsCount()
        {
            StartWithCarousel();
            Player.Play(0.1f);
            CurrencyManager currency = Get<CurrencyManager>();
            WatchAdForCoins hard = Offer(WatchAdForCoins.RewardType.HARD_COINS);
            WatchAdForCoins extra = Offer(WatchAdForCoins.RewardType.EXTRA_HARD_COINS);

            // Each round watches the hard offer once and then ends its timer, so that the offer is
            // available for the next round; each watch pays one hard coin.
            for (int i = 0; i < 5; i++)
            {
                Assert.True(Shown(hard));
                Assert.False(Shown(extra));
                Player.Click("HardCoinsOffer");
                Player.Click("watchButton");
                EndTimer(TimeManager.TimerType.GET_HARD_FOR_WATCHING_AD);
            }

            Assert.Equal(5, currency.hardCoins);
            // After five watches the extra offer replaces the hard one and pays 2, taking the
            // total from 5 to 7; the end of the timer swaps them back.
            Assert.False(Shown(hard));
            Assert.True(Shown(extra));
            Player.Click("ExtraHardCoinsOffer");
            Player.Click("watchButton");
            Assert.Equal(7, currency.hardCoins);

            EndTimer(TimeManager.TimerType.GET_HARD_FOR_WATCHING_AD);
            Assert.True(Shown(hard));
            Assert.False(Shown(extra));
        }
    }
}
