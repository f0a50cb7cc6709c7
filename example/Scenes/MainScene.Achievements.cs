/*
 * Sets up the scene's achievements: a fixed table of configs, the row prefab the achievements list
 * uses, and the manager object that receives both the configs and the popup from the HUD.
 * Achievement turns each table entry into a config. It derives the translation keys from the
 * achievement type and keeps the given texts as the defaults beside those keys. BuildAchievements
 * reads the popup and its "achievementTitle" child from the Hud, so it has to run after
 * BuildCanvas has built them.
 */
using Common.Managers;
using GameUI;
using Gameplay.Achievements;
using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Build;

namespace Example.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// The achievements: what each counts, its goal and its texts ({0} is the goal).
        /// </summary>
        private static AchievementsList[] Achievements()
        {
            // Both BoughtXGenerators entries (goals 5 and 50) share one type. Achievement
            // therefore gives them identical title and description keys, and only their goals and
            // default texts tell them apart.
            return new[]
            {
                Achievement(AchievementType.BoughtXGenerators, 5, "First steps", "Buy {0} levels"),
                Achievement(AchievementType.BoughtAllGenerators, 3, "Growing park", "Build {0} different buildings"),
                Achievement(AchievementType.TapsAmount, 50, "Busy fingers", "Tap {0} times"),
                Achievement(AchievementType.SoftAmount, 1000, "Savings", "Earn {0} coins"),
                Achievement(AchievementType.SoftPerSecondAmount, 100, "Money machine", "Earn {0} coins a second"),
                Achievement(AchievementType.LevelGathered, 1, "Miner", "Reach mine shaft level {0}"),
                Achievement(AchievementType.UpgradesAmount, 3, "Tinkerer", "Buy {0} upgrades"),
                Achievement(AchievementType.BoughtXGenerators, 50, "Tycoon", "Buy {0} levels"),
                Achievement(AchievementType.TimeInGame, 30, "Regular", "Play for {0} minutes"),
            };
        }

        private static AchievementsList Achievement(AchievementType type, double goal, string title, string description)
        {
            // Keys are the prefix plus the enum name. For example, AchievementType.TapsAmount
            // gives "achievement.title.TapsAmount" and "achievement.description.TapsAmount".
            return new AchievementsList
            {
                type = type,
                goal = goal,
                titleKey = "achievement.title." + type,
                titleDefaultText = title,
                descriptionKey = "achievement.description." + type,
                descriptionDefaultText = description,
            };
        }

        /// <summary>
        /// A row of the achievements list.
        /// </summary>
        private static GameObject AchievementRow()
        {
            // This is a prefab, not a scene object. The AchievementElement fields point at
            // children named here, and GameplayScreen hands the result to the screen as its
            // achievementElement.
            GameObject go = UiPrefab("AchievementRow", typeof(Image), typeof(ClickerColorController));
            AchievementElement row = Add<AchievementElement>(go);
            row.titleText = Text(go.transform, "title");
            row.descriptionText = Text(go.transform, "description");
            row.progressText = Text(go.transform, "progress");
            row.progressBar = Child<Image>(go.transform, "progressBar");
            row.completedMark = Go("completedMark", go.transform);
            return go;
        }

        /// <summary>
        /// The achievement manager with its achievements and its popup.
        /// </summary>
        private static void BuildAchievements(Transform root, Hud hud)
        {
            AchievementManager achievements = Child<AchievementManager>(root, "AchievementManager");
            achievements.configs = Achievements();
            achievements.achievementPopup = hud.achievementPopup;
            // Find looks the title up by name under the popup. If BuildCanvas had not created
            // "achievementTitle", Find would return null and the GetComponent call would throw.
            achievements.achievementPopupText = hud.achievementPopup.transform.Find("achievementTitle").GetComponent<TMPro.TMP_Text>();
        }
    }
}
