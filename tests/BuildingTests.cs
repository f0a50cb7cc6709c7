/*
 * Covers building purchases and payouts. Purchases are made either by holding a buy button in
 * building mode or by calling ShopManager.BuyGenerator directly. The tests check level, price,
 * remaining coins, the building placed in the park, the mine shaft level reached on every tenth
 * purchase, and income paid on a timer. They also cover income held back while a building is
 * blocked, and a barracks that damages a golem and is paid when the golem is defeated. Coins are
 * added by hand so that each purchase's cost can be traced exactly.
 */
using Common.Managers;
using Example;
using Gameplay.Upgrades;
using Gameplay.Upgrades.GeneratorVisualization;
using Managers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Buying buildings in building mode, and what they earn over time.
    /// </summary>
    public class BuildingTests : GameTest
    {
        [Fact]
        public void HoldingABuyButtonInBuildingModeBuysTheBuilding()
        {
            Start();
            Get<CurrencyManager>().AddSoft(100);

            Assert.True(Player.Click("BuildingModeTab"));
            Assert.True(Get<GameManager>().buildingMode);
            Assert.Contains("IceCreamPanel(Clone)/availableToPurchaseModeContent/priceText: \"60.00\"", Player.ScreenText());
            // A short hold is enough to buy. 100 minus the price of 60 leaves 40, and the next
            // level's price is 69, which is 1.15 times the first.
            Assert.True(Player.Hold("IceCreamBuy", 0.1f));

            Assert.Equal(1, Config("IceCream").level);
            Assert.Equal(40, Get<CurrencyManager>().softCoins, 3);
            string screen = Player.ScreenText();
            Assert.Contains("Park/IceCreamHolder/IceCream(Clone) [tap]", screen);
            Assert.Contains("IceCreamPanel(Clone)/notAvailableToPurchaseModeContent/priceText: \"69.00\"", screen);
            Assert.Contains("IncomePerSecond: \"4/s\"", screen);

            // A second click on the tab leaves building mode, and the panel then shows the
            // production view with level 1.
            Assert.True(Player.Click("BuildingModeTab"));
            Assert.Contains("IceCreamPanel(Clone)/productionModeContent/levelText: \"1\"", Player.ScreenText());
        }

        [Fact]
        public void AFreeGeneratorIsBoughtWithoutCoinsOnceThenOnlyWithItsPrice()
        {
            Start();
            CurrencyManager currency = Get<CurrencyManager>();
            ShopManager shop = Get<ShopManager>();
            GeneratorConfig carousel = Config("Carousel");

            // The first carousel costs nothing and clears isForFree, so the balance stays at 0 and
            // every later level must be paid.
            shop.BuyGenerator("Carousel");
            Assert.Equal(1, carousel.level);
            Assert.False(carousel.isForFree);
            Assert.Equal(0, currency.softCoins);
            Assert.NotNull(Player.Find("Carousel(Clone)"));

            double price = carousel.GetGeneratorPriceForNextLevel();
            // One cent short of the price leaves the level unchanged; adding the missing cent lets
            // the purchase go through and leaves the balance at 0.
            currency.AddSoft(price - 0.01);
            shop.BuyGenerator("Carousel");
            Assert.Equal(1, carousel.level);

            currency.AddSoft(0.01);
            shop.BuyGenerator("Carousel");
            Assert.Equal(2, carousel.level);
            Assert.Equal(0, currency.softCoins, 6);
        }

        [Fact]
        public void EveryTenthPurchaseRaisesTheMineShaftLevel()
        {
            Start();
            Get<CurrencyManager>().AddSoft(1000);
            ShopManager shop = Get<ShopManager>();
            for (int i = 0; i < 9; i++)
            {
                shop.BuyGenerator("Carousel");
            }

            Assert.Equal(0, shop.mineShaftLevel);
            shop.BuyGenerator("Carousel");
            // One frame is played so that the on-screen shaft level catches up with the tenth
            // purchase.
            Player.Play(Player.FrameTime);

            Assert.Equal(1, shop.mineShaftLevel);
            Assert.Equal(0, shop.mineShaftLevelProgress);
            Assert.Contains("MineShaftLevel: \"1\"", Player.ScreenText());
            // Ten levels of one coin a second, raised by the shaft level's boost.
            Assert.Equal(10 * (1 + Get<CurrencyManager>().mineShaftLevelBoostBase), Get<CurrencyManager>().softCoinsPerSec, 5);
        }

        [Fact]
        public void ABuiltBuildingPaysItsIncomeEverySpeedSeconds()
        {
            Start();
            // Exactly 60 coins are added, so the purchase leaves 0 and any later coins come only
            // from the building's income.
            Get<CurrencyManager>().AddSoft(60);
            Player.Click("BuildingModeTab");
            Player.Hold("IceCreamBuy", 0.1f);
            Player.Click("BuildingModeTab");

            Player.Play(2.5f);
            // The first payout is expected between 2.5 s and 3 s; it pays 4 coins and restarts the
            // production bar.
            Assert.Equal(0, Get<CurrencyManager>().softCoins, 6);
            Assert.Contains("IceCreamPanel(Clone)/productionModeContent/productionBar [slider 3.", Player.ScreenText());

            Player.Play(0.5f);
            Assert.Equal(4, Get<CurrencyManager>().softCoins, 6);
            string screen = Player.ScreenText();
            Assert.Contains("SoftCoins: \"4\"", screen);
            Assert.Contains("IceCreamPanel(Clone)/productionModeContent/productionBar [slider 0.", screen);
        }

        [Fact]
        public void AResourceBuildingPaysIntoItsResource()
        {
            Start();
            CurrencyManager currency = Get<CurrencyManager>();
            currency.AddSoft(1500);
            Get<ShopManager>().BuyGenerator("GemMine");

            Player.Play(4.1f);

            // A gem mine's income goes into the gems entry of additionalResources, and no soft
            // coins are paid.
            Assert.Equal(1, currency.additionalResources["gems"]);
            Assert.Equal(0, currency.softCoins, 6);
        }

        [Fact]
        public void ABlockedBuildingKeepsItsAmountUntilUnblocked()
        {
            Start();
            Get<ShopManager>().BuyGenerator("Carousel");
            BuildingGeneratorVisualization carousel = Player.Find("Carousel(Clone)").GetComponent<BuildingGeneratorVisualization>();

            // While blocked, the building holds its produced 1 in generatedAmount instead of
            // paying it. After Unblock the held amount is paid and generatedAmount is reset to 0.
            carousel.Block();
            Player.Play(2.1f);
            Assert.Equal(0, Get<CurrencyManager>().softCoins);
            Assert.Equal(1, carousel.generatedAmount);

            carousel.Unblock();
            Player.Play(2f);
            Assert.Equal(1, Get<CurrencyManager>().softCoins);
            Assert.Equal(0, carousel.generatedAmount);
        }

        [Fact]
        public void TheBarracksWearsTheGolemDownAndItsDefeatPays()
        {
            Start();
            for (int i = 0; i < 3; i++)
            {
                // Each round adds exactly the next level's price, so three levels are bought and
                // no coins are left over.
                Get<CurrencyManager>().AddSoft(Config("Barracks").GetGeneratorPriceForNextLevel());
                Get<ShopManager>().BuyGenerator("Barracks");
            }

            EnemyGeneratorVisualization golem = Player.Find("Golem(Clone)").GetComponent<EnemyGeneratorVisualization>();
            golem.hp = 10;

            // The barracks attacks with its income (6) every speed seconds; the golem also loses 1
            // of its own a tick.
            Player.Play(2.05f);
            // From 10 hp, one attack of 6 and one or two losses of 1 leave 3 or 4 hp, and no
            // reward is paid yet.
            Assert.InRange(golem.hp, 3, 4);
            Assert.Equal(0, Get<CurrencyManager>().softCoins, 6);

            golem.hp = 6;
            Player.Play(2f);
            // Starting from 6 hp, the attack defeats the golem and pays 50. The hp then reads 49
            // to 50, so the golem comes back with fresh hit points.
            Assert.Equal(50, Get<CurrencyManager>().softCoins, 6);
            Assert.InRange(golem.hp, 49, 50);

            int hp = golem.hp;
            Player.Click("Golem");
            // A tap on the golem takes exactly one hit point.
            Assert.Equal(hp - 1, golem.hp);
        }

    }
}
