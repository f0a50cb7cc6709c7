/*
 * Checks achievements by playing the game through Player: buying building levels completes the
 * first achievement, which raises a popup and an alert icon. The list's rows show progress and
 * update while the list is open, and either the hide button or pause closes it. A second test
 * calls the manager directly to show that RegisterEvent adds to a counter while SetEvent
 * overwrites it. It then quits and restarts on the same prefs file to check that both values and
 * completion are reloaded.
 */
using Common.Managers;
using Example;
using States;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AchievementTests : GameTest
    {
        [Fact]
        public void BuyingFiveLevelsCompletesTheFirstAchievement()
        {
            Start();
            // The taps come first so that the five purchases below can be paid for; without them
            // the buys would not happen and no achievement would complete.
            for (int i = 0; i < 30; i++)
            {
                Player.Click("TapGenerator");
            }

            Player.Click("BuildingModeTab");
            for (int i = 0; i < 5; i++)
            {
                Player.Click("CarouselBuy");
            }

            GameplayStateConnector screen = Object.FindObjectOfType<GameplayStateConnector>();
            Assert.True(screen.achievementAlertIcon.activeSelf);
            Assert.Contains("AchievementPopup/achievementTitle: \"First steps\"", Player.ScreenText());
            // The popup is expected to be gone within three seconds of appearing.
            Player.Play(3f);
            Assert.DoesNotContain("AchievementPopup/achievementTitle", Player.ScreenText());

            Player.Click("achievementsButton");
            // Opening the list clears the alert icon that the completion raised.
            Assert.False(screen.achievementAlertIcon.activeSelf);
            string list = Player.ScreenText();
            // The same five levels complete one row and count toward another, which reads 5 of its
            // 50.
            Assert.Contains("AchievementRow(Clone)/progress: \"Done\"", list);
            Assert.Contains("AchievementRow(Clone)/progress: \"5/50\"", list);

            // Another level while the list is open updates its row.
            Player.Click("CarouselBuy");
            Assert.Contains("AchievementRow(Clone)/progress: \"6/50\"", Player.ScreenText());

            // Both the hide button and pausing, after the list is reopened, must remove every row
            // from the screen.
            Player.Click("hideAchievementsListButton");
            Assert.DoesNotContain("AchievementRow", Player.ScreenText());
            Player.Click("achievementsButton");
            Player.Click("pauseButton");
            Assert.DoesNotContain("AchievementRow", Player.ScreenText());
        }

        [Fact]
        public void RegisterEventAddsWhileSetEventSetsAndBothAreKept()
        {
            Start();
            AchievementManager achievements = Get<AchievementManager>();
            // Two RegisterEvent calls of 30 add up to 60, which is checked after the restart.
            achievements.RegisterEvent(AchievementType.TapsAmount, 30);
            achievements.RegisterEvent(AchievementType.TapsAmount, 30);
            // Two SetEvent calls of 80 still leave 80, and the later call with 40 overwrites it
            // rather than adding, so 40 is reloaded.
            achievements.SetEvent(AchievementType.SoftPerSecondAmount, 80);
            achievements.SetEvent(AchievementType.SoftPerSecondAmount, 80);
            Assert.True(achievements.IsCompleted(achievements.configs[2]));
            Assert.False(achievements.IsCompleted(achievements.configs[4]));
            achievements.SetEvent(AchievementType.SoftPerSecondAmount, 40);

            // Quitting and starting again reuses the prefs file that the GameTest constructor
            // chose, so the values below come from saved state.
            Player.Quit();
            Start();
            achievements = Get<AchievementManager>();
            Assert.Equal(60, achievements.GetProgress(AchievementType.TapsAmount));
            Assert.Equal(40, achievements.GetProgress(AchievementType.SoftPerSecondAmount));
            // Completion survives the restart even though a later SetEvent lowered a value.
            Assert.True(achievements.IsCompleted(achievements.configs[2]));
        }
    }
}
