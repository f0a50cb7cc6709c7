/*
 * Checks tapping through clicks, set slider values and simulated touches. A tap pays soft coins,
 * counts toward the tap achievement, plays a sound and raises the multiplier bar. The bar's value
 * selects the tap multiplier, and one check also reads the time scale. The last test pairs a world
 * touch with a UI pointer and calls the tap handler directly, to show that a touch over UI pays
 * nothing.
 */
using Common.Managers;
using Example;
using Gameplay.TapEvents;
using Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tapping the tap generator for coins, and the tap multiplier.
    /// </summary>
    public class TapTests : GameTest
    {
        [Fact]
        public void ATapPaysTheTapIncome()
        {
            Start();
            AudioSource sounds = Get<SoundsManager>().GetComponent<AudioSource>();
            Assert.False(sounds.isPlaying);

            Assert.True(Player.Click("TapGenerator"));

            Assert.Equal(1, Get<CurrencyManager>().softCoins, 6);
            Assert.Equal(1, Get<ShopManager>().tapsGeneratorCount);
            Assert.Equal(1, Get<AchievementManager>().GetProgress(AchievementType.TapsAmount));
            Assert.True(sounds.isPlaying);
            // One tap raises the bar to between 0.19 and 0.2.
            Assert.InRange(Slider().value, 0.19f, 0.2f);
            Assert.Contains("ValueIndicator(Clone): \"1.00\"", Player.ScreenText());
        }

        [Fact]
        public void TheBarLevelPicksTheLastMultiplierItReaches()
        {
            Start();
            CurrencyManager currency = Get<CurrencyManager>();
            Slider bar = Slider();

            // The bar values tried give these multipliers: 0.39 gives ×1, 0.4 gives ×2, 0.8 gives
            // ×3 and 0.96 gives ×5. Moving the bar down from 0.96 to 0.8 drops the multiplier back
            // to ×3, so it is chosen again on every change.
            bar.value = 0.39f;
            Assert.Equal(1, currency.tapMultiplierBoost);
            bar.value = 0.4f;
            Assert.Equal(2, currency.tapMultiplierBoost);
            Assert.Equal(1.4f, Time.timeScale, 4);
            bar.value = 0.96f;
            Assert.Equal(5, currency.tapMultiplierBoost);
            bar.value = 0.8f;
            Assert.Equal(3, currency.tapMultiplierBoost);

            Player.Click("TapGenerator");
            // At ×3, one tap pays 3 soft coins.
            Assert.Equal(3, currency.softCoins, 6);
            Assert.Contains("TapGeneratorPanel(Clone)/valueText: \"5.00\"", Player.ScreenText());
        }

        [Fact]
        public void ATouchOnUIOverTheTapGeneratorPaysNothing()
        {
            Start();
            // The finger lands on a button lying over the tap generator: the touch aims at the
            // generator while the UI reports the pointer.
            Input.TouchWorld(Player.Find("TapGenerator(Clone)"));
            Input.TouchUI(Player.Find("pauseButton"));
            // Two frames are played so both the world touch and the UI pointer are registered
            // before the handler is called.
            Player.Play(Player.FrameTime * 2);
            // OnMouseDown is called directly on the TapBonus handler. With the pointer over UI, it
            // must pay nothing and count no tap.
            Player.Find("TapBonus").GetComponent<TapToGetSoftFromGenerator>().OnMouseDown();
            Input.Release();
            Player.Play(Player.FrameTime);

            Assert.Equal(0, Get<CurrencyManager>().softCoins);
            Assert.Equal(0, Get<ShopManager>().tapsGeneratorCount);
        }

        private static Slider Slider()
        {
            return Player.Find("multiplierBar").GetComponent<Slider>();
        }
    }
}
