/*
 * Checks the tutorials from a clean save. The first test follows the first-building tutorial: the
 * welcome steps, tapping up to 5 coins, the camera moving onto the build target, and the intruder
 * step. It then restarts to check that the prompt does not return. The second test builds every
 * tutorial sequence twice and counts the steps it has to click through: six the first time, and
 * none after a rebuild or a restart. The tutorial mask being active is how a waiting step is
 * detected.
 */
using Common.Managers;
using Example;
using Gameplay.Intruders;
using Managers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : GameTest
    {
        public TutorialTests()
        {
            // xUnit creates a new instance for each test, so every test starts with all prefs
            // deleted and no tutorial marked as done.
            PlayerPrefs.DeleteAll();
        }

        [Fact]
        public void TheFirstBuildingTutorialBuildsThroughItsButtonOnce()
        {
            Start();
            GameObject mask = Get<TutorialManager>().tutorial.mask;
            Assert.Contains("tutorialText: \"Welcome! Earn coins and build up your park.\"", Player.ScreenText());
            for (int i = 0; i < 3; i++)
            {
                Player.Click("tutorialNextButton");
            }

            // An inactive mask means no step is waiting for input; ClickThrough stops on the same
            // check.
            Assert.False(mask.activeSelf);
            // The test taps until it has 5 soft coins, and expects the build prompt after that.
            while (Get<CurrencyManager>().softCoins < 5)
            {
                Player.Click("TapGenerator");
            }

            Player.Play(0.1f);
            Assert.Contains("tutorialText: \"Tap here to build your first building!\"", Player.ScreenText());
            Vector3 target = Get<GameManager>().generatorReferences["Carousel"].visualizationConfig.generatorPositionHolder
                .generatorUIController.GetGameObject().transform.position;
            // The camera is centred on the Carousel's build target in x and y; z is not compared.
            Assert.Equal(new Vector2(target.x, target.y), (Vector2)Camera.main.transform.position);
            Assert.True(Player.Click("TutorialTargetButton"));
            Assert.Equal(1, Get<GeneratorManager>().configs["Carousel"].level);
            Assert.False(mask.activeSelf);

            // The first intruder's step kills it.
            Player.Play(15f);
            Assert.Contains("tutorialText: \"Intruders block your buildings. Tap them to chase them away!\"", Player.ScreenText());
            IntruderLogic intruder = Object.FindObjectOfType<IntruderLogic>();
            Player.Click("TutorialTargetButton");
            Player.Play(0.1f);
            Assert.False(intruder.gameObject.activeSelf);
            Assert.False(mask.activeSelf);

            Player.Quit();
            // After a quit and a new start, the finished tutorial stays finished, so even 1000
            // soft coins do not bring back the first-building prompt.
            Start();
            Get<CurrencyManager>().AddSoft(1000);
            Player.Play(1f);
            Assert.DoesNotContain("first building", Player.ScreenText());
        }

        [Fact]
        public void EachTutorialIsBuiltOnce()
        {
            Start();
            TutorialManager tutorials = Get<TutorialManager>();
            Get<CurrencyManager>().AddSoft(100);
            for (int i = 0; i < 2; i++)
            {
                // The sequences are built twice before stepping through, to check that no step is
                // queued twice.
                ConstructAll(tutorials);
            }

            // Welcome, tap, building mode, first building, upgrades, soft reset.
            Assert.Equal(6, ClickThrough(tutorials));
            ConstructAll(tutorials);
            // Building the sequences again after they are finished shows no step, and neither does
            // building them after a restart.
            Assert.Equal(0, ClickThrough(tutorials));

            Player.Quit();
            Start();
            ConstructAll(Get<TutorialManager>());
            Assert.Equal(0, ClickThrough(Get<TutorialManager>()));
        }

        private static void ConstructAll(TutorialManager tutorials)
        {
            tutorials.ConstructGameplayTutorialSteps();
            tutorials.ConstructFirstBuildingTutorialSteps();
            tutorials.ConstructUpgradesTutorialSteps();
            tutorials.ConstructSoftResetTutorialSteps();
        }

        /// <summary>
        /// Moves on every step shown, by its panel's button or the button over its target.
        /// </summary>
        private static int ClickThrough(TutorialManager tutorials)
        {
            int steps = 0;
            // 0.1 seconds are played before the first check and after each click, so a newly
            // queued step has time to appear before the mask is read.
            for (Player.Play(0.1f); tutorials.tutorial.mask.activeSelf; Player.Play(0.1f))
            {
                // Each step must move on through one of the two buttons; the target button is
                // tried only when the panel's next button was not clicked.
                Assert.True(Player.Click("tutorialNextButton") || Player.Click("TutorialTargetButton"));
                steps++;
            }

            return steps;
        }
    }
}
