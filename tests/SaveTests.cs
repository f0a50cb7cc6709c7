/*
 * Checks what the game keeps and what it sends out. The first test earns coins by tapping and
 * buying the Carousel, then quits, reloads the prefs and boots again. It compares the balance,
 * income, tap count, level and rebuilt building with what was there before. The second reads the
 * default tuning values held by the managers, and the third captures Console output to find the
 * periodic stats line.
 */
using System;
using System.IO;
using Common.Managers;
using Example;
using Managers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : GameTest
    {
        [Fact]
        public void QuitAndStartAgainBringsBackBalancesLevelsAndBuildings()
        {
            Start();
            for (int i = 0; i < 8; i++)
            {
                Player.Click("TapGenerator");
            }
            Player.Click("BuildingModeTab");
            Assert.True(Player.Click("CarouselBuy"));
            Player.Play(2);
            CurrencyManager currency = Get<CurrencyManager>();
            double soft = currency.softCoins;
            Assert.True(soft > 0);

            Player.Quit();
            // The quit, the reload and the boot run in that order, so the new session reads what
            // the quit stored.
            PlayerPrefs.Reload();
            Player.Boot();
            // The gameplay screen is up before the building earns again.
            Player.Play(0.2f);

            // The rebuilt building pays its first tick (1 coin) at once.
            currency = Get<CurrencyManager>();
            // The balance is the saved amount plus one tick of 1 coin, and an income of 1 per
            // second is the one Carousel at level 1.
            Assert.Equal(soft + 1, currency.softCoins);
            Assert.Equal(1, currency.softCoinsPerSec);
            Assert.Equal(8, Get<ShopManager>().tapsGeneratorCount);
            Assert.Equal(1, Get<GameManager>().generatorReferences["Carousel"].generator.config.level);
            string screen = Player.ScreenText();
            Assert.Contains("CarouselPanel(Clone)/levelText: \"LVL 1\"", screen);
            Assert.Contains("Park/CarouselHolder/Carousel(Clone) [tap]", screen);
        }

        [Fact]
        public void TheModelsValuesReachTheManagers()
        {
            Start();
            // The server's stand-in answers with no values: the managers hold the defaults, not 0.
            Assert.Equal(0.05f, Get<CurrencyManager>().mineShaftLevelBoostBase);
            foreach (var config in Get<GeneratorManager>().configs.Values)
            {
                Assert.Equal(25, config.upgradeRequirementBase);
                Assert.Equal(2f, config.softUpgradeBoostBase);
            }
        }

        [Fact]
        public void StatsBatchIsSentEveryReportTimerOnceTheGeneratorsExist()
        {
            // Console output goes into a StringWriter and is put back in finally, so a failed
            // assertion cannot leave later output captured in this log.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Start();
                Player.Click("TapGenerator");
                // No batch has been sent after 54 seconds of play; the next 4 seconds must cross
                // the report timer.
                Player.Play(54);
                Assert.DoesNotContain("player_batch", log.ToString());
                Player.Play(4);
            }
            finally
            {
                Console.SetOut(console);
            }

            // Carriage returns are stripped, so the expected line ends in \n on any platform. The
            // values match one tap: soft=1, taps_generator=1 and nine levels at 0.
            Assert.Contains("[stats] player_batch levels=0,0,0,0,0,0,0,0,0 soft=1 hard=0 elite=0 soft_resets=0 taps_generator=1 taps_npcs=0 soft_per_sec=0\n",
                log.ToString().Replace("\r", ""));
        }
    }
}
