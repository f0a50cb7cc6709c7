/*
 * Exercises the in-app shop through its screen and IAPStoreManager. A static pays flag on
 * StandInStore decides whether a purchase goes through. The first test leaves the flag unset and
 * sees a declined payment. The second sets it to true and resets it to false in finally, so the
 * tests after it get declined payments again. The third forces the promo timer to end and checks
 * that the next promo takes over with a fresh timer and that the list wraps round.
 */
using System;
using Common.Managers;
using Example;
using Managers;
using States;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        [Fact]
        public void AnUnpaidPurchaseShowsTheReasonAndGivesNothing()
        {
            Start();

            Assert.True(Player.Click("addMoreCoinsButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<IAPShopState>());
            // The active promo is the first row.
            string shop = Player.ScreenText();
            // The trailing \n ties the title to the end of its line, so a longer title would not
            // match.
            Assert.Contains("Products/ProductRow(Clone)/title: \"Handful of Gems, sale\"\n", shop);
            Assert.Contains("promoValueText: \"-50%\"", shop);

            Assert.True(Player.Click("buyButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<PurchaseStatusPopupState>());
            string screen = Player.ScreenText();
            Assert.Contains("statusText: \"Purchase failed. Reason: Payment declined.\"", screen);
            Assert.Contains("PurchaseStatusPopup(Clone)/returnButton [button]", screen);
            Assert.Equal(0, Get<CurrencyManager>().hardCoins);
            // A declined payment must leave the hard balance at 0 and the promo unbought.
            Assert.False(IAPStoreManager.Instance.activePromoProductConfig.productBought);
        }

        [Fact]
        public void APaidPurchaseGivesTheHardValueOrTheUpgrade()
        {
            Start();
            Player.Click("addMoreCoinsButton");
            StandInStore.pays = true;
            try
            {
                // The second row: the small pack, 100 gems.
                Assert.True(Player.Click("buyButton", 2));
                Assert.Equal(100, Get<CurrencyManager>().hardCoins);
                Assert.True(IAPStoreManager.Instance.normalProducts["hard.coins.normal.small"].productBought);
                Assert.True(Get<StateMachineManager>().IsCurrentStateA<IAPShopState>());

                // Index 5 is the global income row. After one purchase its level is 1 and its
                // button is disabled and reads Bought.
                Assert.True(Player.Click("buyButton", 5));
                Assert.Equal(1, Get<ShopManager>().globalIncomeHardUpgradeLevel);
                Assert.Contains("GlobalIncomeRow(Clone)/buyButton [button, not interactable]\n"
                    + "Canvas/ShopScreen(Clone)/Products/GlobalIncomeRow(Clone)/buyButton/buyButtonText: \"Bought\"", Player.ScreenText());
            }
            finally
            {
                StandInStore.pays = false;
            }
        }

        [Fact]
        public void ThePromoTimerRunningOutMakesTheNextPromoActive()
        {
            Start();
            IAPStoreManager store = IAPStoreManager.Instance;
            Assert.Equal("hard.coins.promo.small", store.activePromoProductConfig.productId);
            // The promo is marked bought so the next assertions can show that the flag does not
            // carry over to the following promo.
            store.activePromoProductConfig.productBought = true;

            // An end time of 0 makes the promo timer due at once, and the short Play lets the game
            // rotate the promo.
            Get<TimeManager>().SetEndTime(TimeManager.TimerType.IAP_PROMO, 0f);
            Player.Play(0.1f);
            Assert.Equal("hard.coins.promo.medium", store.activePromoProductConfig.productId);
            Assert.False(store.activePromoProductConfig.productBought);
            // The new promo starts a fresh two-hour timer, which reads just under 2 hours after
            // the 0.1 seconds played.
            Assert.InRange(Get<TimeManager>().GetTimeLeftFor(TimeManager.TimerType.IAP_PROMO).TotalHours, 1.99, 2);

            // The last promo wraps round to the first.
            Get<TimeManager>().SetEndTime(TimeManager.TimerType.IAP_PROMO, 0f);
            Player.Play(0.1f);
            Assert.Equal("hard.coins.promo.small", store.activePromoProductConfig.productId);
        }
    }
}
