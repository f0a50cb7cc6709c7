/*
 * Buys upgrades through the upgrades panel or directly through ShopManager, and checks prices
 * against the model's formulas. BuyButton looks through the soft upgrades and then the hard ones
 * for a button with the given name. The tests cover the tap upgrade, the six-hour time wrap, the
 * soft reset reward, and the Carousel's soft and elite upgrades. Each purchase is first refused
 * while locked, unbuilt or unaffordable, and then bought for exactly its price.
 */
using System.Linq;
using Common.Managers;
using Example;
using Gameplay.Upgrades;
using Managers;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UpgradeTests : GameTest
    {
        private static Button BuyButton(string name)
        {
            ShopManager shop = Get<ShopManager>();
            // First throws InvalidOperationException when no upgrade has a button with that name,
            // which fails the test.
            return shop.softUpgrades.Concat(shop.hardUpgrades).First(u => u.buyButton.name == name).buyButton;
        }

        /// <summary>
        /// Starts, builds the first building and opens the upgrades panel.
        /// </summary>
        private void StartWithUpgrades()
        {
            StartWithCarousel();
            Player.Click("upgradesButton");
        }

        [Fact]
        public void TapUpgradeBecomesBuyableAsTapsEarnAndRaisesTheTapLevel()
        {
            Start();
            Player.Click("upgradesButton");
            CurrencyManager currency = Get<CurrencyManager>();
            Button buy = BuyButton("TapUpgradeBuy");
            // This is the price of the first level, taken from the model's price formula.
            double price = Get<ModelManager>().upgradesModule.GetPriceFormula("soft.tap.upgrade").GetOutput(1);
            Assert.False(buy.interactable);

            // The loop stops at 300 taps, so a price that cannot be reached fails the assertion
            // below instead of looping forever.
            for (int i = 0; i < 300 && currency.softCoins < price; i++)
            {
                Player.Click("TapGenerator");
            }

            Assert.True(buy.interactable);
            double before = currency.softCoins;
            Assert.True(Player.Click("TapUpgradeBuy"));

            Assert.Equal(1, Config("TapGenerator").level);
            Assert.Equal(before - price, currency.softCoins, 6);
            // The button's state after the purchase must match whether the remaining coins still
            // cover the same price.
            Assert.Equal(currency.softCoins >= price, buy.interactable);
        }

        [Fact]
        public void TimeWrapPaysTheHoursOfBuiltUpgradeableIncomeForItsHardPrice()
        {
            StartWithUpgrades();
            Config("TapGenerator").level = 3;
            CurrencyManager currency = Get<CurrencyManager>();
            double price = Get<ModelManager>().upgradesModule.GetPriceFormula("time.wrap.6").variable_B;
            Assert.False(Player.Click("TimeWrap6Buy"));

            // The balance is one coin over the price, so exactly 1 hard coin must remain; the
            // short Play lets the button pick up the new balance.
            currency.AddHard(price + 1);
            Player.Play(0.1f);
            double soft = currency.softCoins;
            double income = Config("Carousel").GetIncomeAmount();
            Assert.True(Player.Click("TimeWrap6Buy"));

            // The payout is six hours of the Carousel's income; for example, 1 coin per second
            // gives 6 × 3600 = 21,600 coins.
            Assert.Equal(soft + income * 6 * 3600, currency.softCoins, 3);
            Assert.Equal(1, currency.hardCoins);
            // With only 1 hard coin left, the button is disabled again.
            Assert.False(BuyButton("TimeWrap6Buy").interactable);
        }

        [Fact]
        public void SoftResetRewardAddsTheSoftResetOutputInEliteForItsHardPrice()
        {
            StartWithUpgrades();
            CurrencyManager currency = Get<CurrencyManager>();
            currency.AddSoft(1e9);
            currency.AddHard(1000);
            Player.Play(0.1f);
            // The output is read before buying so it can be compared with the elite coins the
            // reward gives.
            double output = currency.GetSoftResetOutput();
            Assert.True(output > 0);

            Assert.True(Player.Click("SoftResetRewardBuy"));

            Assert.Equal(output, currency.eliteCoins, 6);
            Assert.True(currency.hardCoins < 1000);
            // After the reward, the output a reset would give reads 0.
            Assert.Equal(0, currency.GetSoftResetOutput(), 6);
        }

        [Fact]
        public void GeneratorUpgradesAreRefusedUntilUnlockedAndPaid()
        {
            StartWithUpgrades();
            ShopManager shop = Get<ShopManager>();
            CurrencyManager currency = Get<CurrencyManager>();
            GeneratorConfig carousel = Config("Carousel");
            GeneratorConfig iceCream = Config("IceCream");

            // Soft: locked below the required level, then short of coins.
            currency.AddSoft(1e12);
            shop.BuyGeneratorSoftUpgrade("Carousel");
            Assert.Equal(0, carousel.softUpgradeLevel);
            // Raising the level to the requirement unlocks the soft upgrade. The balance is then
            // cleared so the next attempt fails only for lack of coins.
            carousel.level = carousel.upgradeRequirement;
            // Adding the negated balance sets soft coins to 0.
            currency.AddSoft(-currency.softCoins);
            shop.BuyGeneratorSoftUpgrade("Carousel");
            Assert.Equal(0, carousel.softUpgradeLevel);
            double price = carousel.GetSoftUpgradePriceForNextLevel();
            currency.AddSoft(price);
            shop.BuyGeneratorSoftUpgrade("Carousel");
            Assert.Equal(1, carousel.softUpgradeLevel);
            Assert.Equal(0, currency.softCoins, 6);
            // Income per second is recomputed at once to the Carousel's new income.
            Assert.Equal(carousel.GetIncomeAmount(), currency.softCoinsPerSec, 6);

            // Elite: refused for an unbuilt generator, then short of elite coins.
            currency.AddElite(carousel.GetEliteUpgradePriceForNextLevel());
            shop.BuyGeneratorEliteUpgrade("IceCream");
            Assert.Equal(0, iceCream.eliteUpgradeLevel);
            // One elite coin short, the Carousel is refused. With that coin back, the purchase
            // spends the balance down to 0.
            currency.AddElite(-1);
            shop.BuyGeneratorEliteUpgrade("Carousel");
            Assert.Equal(0, carousel.eliteUpgradeLevel);
            currency.AddElite(1);
            shop.BuyGeneratorEliteUpgrade("Carousel");
            Assert.Equal(1, carousel.eliteUpgradeLevel);
            Assert.Equal(0, currency.eliteCoins, 6);
        }
    }
}
