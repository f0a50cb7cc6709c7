/*
 * Covers the soft reset, which trades soft progress for elite coins. The first test earns coins by
 * tapping, buys the Carousel and confirms a reset. It then checks the cleared balance, income,
 * level and building, and the elite production boost. The second test feeds in soft and elite
 * coins and reads the confirmation popup through View. View opens the popup, lists its active
 * parts and the amount shown, closes it with whichever button is showing and waits until gameplay
 * is back.
 */
using System.Linq;
using Common.Managers;
using Example;
using Managers;
using States;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SoftResetTests : GameTest
    {
        [Fact]
        public void SoftResetFromTheGameplayScreenTradesBuildingsForEliteCoins()
        {
            Start();
            for (int i = 0; i < 40; i++)
            {
                Player.Click("TapGenerator");
            }

            Player.Click("BuildingModeTab");
            Player.Click("CarouselBuy");
            Player.Click("BuildingModeTab");
            Assert.Contains("Carousel(Clone) [tap]", Player.ScreenText());

            Assert.True(Player.Click("softResetButton"));
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<SoftResetConfirmationState>());
            Player.Find("activateButton").GetComponent<Button>().onClick.Invoke();
            // Confirming starts a reset animation object, which is gone once another 0.1 seconds
            // have been played.
            Assert.NotNull(Player.Find("SoftResetAnimation(Clone)"));
            Player.Play(0.1f);

            Assert.Null(Player.Find("SoftResetAnimation(Clone)"));
            string screen = Player.ScreenText();
            Assert.Contains("state: GameplayState", screen);
            Assert.Contains("SoftCoins: \"0\"", screen);
            Assert.Contains("EliteCoins: \"1\"", screen);
            Assert.Contains("IncomePerSecond: \"0/s\"", screen);
            Assert.DoesNotContain("Carousel(Clone)", screen);
            Assert.Contains("CarouselPanel(Clone)/levelText: \"LVL 0\"", screen);
            Assert.Equal(1, Get<ShopManager>().softResetCount);
            CurrencyManager currency = Get<CurrencyManager>();
            // The elite reward is checked as a range from 1 to 2, not as an exact value.
            Assert.InRange(currency.eliteCoins, 1, 2);
            // The production boost is 1 plus 0.02 per elite coin, so 1 elite coin gives 1.02.
            Assert.Equal(1 + 0.02 * currency.eliteCoins, currency.eliteCoinsProductionBoost, 6);
        }

        [Fact]
        public void TheViewFollowsTheEliteCoinsAResetWouldGive()
        {
            Start();
            CurrencyManager currency = Get<CurrencyManager>();

            // First reset: output 0.1 x lifetime soft ^ 0.5.
            currency.AddSoft(99);
            // Lifetime soft of 99 gives 0.1 × 99^0.5 ≈ 0.99, less than one coin, so the popup
            // offers no reset and shows only OK.
            Assert.Equal("notFoundDescription requirementDescription okButton 0", View());
            currency.AddSoft(1);
            // At a lifetime of 100 the output is 0.1 × 10 = 1: a reset is offered, with the text
            // for fewer than 100 coins.
            Assert.Equal("foundDescription foundLessThan100Description notYetButton activateButton 1", View());
            currency.AddSoft(999900);
            // At a lifetime of 1,000,000 the output is 0.1 × 1000 = 100, and the plain activate
            // text shows.
            Assert.Equal("foundDescription activateDescription notYetButton activateButton 100", View());

            // Later: enough only when it more than doubles the elite coins held.
            currency.AddElite(40);
            // With 40 elite held, the amount shown is 60, less than double 40, so the little-gain
            // text shows.
            Assert.Equal("foundDescription foundLittleDescription notYetButton activateButton 60", View());
            currency.AddElite(-10);
            // With 30 held, 60 is exactly double, not more than double, so the little-gain text
            // stays.
            Assert.Equal("foundDescription foundLittleDescription notYetButton activateButton 60", View());
            currency.AddElite(-1);
            // With 29 held, 60 is more than 58, so the reset is offered as worth activating.
            Assert.Equal("foundDescription activateDescription notYetButton activateButton 60", View());
            currency.AddElite(60);
            // After 60 more elite coins the amount drops to 0 and the popup falls back to the
            // not-found view.
            Assert.Equal("notFoundDescription requirementDescription okButton 0", View());
        }

        /// <summary>
        /// Opens the soft reset, reads which parts show and the amount, and closes it.
        /// </summary>
        private static string View()
        {
            Player.Click("softResetButton");
            GameObject popup = Player.Find("SoftResetPopup(Clone)");
            // Only the popup's direct children are read, in transform order, and only the active
            // ones whose names end in Description or Button; the amount text is added last.
            string[] parts = popup.transform.Cast<Transform>().Select(t => t.gameObject)
                .Where(go => go.activeSelf && (go.name.EndsWith("Description") || go.name.EndsWith("Button"))).Select(go => go.name).ToArray();
            SoftResetConfirmationStateConnector screen = popup.GetComponent<SoftResetConfirmationStateConnector>();
            string view = string.Join(" ", parts) + " " + screen.eliteAmountText.text;
            (screen.okButton.gameObject.activeSelf ? screen.okButton : screen.notYetButton).onClick.Invoke();
            Player.Play(0.1f);
            Assert.True(Get<StateMachineManager>().IsCurrentStateA<GameplayState>());
            return view;
        }
    }
}
